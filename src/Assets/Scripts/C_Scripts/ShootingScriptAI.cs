/*
 * Drives an enemy between aiming, cover and grenade throws by picking a random action every 3
 * seconds while ExecuteMe is set. Aim and cover run as coroutines from the ActionPosAI script.
 * Duplicate entries in the action arrays set the odds, and a grenade throw returns to cover or
 * aiming when its clip ends.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class ShootingScriptAI : MonoBehaviour {

	public ActionPosAI ActionScript;
	public bool UseCover = true;
	public bool AllowShooting = true;
	[HideInInspector]public bool ExecuteMe; //activated by enemy
	public bool HaveGrenade = false; //true = have grenade
	
	private System.Action[] DidRandom;
	private System.Action[] DidRandomG;
	private System.Action[] DidRandomUncoverG;

	public ShootingScriptAI () {
		// Without grenades Uncover and Cover each have a 1 in 2 chance; with grenades each of the
		// three actions gets 1 in 3.
		DidRandom = new System.Action[] { Uncover, Cover, Uncover, Cover };
		DidRandomG = new System.Action[] { Uncover, Cover, FragOut, Uncover, Cover, FragOut };
		DidRandomUncoverG = new System.Action[] { Uncover, FragOut, Uncover, FragOut };
	}


public void Start () {
		callInvoke ();
	}

/// <summary>
/// First roll after 1 second, then every 3; calling this again adds a second repeating roll.
/// </summary>
public void callInvoke () {
		//invoke to random the state
		InvokeRepeating ("RandomINT", 1, 3);
	}

public void RandomINT () {
		if (ExecuteMe == true) {
			if (UseCover == true)
				RandomAct ();
			else
				RandomUncoverAct ();
		}
	}

public void RandomAct () {
		if (HaveGrenade == true)
			DidRandomG[Random.Range(0, DidRandomG.Length)]();
		else
		
		    DidRandom [Random.Range (0, DidRandom.Length)] ();
	}

public void RandomUncoverAct () {
		if (HaveGrenade == true)
			DidRandomUncoverG [Random.Range (0, DidRandomUncoverG.Length)] ();
		else
			Uncover ();
	}
	
public void Uncover () {
		StartCoroutine(ActionScript.ExecuteAiming ()); // execute uncover when get close to player
	}
	
public void Cover () {
		StartCoroutine(ActionScript.ExecuteCover ()); // execute cover when get close to player
	}

public void FragOut () {
		StartCoroutine(ThrowGrenadeNow ());

	}

/// <summary>
/// Actor is checked again after each wait because it may be gone by then; the second wait is the
/// clip length minus the 0.5 seconds already spent.
/// </summary>
public IEnumerator ThrowGrenadeNow () {
		if (ActionScript.Actor != null) {
			ActionScript.OnAim = true;
			ActionScript.AllowShoot = false;
					ActionScript.Actor.GetComponent<Animation>()["ThrowGrenade"].wrapMode = WrapMode.Once;
				    ActionScript.Actor.GetComponent<Animation>()["ThrowGrenade"].layer = 4;
				    ActionScript.Actor.GetComponent<Animation>().CrossFade("ThrowGrenade");
		    }
		
				if (ActionScript.Actor != null)
						yield return new WaitForSeconds (0.5f);

				
				if (ActionScript.Actor != null) {
					ActionScript.Actor.GetComponentInChildren<GrenadeThrow>().FireProjectile();
					yield return new WaitForSeconds (ActionScript.Actor.GetComponent<Animation>()["ThrowGrenade"].length - 0.5f);
					
					if (UseCover == true)
						Cover ();
					else
						Uncover ();
				}
	}
	
public void AllowFiring (bool allow) {
		AllowShooting = allow;
	}
}
