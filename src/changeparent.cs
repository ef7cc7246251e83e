using UnityEngine;

public class changeparent : MonoBehaviour {
	public GameObject EmakBaru;
	public GameObject Anak;
	public GameObject[] AnakAnak;
	
	public void TukarEmak() {
		Anak.transform.parent = EmakBaru.transform;
	}
	
	public void TukarAnakBaru(GameObject Nyooo) {
		Anak = Nyooo;
	}
	
	public void TukarEmakBaru(GameObject Nyaaa) {
		EmakBaru = Nyaaa;
		Anak.transform.parent = EmakBaru.transform;
	}
	
	public void AnakAnakTukarEmak() {
		foreach (GameObject Onyaaa in AnakAnak) {
			Onyaaa.transform.parent = EmakBaru.transform;
		}
	}
	
	public void AnakHilangEmak() {
		foreach (GameObject Onyaaa in AnakAnak) {
			Onyaaa.transform.parent = null;
		}
		if(Anak != null)
			Anak.transform.parent = null;
	}
}
