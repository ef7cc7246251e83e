/*
 * Each frame, smoothly turns the object named Main Camera toward CameraTarget. When Temporary is
 * set, following stops after five seconds, and the camera's local rotation is then reset to zero.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour {
    public Transform CameraTarget;
    public bool Temporary;
	
	private GameObject BackCamera;
	private bool sw = true;

    void Start() {
		BackCamera = GameObject.Find("Main Camera");
		if(Temporary)
			StartCoroutine(Temp());
    }
	
    void Update() {
		if(CameraTarget != null && sw) {
			Vector3 SelfTarget = CameraTarget.position - BackCamera.transform.position;
					
			// A Slerp fraction of deltaTime times three eases toward the target over several
			// frames instead of snapping.
			BackCamera.transform.rotation = Quaternion.Slerp(BackCamera.transform.rotation,Quaternion.LookRotation(SelfTarget), Time.deltaTime * 3);
		}
    }
	
	IEnumerator Temp() {
		yield return new WaitForSeconds(5);
		sw = false;
		yield return new WaitForSeconds(0.1f);
		BackCamera.transform.localEulerAngles = new Vector3(0,0,0);
	}
}
