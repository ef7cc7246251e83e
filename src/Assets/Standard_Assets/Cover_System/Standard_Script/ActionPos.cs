/*
 * Moves a player actor between a cover pose and an aiming pose at one cover spot, and later walks
 * both the actor and the main camera along the next cover's waypoint lists. SwitchPosition flips
 * swi and starts ExecuteCover or ExecuteAiming. Each coroutine raises OnCover or OnAim for half a
 * second, which lets Update ease the actor and the back camera's field of view toward the target
 * transform, and then clears it and reopens safety. MoveToNextCover raises CameraMoveNow and
 * ActorMoveNow, and Update then advances index and indexA through the waypoints. When both
 * counters reach their array lengths, Update starts the zone's ReachedNextScene coroutine.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ActionPos : MonoBehaviour
{
	public GameObject Actor;
	
	public ZoningFrequent Zone;
	
	public CoverType TypeOfCover;
	
	public bool OnStartPlay;
	
	public bool haveAltCover;
	
	public Transform CoverPos;
	
	public Transform AimingPos;
	
	public Transform CameraPos;
	
	public Transform AreaAllowToShoot;
	
	public float TransitioninSpeed = 1.0f;
	
	public GameObject MainCamera;
	
	public Camera BackCamera;
	
	public int AttackFOV = 35;
	
	public GUITexture PositioningGui;
	
	public Texture[] PositioningTexture;
	
	public CoverWaypoints NextCoverPointSystem;
	
	public bool CameraMoveNow;
	
	public bool ActorMoveNow;
	
	/// <summary>
	/// True means cover was the last pose chosen; because it starts true, the first SwitchPosition
	/// goes to aiming.
	/// </summary>
	[HideInInspector]
	public bool swi = true;
	
	/// <summary>
	/// Gate for SwitchPosition: false while a cover or aim coroutine runs, and set true by Starting
	/// and at the end of each coroutine.
	/// </summary>
	[HideInInspector]
	public bool safety;
	
	private Vector3 newPosition;
	
	[HideInInspector]
	public bool OnCover;
	
	[HideInInspector]
	public bool OnAim;
	
	private bool OnAiming;
	
	/// <summary>
	/// Current entry in NextCoverPointSystem.CameraWaypoint; the camera path is done when this
	/// equals the array length.
	/// </summary>
	private int index;
	
	/// <summary>
	/// Current entry in NextCoverPointSystem.ActorWaypoint, with the same end rule as index.
	/// </summary>
	private int indexA;

	public virtual void Start()
	{
		// The swap indicator is hidden when this spot has no alternate cover; Find runs twice,
		// once to test and once to fetch.
		if (!haveAltCover
		    && GameObject.Find("SwapGUI"))
			GameObject.Find("SwapGUI").GetComponent<GUITexture>().enabled = false;
		// With OnStartPlay the camera snaps to CameraPos and cover begins at once, instead of
		// waiting for another caller to invoke Starting.
		if (OnStartPlay)
		{
			MainCamera.transform.position = CameraPos.position;
			MainCamera.transform.rotation = CameraPos.rotation;
			Starting();
		}
	}


	/// <summary>
	/// Zeroes both waypoint counters so a later MoveToNextCover starts each path at its first
	/// entry.
	/// </summary>
	public virtual void Starting()
	{
		index = 0;
		indexA = 0;
		StartCoroutine(ExecuteCover());
		safety = true;
	}


	public virtual void Update()
	{
		if (Actor != null)
		{
			if (OnCover)
			{
				// Lerp with a factor of deltaTime times speed closes a fixed fraction of the
				// remaining gap each frame, so motion slows near the target; at 60 fps and speed 1
				// that is about 1.7% per frame for position and 2% for FOV.
				BackCamera.fieldOfView = Mathf.Lerp(BackCamera.fieldOfView, 60, Time.deltaTime *
				                                    TransitioninSpeed * 1.2f);
				Actor.transform.position = Vector3.Lerp(Actor.transform.position, CoverPos.position, Time.deltaTime *
				                                        TransitioninSpeed);
				Actor.transform.rotation = Quaternion.Lerp(Actor.transform.rotation, CoverPos.rotation, Time.deltaTime *
				                                           TransitioninSpeed);
			}
			// Aiming eases all three values 1.2 times faster, toward AttackFOV (35 by default)
			// rather than 60.
			if (OnAim)
			{
				BackCamera.fieldOfView = Mathf.Lerp(BackCamera.fieldOfView, AttackFOV, Time.deltaTime *
				                                    TransitioninSpeed * 1.2f);
				Actor.transform.position = Vector3.Lerp(Actor.transform.position, AimingPos.position, Time.deltaTime *
				                                        TransitioninSpeed * 1.2f);
				Actor.transform.rotation = Quaternion.Lerp(Actor.transform.rotation, AimingPos.rotation, Time.deltaTime *
				                                           TransitioninSpeed * 1.2f);
			}
			if (CameraMoveNow)
			{
				// MoveTowards caps each step at deltaTime times the speed and lands exactly on the
				// target, so the equality test below can advance index.
				if (index < NextCoverPointSystem.CameraWaypoint.Length)
				{
					BackCamera.fieldOfView = Mathf.Lerp(BackCamera.fieldOfView, 60, Time.deltaTime *
					                                    TransitioninSpeed * 1.2f);
					MainCamera.transform.position = Vector3.MoveTowards(MainCamera.transform.position, 
					                                                    NextCoverPointSystem.CameraWaypoint[index].position, Time.deltaTime *
					                                                    NextCoverPointSystem.CameraTransitionSpeed);
					MainCamera.transform.rotation = Quaternion.Lerp(MainCamera.transform.rotation, 
					                                                NextCoverPointSystem.CameraWaypoint[index].rotation, Time.deltaTime *
					                                                NextCoverPointSystem.CameraTransitionSpeed);
					if (MainCamera.transform.position == NextCoverPointSystem.CameraWaypoint[index].position)
						index++;
				}
				// Snaps to the last waypoint's rotation, since the Lerp may not have finished
				// turning when the position arrives.
				if (index == NextCoverPointSystem.CameraWaypoint.Length)
				{
					MainCamera.transform.rotation = NextCoverPointSystem.CameraWaypoint[index - 1].rotation;
					CameraMoveNow = false;
				}
			}
			if (ActorMoveNow)
			{
				if (indexA < NextCoverPointSystem.ActorWaypoint.Length)
				{
					Actor.transform.position = Vector3.MoveTowards(Actor.transform.position, NextCoverPointSystem.ActorWaypoint[indexA].position, 
					                                               Time.deltaTime *
					                                               NextCoverPointSystem.ActorMoveTransitionSpeed);
					// Direction to the current waypoint; after the Slerp, pitch and roll are
					// zeroed so the actor stays upright and only turns about Y.
					var LookAtPos = NextCoverPointSystem.ActorWaypoint[indexA].position - Actor.transform.position;
					Actor.transform.rotation = Quaternion.Slerp(Actor.transform.rotation, Quaternion.LookRotation(LookAtPos), Time.deltaTime *
					                                            NextCoverPointSystem.ActorRotateTransitionSpeed);
					Actor.transform.localEulerAngles = new Vector3(0, Actor.transform.localEulerAngles.y, 0);
					// Run is called on every frame the actor is still walking, not just once.
					GameObject.Find("Pritetix").GetComponentInChildren<PlayerAnimationData>().Run();
					if (Actor.transform.position == NextCoverPointSystem.ActorWaypoint[indexA].position)
						indexA++;
				}
				// At the final actor waypoint the weapon's ShootAlready is cleared, running stops,
				// the aiming animation and its layer play, and the actor path ends.
				if (indexA == NextCoverPointSystem.ActorWaypoint.Length)
				{
					GameObject.FindGameObjectWithTag("WeaponData").GetComponent<F2000Weapon>().ShootAlready = false;
					GameObject.FindGameObjectWithTag("AnimationData").GetComponent<PlayerAnimationData>().StopRun();
					GameObject.FindGameObjectWithTag("WeaponData").GetComponent<F2000Weapon>().ActorAimingAnimation();
					GameObject.FindGameObjectWithTag("WeaponData").GetComponent<F2000Weapon>().ActorAimingAnimationLayer();
					ActorMoveNow = false;
				}
			}
			// Checked every frame, so while both counters stay at their array lengths the zone
			// coroutine is started again on each Update.
			if (indexA == NextCoverPointSystem.ActorWaypoint.Length
			    && index == NextCoverPointSystem.CameraWaypoint.Length)
				StartCoroutine(Zone.ReachedNextScene());
		}
	}


	/// <summary>
	/// Ignored while safety is false. Example: swi true becomes false, so ExecuteAiming runs and
	/// safety closes until it finishes.
	/// </summary>
	public virtual void SwitchPosition()
	{
		if (safety)
		{
			swi = !swi;
			if (swi)
			{
				StartCoroutine(ExecuteCover());
				safety = false;
			}
			else
			{
				StartCoroutine(ExecuteAiming());
				safety = false;
			}
		}
	}


	/// <summary>
	/// Shows texture 0, turns off Aiming on Pritetix and plays the cover animation matching
	/// TypeOfCover; other cover types play none. After 0.5 s it stops the aiming animation, clears
	/// OnCover and reopens safety. Actor is tested again after the wait because ActorNull may have
	/// cleared it; if Actor is null, safety is not restored.
	/// </summary>
	public virtual IEnumerator ExecuteCover()
	{
		if (Actor != null)
		{
			PositioningGui.GetComponent<GUITexture>().texture = PositioningTexture[0];
			GameObject.Find("Pritetix").GetComponentInChildren<Aiming>().aiming = false;
			OnCover = true;
			if (TypeOfCover == CoverType.CoverL)
				GameObject.FindGameObjectWithTag("AnimationData").GetComponent<PlayerAnimationData>().CoverL();
			else if (TypeOfCover == CoverType.CoverR)
				GameObject.FindGameObjectWithTag("AnimationData").GetComponent<PlayerAnimationData>().CoverR();
			else if (TypeOfCover == CoverType.CrouchCoverL)
				GameObject.FindGameObjectWithTag("AnimationData").GetComponent<PlayerAnimationData>().CrouchCoverL();
			else if (TypeOfCover == CoverType.CrouchCoverR)
				GameObject.FindGameObjectWithTag("AnimationData").GetComponent<PlayerAnimationData>().CrouchCoverR();
		}
		if (Actor != null)
			yield return new WaitForSeconds(0.5f);
		if (Actor != null)
		{
			GameObject.FindGameObjectWithTag("WeaponData").GetComponent<F2000Weapon>().ActorAimingAnimationStop();
			safety = true;
			OnCover = false;
		}
	}


	/// <summary>
	/// Mirror of ExecuteCover: shows texture 1, sets OnAim, then after 0.5 s applies the aiming
	/// layer, stops the cover animation, turns on Aiming, reopens safety and clears OnAim.
	/// </summary>
	public virtual IEnumerator ExecuteAiming()
	{
		if (Actor != null)
		{
			PositioningGui.GetComponent<GUITexture>().texture = PositioningTexture[1];
			OnAim = true;
			GameObject.FindGameObjectWithTag("AnimationData").GetComponent<PlayerAnimationData>().StopCoverShootingAnimation();
			GameObject.FindGameObjectWithTag("WeaponData").GetComponent<F2000Weapon>().ActorAimingAnimation();
		}
		if (Actor != null)
			yield return new WaitForSeconds(0.5f);
		if (Actor != null)
		{
			GameObject.FindGameObjectWithTag("WeaponData").GetComponent<F2000Weapon>().ActorAimingAnimationLayer();
			GameObject.FindGameObjectWithTag("AnimationData").GetComponent<PlayerAnimationData>().StopCoverAnimation();
			GameObject.Find("Pritetix").GetComponentInChildren<Aiming>().aiming = true;
			safety = true;
			OnAim = false;
		}
	}


	/// <summary>
	/// Only raises flags, and Update does the movement. The counters are not reset here, so they
	/// keep whatever Starting last set.
	/// </summary>
	public virtual void MoveToNextCover()
	{
		CameraMoveNow = true;
		ActorMoveNow = true;
		if (haveAltCover)
			gameObject.GetComponentInChildren<AltCover>().TransitionTime();
	}


	public virtual void ActorNull()
	{
		Actor = null;
	}


	public virtual void ActorPritetix(GameObject actor)
	{
		Actor = actor;
	}

	/// <summary>
	/// Snaps the FOV straight to 60, the value the cover and path eases approach.
	/// </summary>
	public virtual void ResetFOV()
	{
		BackCamera.fieldOfView = 60;
	}


	/// <summary>
	/// Draws icons at the spot and its three targets, yellow lines from the spot to each, and
	/// chains between consecutive camera and actor waypoints; it reads element 0 of both waypoint
	/// arrays.
	/// </summary>
	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "CoverSystem.png", true);
		Gizmos.DrawIcon(CoverPos.position, "HideCrouchPoint.png", true);
		Gizmos.DrawIcon(AimingPos.position, "AimPoint.png", true);
		Gizmos.DrawIcon(CameraPos.position, "CameraPoint.png", true);
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine(transform.position, CoverPos.position);
		Gizmos.DrawLine(transform.position, AimingPos.position);
		Gizmos.DrawLine(transform.position, CameraPos.position);
		Gizmos.DrawLine(CameraPos.position, NextCoverPointSystem.CameraWaypoint[0].position);
		// Runs to Length - 1 so that each pair i and i + 1 is joined by one line.
		for (int i = 0; i < NextCoverPointSystem.CameraWaypoint.Length - 1; i++)
		{
			Gizmos.DrawIcon(NextCoverPointSystem.CameraWaypoint[i + 1].position, "WaypointCam.png", true);
			Gizmos.DrawIcon(NextCoverPointSystem.CameraWaypoint[i].position, "WaypointCam.png", true);
			Gizmos.DrawLine(NextCoverPointSystem.CameraWaypoint[i + 1].position, NextCoverPointSystem.CameraWaypoint[i].position);
		}
		Gizmos.DrawLine(AimingPos.position, NextCoverPointSystem.ActorWaypoint[0].position);
		Gizmos.DrawLine(CoverPos.position, NextCoverPointSystem.ActorWaypoint[0].position);
		for (int j = 0; j < NextCoverPointSystem.ActorWaypoint.Length - 1; j++)
		{
			Gizmos.DrawIcon(NextCoverPointSystem.ActorWaypoint[j + 1].position, "Waypoint.png", true);
			Gizmos.DrawIcon(NextCoverPointSystem.ActorWaypoint[j].position, "Waypoint.png", true);
			Gizmos.DrawLine(NextCoverPointSystem.ActorWaypoint[j + 1].position, NextCoverPointSystem.ActorWaypoint[j].position);
		}
	}

}
