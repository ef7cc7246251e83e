/*
 * Reparents Anak or every entry of AnakAnak under EmakBaru, or moves them all to the scene root.
 */
using UnityEngine;

public class changeparent : MonoBehaviour {
	public GameObject EmakBaru;
	public GameObject Anak;
	public GameObject[] AnakAnak;
	
	public void TukarEmak() {
		Anak.transform.parent = EmakBaru.transform;
	}
	
	public void TukarAnakBaru(GameObject anakBaru) {
		Anak = anakBaru;
	}
	
	/// <summary>
	/// Stores the new parent and moves Anak under it straight away.
	/// </summary>
	public void TukarEmakBaru(GameObject emakBaru) {
		EmakBaru = emakBaru;
		Anak.transform.parent = EmakBaru.transform;
	}
	
	public void AnakAnakTukarEmak() {
		foreach (GameObject anak in AnakAnak) {
			anak.transform.parent = EmakBaru.transform;
		}
	}
	
	/// <summary>
	/// A null parent puts each object at the scene root.
	/// </summary>
	public void AnakHilangEmak() {
		foreach (GameObject anak in AnakAnak) {
			anak.transform.parent = null;
		}
		if(Anak != null)
			Anak.transform.parent = null;
	}
}
