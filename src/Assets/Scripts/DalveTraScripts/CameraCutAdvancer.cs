using UnityEngine;
[System.Serializable]
public class CameraCutAdvancer : MonoBehaviour {
	
	
	//the list of cameras in sequence
	public GameObject[] CamList;

	//stacker/stack number
	public int Num;

public void CameraAdvance () {
		
		Num = Num + 1;
		CamList [Num].SetActive(true);
			//enable the next camera
		CamList [Num-1].SetActive(false);
			//disable the previous camera
		
		//this wont advance automatically so u have to manually control when 2 advance.
		//the x value will start at 0 so disable all cameras before u start ur level
		//using a 5 slot camera
		//slot1 = [0]
		//slot2 = [1]
		//slot3 = [2]
		//slot4 = [3]
		//slot5 = [4]
	
	}
}
