/*
 * Moves the player between its current cover and an alternate cover when the on-screen swap button
 * is clicked, and back again on the next click. SwitchPosition flips pairs of direction flags that
 * Update acts on each frame: the actor walks the Wayoints actor chain and the main camera walks
 * the camera chain, forward by raising indexA and index or backward by lowering them. When both
 * chains are finished, Update rewrites the cover system's positions, cover type and shot
 * animation. Going forward it uses this component's own points, and going back it uses the ones
 * saved in Awake and Start. It then starts coroutines that re-enable input after 0.6 seconds, and
 * WarmUp blocks clicks for the whole trip.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Serializable group holding an actor waypoint chain and the speeds used to walk it;
/// DrohneShieldSpawner reads it as NextCoverPointSystem. Defaults are 3 units per second for
/// movement and 9 as the rotation slerp factor.
/// </summary>
[Serializable]
public class DrohneWaypoints
{
	public float ActorMoveTransitionSpeed;
	public float ActorRotateTransitionSpeed;
	public Transform[] ActorWaypoint;
	public DrohneWaypoints()
	{
		this.ActorMoveTransitionSpeed = 3f;
		this.ActorRotateTransitionSpeed = 9f;
	}
}

[Serializable]
public class AltCover : MonoBehaviour
{
	/// <summary>
	/// When set, Start runs warming, which clears WarmUp after 0.6 seconds. WarmUp starts true and
	/// is otherwise cleared only by ReachedSwapPosition, so clicks on SwapGUI are ignored until one
	/// of them has run.
	/// </summary>
	public bool OnStartPlay;

	public GUITexture SwapGUI;

	public GameObject Actor;

	/// <summary>
	/// Clip looped while the actor walks a waypoint chain; Start puts it on animation layer 2.
	/// </summary>
	public string RunAnimation;

	/// <summary>
	/// Cover type applied to the cover system on arrival here. Only CoverL, CoverR, CrouchCoverL
	/// and CrouchCoverR are mapped; any other value leaves the type and shot animation unchanged.
	/// </summary>
	public CoverTypeAlt TypeOfCover;

	public GameObject MainCamera;

	public Camera BackCamera;

	/// <summary>
	/// Scales the BackCamera field-of-view lerp during camera moves, after a further factor of 1.2.
	/// </summary>
	public float TransitioninSpeed;

	/// <summary>
	/// Transforms that SwapEnemyTarget moves, all to the same point, after each completed swap.
	/// </summary>
	public Transform[] EnemyTarget;

	public Transform OriEnemyTarget;

	public Transform NewEnemyTarget;

	/// <summary>
	/// This cover's points, written into the shared cover system once the forward trip finishes.
	/// </summary>
	public Transform CoverPos;

	public Transform AimingPos;

	public Transform CameraPos;

	public Transform AreaAllowToShoot;

	/// <summary>
	/// Reaches the shared cover system whose points and type are overwritten here. It also reaches
	/// the in-zone GUI and shooting script that are paused and restarted around a swap.
	/// </summary>
	public AltCoverPlayerAction PlayerActionStuff;

	public AltCoverWaypoints Wayoints;

	private Vector3 OriginalEnemyTarget;

	/// <summary>
	/// Snapshot of the cover system's points taken in Start and restored when the actor is back at
	/// the start of both chains.
	/// </summary>
	private Transform OriginalCoverPos;

	private Transform OriginalAimingPos;

	private Transform OriginalCameraPos;

	private Transform OriginalAreaAllowToShoot;

	/// <summary>
	/// Cover type captured in Awake and restored on return.
	/// </summary>
	private CoverType OriginalCoverAnimationType;

	/// <summary>
	/// Cleared when a swap is clicked and set again when either end is reached.
	/// </summary>
	[HideInInspector]
	public bool safety;

	/// <summary>
	/// Direction toggle flipped by SwitchPosition. It starts true, so the first click goes forward
	/// and the next one goes back.
	/// </summary>
	private bool swi;

	/// <summary>
	/// Flipped by each SwapEnemyTarget run to choose where the targets go.
	/// </summary>
	private bool M;

	/// <summary>
	/// Per-frame movement flags: the Go pair walks actor and camera forward, the Back pair walks
	/// them backward. SwitchPosition always sets one pair and clears the other.
	/// </summary>
	private bool SwapGo;

	private bool SwapBack;

	private bool SwapCamGo;

	private bool SwapCamBack;

	/// <summary>
	/// Count of camera waypoints reached, from 0 up to CameraWaypoint.Length.
	/// </summary>
	private int index;

	/// <summary>
	/// Count of actor waypoints reached, from 0 up to ActorWaypoint.Length.
	/// </summary>
	private int indexA;

	/// <summary>
	/// One-shot guards for the arrival blocks in Update. ReachedA allows the forward block and
	/// ReachedB the return block, and each block swaps them, so each runs once per trip even though
	/// its index test stays true on later frames. ReachedB starts false so the return block cannot
	/// fire while both indexes are 0 at startup.
	/// </summary>
	private bool ReachedA;

	private bool ReachedB;

	/// <summary>
	/// While true, SwapGUI clicks are ignored.
	/// </summary>
	private bool WarmUp;

	public AltCover()
	{
		this.RunAnimation = "RunF";
		this.TransitioninSpeed = 1f;
		this.safety = true;
		this.swi = true;
		this.M = true;
		this.ReachedA = true;
		this.WarmUp = true;
	}

	/// <summary>
	/// Read in Awake, before Start or any Update can replace the cover system's type.
	/// </summary>
	public virtual void Awake()
	{
		this.OriginalCoverAnimationType = this.PlayerActionStuff.OriginalCoverSystem.TypeOfCover;
	}

	public virtual void Start()
	{
		// A higher layer lets the run clip take precedence over clips on lower layers when it is
		// cross-faded in.
		this.Actor.GetComponent<Animation>()[this.RunAnimation].layer = 2;
		if (this.SwapGUI)
		{
			this.SwapGUI.enabled = false;
		}
		// These snapshots are what the return branch of Update restores.
		this.OriginalCoverPos = this.PlayerActionStuff.OriginalCoverSystem.CoverPos;
		this.OriginalAimingPos = this.PlayerActionStuff.OriginalCoverSystem.AimingPos;
		this.OriginalCameraPos = this.PlayerActionStuff.OriginalCoverSystem.CameraPos;
		this.OriginalAreaAllowToShoot = this.PlayerActionStuff.OriginalCoverSystem.AreaAllowToShoot;
		Transform transform;
		int num = 0;
		// The loop leaves OriginalEnemyTarget holding the position of the last entry.
		Transform[] enemyTarget = this.EnemyTarget;
		for (int length = enemyTarget.Length; num < length; num++)
		{
			transform = enemyTarget[num];
			this.OriginalEnemyTarget = transform.position;
		}
		if (this.OnStartPlay)
		{
			this.StartCoroutine(this.warming());
		}
	}

	/// <summary>
	/// Resets both indexes and the direction so the next click goes forward. It keeps the swap
	/// button hidden for 0.6 seconds, then shows it and allows clicks.
	/// </summary>
	public virtual IEnumerator warming()
	{
		this.swi = true;
		this.index = 0;
		this.indexA = 0;
		this.WarmUp = true;
		if (this.SwapGUI)
		{
			this.SwapGUI.enabled = false;
		}
		yield return new WaitForSeconds(0.6f);
		this.WarmUp = false;
		if (this.SwapGUI)
		{
			this.SwapGUI.enabled = true;
		}
	}

	public virtual void Update()
	{
		if (this.Actor != null)
		{
			// Both components are found by object name every frame. They supply the shot animation
			// tables and the aiming and cover-animation calls used below.
			F2000Weapon weapon = (F2000Weapon)GameObject.Find("Pritetix").GetComponentInChildren(typeof(F2000Weapon));
			PlayerAnimationData animationData = (PlayerAnimationData)GameObject.Find("Pritetix").GetComponentInChildren(typeof(PlayerAnimationData));
			if (!this.WarmUp)
			{
				// SwapGUI is tested for null before HitTest, so a missing button simply means
				// clicks are ignored.
				if (Input.GetMouseButtonDown(0) && this.SwapGUI && this.SwapGUI.HitTest(Input.mousePosition) && this.SwapGUI.enabled)
				{
					this.SwapPosition();
					this.safety = false;
				}
			}
			// MoveTowards lands exactly on the waypoint once it is within one step, so the
			// equality test passes and index advances. Rotation only lerps, so the final rotation
			// is snapped when the chain ends.
			if (this.SwapCamGo)
			{
				if (this.index < this.Wayoints.CameraWaypoint.Length)
				{
					// Eases toward 60 degrees. With TransitioninSpeed 1 and a 0.02 second frame,
					// the factor is 0.02 × 1 × 1.2 = 0.024, closing 2.4 percent of the gap.
					this.BackCamera.fieldOfView = Mathf.Lerp(this.BackCamera.fieldOfView, 60, Time.deltaTime * this.TransitioninSpeed * 1.2f);
					this.MainCamera.transform.position = Vector3.MoveTowards(this.MainCamera.transform.position, this.Wayoints.CameraWaypoint[this.index].position, Time.deltaTime * this.Wayoints.CameraTransitionSpeed);
					this.MainCamera.transform.rotation = Quaternion.Lerp(this.MainCamera.transform.rotation, this.Wayoints.CameraWaypoint[this.index].rotation, Time.deltaTime * this.Wayoints.CameraTransitionSpeed);
					if (this.MainCamera.transform.position == this.Wayoints.CameraWaypoint[this.index].position)
					{
						this.index++;
					}
				}
				if (this.index >= this.Wayoints.CameraWaypoint.Length)
				{
					this.MainCamera.transform.rotation = this.Wayoints.CameraWaypoint[this.index - 1].rotation;
					this.SwapCamGo = false;
				}
			}
			Vector3 vector;
			// Each frame the actor steps toward waypoint indexA at ActorMoveTransitionSpeed units
			// per second, turns toward it and loops the run clip.
			if (this.SwapGo)
			{
				if (this.indexA < this.Wayoints.ActorWaypoint.Length)
				{
					this.Actor.transform.position = Vector3.MoveTowards(this.Actor.transform.position, this.Wayoints.ActorWaypoint[this.indexA].position, Time.deltaTime * this.Wayoints.ActorMoveTransitionSpeed);
					vector = this.Wayoints.ActorWaypoint[this.indexA].position - this.Actor.transform.position;
					this.Actor.transform.rotation = Quaternion.Slerp(this.Actor.transform.rotation, Quaternion.LookRotation(vector), Time.deltaTime * this.Wayoints.ActorRotateTransitionSpeed);
					this.Actor.GetComponent<Animation>()[this.RunAnimation].wrapMode = WrapMode.Loop;
					this.Actor.GetComponent<Animation>().CrossFade(this.RunAnimation);
					if (this.Actor.transform.position == this.Wayoints.ActorWaypoint[this.indexA].position)
					{
						this.indexA++;
					}
				}
				// At the chain's end, shooting state and cover animation are reset, the run clip
				// stops and the aiming animation plays.
				if (this.indexA >= this.Wayoints.ActorWaypoint.Length)
				{
					((F2000Weapon)GameObject.Find("Pritetix").GetComponentInChildren(typeof(F2000Weapon))).ShootAlready = false;
					animationData.StopCoverAnimation();
					this.Actor.GetComponent<Animation>().Stop(this.RunAnimation);
					weapon.ActorAimingAnimation();
					this.SwapGo = false;
				}
			}
			// Runs when both chains are complete. The index tests stay true afterwards, so
			// ReachedA limits this block to one run per trip.
			if (this.indexA == this.Wayoints.ActorWaypoint.Length && this.index == this.Wayoints.CameraWaypoint.Length && this.ReachedA)
			{
				this.PlayerActionStuff.OriginalCoverSystem.CoverPos = this.CoverPos;
				this.PlayerActionStuff.OriginalCoverSystem.AimingPos = this.AimingPos;
				this.PlayerActionStuff.OriginalCoverSystem.CameraPos = this.CameraPos;
				this.PlayerActionStuff.OriginalCoverSystem.AreaAllowToShoot = this.AreaAllowToShoot;
				// The shot animation comes from the table for this cover type, indexed by the
				// weapon's UseWhichWeapon.
				if (this.TypeOfCover == CoverTypeAlt.CoverL)
				{
					weapon.CoverShotAnimation = animationData.CoverL_Shot[weapon.UseWhichWeapon];
				}
				else
				{
					if (this.TypeOfCover == CoverTypeAlt.CoverR)
					{
						weapon.CoverShotAnimation = animationData.CoverR_Shot[weapon.UseWhichWeapon];
					}
					else
					{
						if (this.TypeOfCover == CoverTypeAlt.CrouchCoverL)
						{
							weapon.CoverShotAnimation = animationData.CrouchCoverL_Shot[weapon.UseWhichWeapon];
						}
						else
						{
							if (this.TypeOfCover == CoverTypeAlt.CrouchCoverR)
							{
								weapon.CoverShotAnimation = animationData.CrouchCoverR_Shot[weapon.UseWhichWeapon];
							}
						}
					}
				}
				// CoverTypeAlt values are mapped by name onto CoverType for the cover system.
				if (this.TypeOfCover == CoverTypeAlt.CoverL)
				{
					this.PlayerActionStuff.OriginalCoverSystem.TypeOfCover = CoverType.CoverL;
				}
				else
				{
					if (this.TypeOfCover == CoverTypeAlt.CoverR)
					{
						this.PlayerActionStuff.OriginalCoverSystem.TypeOfCover = CoverType.CoverR;
					}
					else
					{
						if (this.TypeOfCover == CoverTypeAlt.CrouchCoverL)
						{
							this.PlayerActionStuff.OriginalCoverSystem.TypeOfCover = CoverType.CrouchCoverL;
						}
						else
						{
							if (this.TypeOfCover == CoverTypeAlt.CrouchCoverR)
							{
								this.PlayerActionStuff.OriginalCoverSystem.TypeOfCover = CoverType.CrouchCoverR;
							}
						}
					}
				}
				// Both coroutines wait 0.6 seconds, while safety is set immediately.
				this.StartCoroutine(this.SwapEnemyTarget());
				this.safety = true;
				this.StartCoroutine(this.ReachedSwapPosition());
				this.ReachedB = true;
				this.ReachedA = false;
			}
			// The backward walk targets waypoint index - 1. With 3 waypoints and index 3 it heads
			// to element 2, then 1, then 0, ending at index 0 with element 0's rotation.
			if (this.SwapCamBack)
			{
				if (this.index > 0)
				{
					this.BackCamera.fieldOfView = Mathf.Lerp(this.BackCamera.fieldOfView, 60, Time.deltaTime * this.TransitioninSpeed * 1.2f);
					this.MainCamera.transform.position = Vector3.MoveTowards(this.MainCamera.transform.position, this.Wayoints.CameraWaypoint[this.index - 1].position, Time.deltaTime * this.Wayoints.CameraTransitionSpeed);
					this.MainCamera.transform.rotation = Quaternion.Lerp(this.MainCamera.transform.rotation, this.Wayoints.CameraWaypoint[this.index - 1].rotation, Time.deltaTime * this.Wayoints.CameraTransitionSpeed);
					if (this.MainCamera.transform.position == this.Wayoints.CameraWaypoint[this.index - 1].position)
					{
						this.index--;
					}
				}
				if (this.index <= 0)
				{
					this.MainCamera.transform.rotation = this.Wayoints.CameraWaypoint[0].rotation;
					this.SwapCamBack = false;
				}
			}
			if (this.SwapBack)
			{
				if (this.indexA > 0)
				{
					this.Actor.transform.position = Vector3.MoveTowards(this.Actor.transform.position, this.Wayoints.ActorWaypoint[this.indexA - 1].position, Time.deltaTime * this.Wayoints.ActorMoveTransitionSpeed);
					vector = this.Wayoints.ActorWaypoint[this.indexA - 1].position - this.Actor.transform.position;
					this.Actor.transform.rotation = Quaternion.Slerp(this.Actor.transform.rotation, Quaternion.LookRotation(vector), Time.deltaTime * this.Wayoints.ActorRotateTransitionSpeed);
					this.Actor.GetComponent<Animation>()[this.RunAnimation].wrapMode = WrapMode.Loop;
					this.Actor.GetComponent<Animation>().CrossFade(this.RunAnimation);
					if (this.Actor.transform.position == this.Wayoints.ActorWaypoint[this.indexA - 1].position)
					{
						this.indexA--;
					}
				}
				if (this.indexA <= 0)
				{
					((F2000Weapon)GameObject.Find("Pritetix").GetComponentInChildren(typeof(F2000Weapon))).ShootAlready = false;
					animationData.StopCoverAnimation();
					this.Actor.GetComponent<Animation>().Stop(this.RunAnimation);
					weapon.ActorAimingAnimation();
					this.SwapBack = false;
				}
			}
			// Restores the snapshot and the matching shot animation, then swaps the guards back so
			// the next forward trip can fire.
			if (this.indexA <= 0 && this.index <= 0 && this.ReachedB)
			{
				this.PlayerActionStuff.OriginalCoverSystem.CoverPos = this.OriginalCoverPos;
				this.PlayerActionStuff.OriginalCoverSystem.AimingPos = this.OriginalAimingPos;
				this.PlayerActionStuff.OriginalCoverSystem.CameraPos = this.OriginalCameraPos;
				this.PlayerActionStuff.OriginalCoverSystem.AreaAllowToShoot = this.OriginalAreaAllowToShoot;
				this.PlayerActionStuff.OriginalCoverSystem.TypeOfCover = this.OriginalCoverAnimationType;
				if (this.OriginalCoverAnimationType == CoverType.CoverL)
				{
					weapon.CoverShotAnimation = animationData.CoverL_Shot[weapon.UseWhichWeapon];
				}
				else
				{
					if (this.OriginalCoverAnimationType == CoverType.CoverR)
					{
						weapon.CoverShotAnimation = animationData.CoverR_Shot[weapon.UseWhichWeapon];
					}
					else
					{
						if (this.OriginalCoverAnimationType == CoverType.CrouchCoverL)
						{
							weapon.CoverShotAnimation = animationData.CrouchCoverL_Shot[weapon.UseWhichWeapon];
						}
						else
						{
							if (this.OriginalCoverAnimationType == CoverType.CrouchCoverR)
							{
								weapon.CoverShotAnimation = animationData.CrouchCoverR_Shot[weapon.UseWhichWeapon];
							}
						}
					}
				}
				this.StartCoroutine(this.SwapEnemyTarget());
				this.safety = true;
				this.StartCoroutine(this.ReachedSwapPosition());
				this.ReachedA = true;
				this.ReachedB = false;
			}
		}
	}

	/// <summary>
	/// After 0.6 seconds, flips M and moves every EnemyTarget to one point. M starts true, so the
	/// first call moves them to OriEnemyTarget, the second to NewEnemyTarget, and so on
	/// alternately.
	/// </summary>
	public virtual IEnumerator SwapEnemyTarget()
	{
		yield return new WaitForSeconds(0.6f);
		this.M = !this.M;
		Transform transform;
		if (this.M)
		{
			int num = 0;
			Transform[] enemyTarget = this.EnemyTarget;
			for (int length = enemyTarget.Length; num < length; num++)
			{
				transform = enemyTarget[num];
				transform.position = this.NewEnemyTarget.position;
			}
		}
		else
		{
			int num2 = 0;
			Transform[] enemyTarget2 = this.EnemyTarget;
			for (int length2 = enemyTarget2.Length; num2 < length2; num2++)
			{
				transform = enemyTarget2[num2];
				transform.position = this.OriEnemyTarget.position;
			}
		}
	}

	/// <summary>
	/// Click handler: hides the in-zone GUI, pauses the in-zone shooting script through its WarmUp
	/// flag and flips direction. It then blocks further clicks until ReachedSwapPosition clears
	/// WarmUp.
	/// </summary>
	public virtual void SwapPosition()
	{
		this.PlayerActionStuff.InZoneGUI.SetActive(false);
		this.PlayerActionStuff.InZoneShootingScript.WarmUp = true;
		this.SwitchPosition();
		this.WarmUp = true;
	}

	/// <summary>
	/// Reversing mid-trip resumes from the current indexes rather than restarting either chain.
	/// Called directly, it leaves WarmUp and the GUI untouched.
	/// </summary>
	public virtual void SwitchPosition()
	{
		this.swi = !this.swi;
		if (this.swi)
		{
			this.SwapBack = true;
			this.SwapCamBack = true;
			this.SwapGo = false;
			this.SwapCamGo = false;
			Debug.Log("goback");
		}
		else
		{
			this.SwapGo = true;
			this.SwapCamGo = true;
			this.SwapBack = false;
			this.SwapCamBack = false;
			Debug.Log("goford");
		}
	}

	/// <summary>
	/// Restarts the cover system and sets its swi, then after 0.6 seconds re-enables clicks and
	/// shows the in-zone GUI. It starts the in-zone shooting coroutine on this component and
	/// refreshes the reload text if an object named ReloadUI exists. Each step is skipped if Actor
	/// is null at that moment.
	/// </summary>
	public virtual IEnumerator ReachedSwapPosition()
	{
		if (this.Actor != null)
		{
			this.PlayerActionStuff.OriginalCoverSystem.Starting();
			this.PlayerActionStuff.OriginalCoverSystem.swi = true;
		}
		if (this.Actor != null)
		{
			yield return new WaitForSeconds(0.6f);
		}
		if (this.Actor != null)
		{
			this.WarmUp = false;
			this.PlayerActionStuff.InZoneGUI.SetActive(true);
			this.StartCoroutine(this.PlayerActionStuff.InZoneShootingScript.Starting());
			if (GameObject.Find("ReloadUI") != null)
			{
				((ReloadGUI)GameObject.Find("ReloadUI").GetComponent(typeof(ReloadGUI))).TextUpdate();
			}
		}
	}

	/// <summary>
	/// Hides the swap button and blocks clicks; only warming or ReachedSwapPosition clear WarmUp
	/// again.
	/// </summary>
	public virtual void TransitionTime()
	{
		if (this.SwapGUI)
		{
			this.SwapGUI.enabled = false;
		}
		this.WarmUp = true;
	}

	/// <summary>
	/// Editor view: icons mark this cover's points, with blue lines from the component to them.
	/// Each chain is drawn as linked icons starting from CameraPos, or from CoverPos and AimingPos.
	/// A chain of one waypoint gets its connecting line but no icon, since icons are drawn only for
	/// consecutive pairs.
	/// </summary>
	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(this.transform.position, "CoverSystem.png", true);
		Gizmos.DrawIcon(this.CoverPos.position, "HideCrouchPoint.png", true);
		Gizmos.DrawIcon(this.AimingPos.position, "AimPoint.png", true);
		Gizmos.DrawIcon(this.CameraPos.position, "CameraPoint.png", true);
		Gizmos.DrawIcon(this.NewEnemyTarget.position, "TargetPoint.png", true);
		Gizmos.DrawIcon(this.OriEnemyTarget.position, "TargetPoint.png", true);
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(this.transform.position, this.CoverPos.position);
		Gizmos.DrawLine(this.transform.position, this.AimingPos.position);
		Gizmos.DrawLine(this.transform.position, this.CameraPos.position);
		Gizmos.DrawLine(this.CameraPos.position, this.Wayoints.CameraWaypoint[0].position);
		for (int i = 0; i < this.Wayoints.CameraWaypoint.Length - 1; i++)
		{
			Gizmos.DrawIcon(this.Wayoints.CameraWaypoint[i + 1].position, "WaypointCam.png", true);
			Gizmos.DrawIcon(this.Wayoints.CameraWaypoint[i].position, "WaypointCam.png", true);
			Gizmos.DrawLine(this.Wayoints.CameraWaypoint[i + 1].position, this.Wayoints.CameraWaypoint[i].position);
		}
		Gizmos.DrawLine(this.AimingPos.position, this.Wayoints.ActorWaypoint[0].position);
		Gizmos.DrawLine(this.CoverPos.position, this.Wayoints.ActorWaypoint[0].position);
		for (int j = 0; j < this.Wayoints.ActorWaypoint.Length - 1; j++)
		{
			Gizmos.DrawIcon(this.Wayoints.ActorWaypoint[j + 1].position, "Waypoint.png", true);
			Gizmos.DrawIcon(this.Wayoints.ActorWaypoint[j].position, "Waypoint.png", true);
			Gizmos.DrawLine(this.Wayoints.ActorWaypoint[j + 1].position, this.Wayoints.ActorWaypoint[j].position);
		}
	}

	public virtual void Main()
	{
	}
}
