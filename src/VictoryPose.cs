/*
 * Stages a victory shot: hides the PlayerStuff object, disables the actor's head-look and aiming,
 * plays a random VictoryDance clip, and moves the main camera to VictoryCamPos with a field of
 * view of 55.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class VictoryPose : MonoBehaviour
{
	public GameObject Actor;
	public GameObject MainCamera;
	public Transform VictoryCamPos;
	public string[] VictoryDance;
	
	public virtual void ExecuteVictoryDance()
	{
		GameObject.Find("PlayerStuff").SetActive(false);
		((HeadLookController)Actor.GetComponent(typeof(HeadLookController))).enabled = false;
		((Aiming)Actor.GetComponent(typeof(Aiming))).enabled = false;
		string DanceThis = VictoryDance[UnityEngine.Random.Range(0, VictoryDance.Length)];
		// Layer 5 with ClampForever lets the dance override lower layers and hold its last frame.
		Actor.GetComponent<Animation>()[DanceThis].layer = 5;
		Actor.GetComponent<Animation>()[DanceThis].wrapMode = WrapMode.ClampForever;
		Actor.GetComponent<Animation>().CrossFade(DanceThis);
		MainCamera.transform.rotation = VictoryCamPos.rotation;
		MainCamera.transform.position = VictoryCamPos.position;
		((Camera)MainCamera.GetComponentInChildren(typeof(Camera))).fieldOfView = 55;
	}
	
	public virtual void Main()
	{
	}
}
