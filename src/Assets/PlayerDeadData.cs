/*
 * Runs the death sequence: detaches from its parent, hides HUD objects, dims the health bar and
 * sets the head's first blend shape to 100. Each frame it eases the main camera's field of view
 * toward fov and turns the camera toward CameraTarget. A coroutine then shows a random tip and
 * reloads the current level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerDeadData : MonoBehaviour {

public Transform CameraTarget;
public SkinnedMeshRenderer PritetixHead;
public float fov = 60;
public string[] Tips;
private GameObject BackCamera;

public void Start(){
transform.parent = null;
// GameObject.Find skips inactive objects, so this block runs only while PositioningGUI is active;
// the unguarded finds inside expect those objects to exist.
if(GameObject.Find("PositioningGUI")!=null){
GameObject.Find("PlayerStuff").SetActive(false);
if(GameObject.Find("SwapGUI")!=null)
GameObject.Find("SwapGUI").SetActive(false);
if(GameObject.Find("MoveFrontGUI")!=null)
GameObject.Find("MoveFrontGUI").SetActive(false);
GameObject.Find("TimerUI").SetActive(false);
GameObject.Find("PositioningGUI").SetActive(false);
GameObject.Find("ScoreUI").SetActive(false);
GameObject.Find("ReloadUI").SetActive(false);
GameObject.Find("AimingModeSetting").SetActive(false);
}
float alph = 0.5f;
GameObject.Find("Health").GetComponent<GUITexture>().color = new Color(GameObject.Find("Health").GetComponent<GUITexture>().color.r,GameObject.Find("Health").GetComponent<GUITexture>().color.g,GameObject.Find("Health").GetComponent<GUITexture>().color.b,alph);
BackCamera = GameObject.Find("Main Camera");
PritetixHead.SetBlendShapeWeight(0,100);
StartCoroutine(TipsAppear());
}
 
 public void Update () {
    // At 60 fps, Time.deltaTime * 2.4 closes about 4% of the gap each frame, which eases out
    // rather than taking a fixed time.
    BackCamera.GetComponent<Camera>().fieldOfView = Mathf.Lerp(BackCamera.GetComponent<Camera>().fieldOfView, fov, Time.deltaTime * 2.4f);
    
    if(CameraTarget!=null){
    Vector3 relativePo = CameraTarget.position - BackCamera.transform.position;
    BackCamera.transform.rotation = Quaternion.Slerp(BackCamera.transform.rotation,Quaternion.LookRotation(relativePo),Time.deltaTime*3);
    }
}

public IEnumerator TipsAppear(){
 GUIText c = GameObject.Find("TipsAfterDead").GetComponent(typeof(GUIText)) as GUIText;
		yield return new WaitForSeconds(2);
		c.enabled=true;
		c.GetComponent<GUIText>().text=Tips[Random.Range(0,Tips.Length)];
		yield return new WaitForSeconds(5);
		Application.LoadLevel(Application.loadedLevel);
}
}
