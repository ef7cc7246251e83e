/*
 * Spawns an NPC from SpawnSetting, walks it along the NextCoverPointSystem waypoints, and then
 * switches it between a cover pose and an aiming pose while it fires at NpcAiming.Target. Start
 * spawns after an early delay, SpawnNow spawns after TimeToNextSpawn, and SpawnBackup spawns at
 * once. Each spawn sets Actor, sends AddChildren upward and raises ActorMoveNow, so Update begins
 * the walk. Update reads the flags OnCover, OnAim, ActorMoveNow and AllowShoot every frame, and
 * the ExecuteCover and ExecuteAiming coroutines set them. With UAV.isUAV set, the actor skips the
 * ground poses and hovers toward moving random points once its path ends.
 */
using UnityEngine;

using System.Collections;

[System.Serializable]
public class ActionPosAI : MonoBehaviour
{
	/// <summary>
	/// Null means there is no live NPC; Update then clears OnAim and, if automatic spawning is on,
	/// schedules a respawn.
	/// </summary>
	[HideInInspector]
	public GameObject Actor;//this is the target to rotate

	public ShootingScriptAI ShootingAIScript;
	public string MovingAnimation = "RunF";//this is the animation played when moving, leave blank if no animation
	public string CoverAnimation;//this is the animation played in cover, leave blank if no animation
	public string AimingAnimation;//this is the animation played in aiming, leave blank if no animation

	public Transform CoverPos;
	public Transform AimingPos;

	public float TransitioninSpeed = 1F;//this is the transition speed of the target to go in and go out of cover

	public NpcWaypoints NextCoverPointSystem;
	public spawner SpawnSetting;
	public Aimingg NpcAiming;
	public UAVdata UAV;

	/// <summary>
	/// Walking needs both this flag and ActorRiotMoveNow to be true; it is cleared when the last
	/// waypoint is reached.
	/// </summary>
	[HideInInspector]
	public bool ActorMoveNow;
	
	[HideInInspector]
	public bool ActorRiotMoveNow = true;
	
	[HideInInspector]
	public bool OnCover;

	[HideInInspector]
	public bool OnAim;

	/// <summary>
	/// Reset to 0 on each spawn and after the last waypoint, so every walk starts from the first
	/// waypoint.
	/// </summary>
	public int indexA;//this is the index of the waypoint

	/// <summary>
	/// Stops the end-of-path block from running again every frame until a new walk begins; while it
	/// is true, a UAV keeps hovering.
	/// </summary>
	private bool endwaypoint;
	
	[HideInInspector]
	public bool AllowShoot;
	
	/// <summary>
	/// Lets Update start only one SpawnNow for each lost actor.
	/// </summary>
	private bool AlreadySpawn;
	
	/// <summary>
	/// Makes sure the RandomFlyPos repeat is scheduled only once.
	/// </summary>
	private bool AlreadyInvoke;
	
	//this happen before the game begin
	IEnumerator Start ()
	{	
		// Start returns IEnumerator, so Unity runs it as a coroutine and the wait delays the first
		// spawn without blocking the frame.
		if(SpawnSetting.Spawning && SpawnSetting.SpawnAtEarly == true) 
		{
			yield return new WaitForSeconds(SpawnSetting.SpawnAtEarlyDelay);
			
			Actor = (GameObject)Instantiate(SpawnSetting.NPC, SpawnSetting.SpawnPosition.position, SpawnSetting.SpawnPosition.rotation);
			Actor.transform.parent = SpawnSetting.SpawnPosition;
			AlreadySpawn = true;
			ActorRiotMoveNow = true;
			SendMessageUpwards("AddChildren");
				
			// Setting indexA after MoveToNextCover is fine, because that call only raises a flag
			// and Update does the walking.
			indexA = 0;
			MoveToNextCover();
		}
	} 
	
	/// <summary>
	/// Update starts this with StartCoroutine. After the wait it spawns only if spawning is still
	/// on and Actor is still empty.
	/// </summary>
	public IEnumerator SpawnNow () 
	{	
		yield return new WaitForSeconds(SpawnSetting.TimeToNextSpawn);
			
		if(SpawnSetting.Spawning && Actor == null) 
		{
			Actor = (GameObject)Instantiate(SpawnSetting.NPC, SpawnSetting.SpawnPosition.position, SpawnSetting.SpawnPosition.rotation);
			Actor.transform.parent = SpawnSetting.SpawnPosition;
			
			AlreadySpawn = true;
				
			ActorRiotMoveNow = true;
			
			MoveToNextCover();
			SendMessageUpwards("AddChildren");
				
			indexA = 0;
		}
	}
	
	/// <summary>
	/// Spawns at once, with no delay and no check of Spawning or of an existing Actor, and leaves
	/// ActorRiotMoveNow unchanged.
	/// </summary>
	public void SpawnBackup ()
	{	
		Actor = (GameObject)Instantiate(SpawnSetting.NPC, SpawnSetting.SpawnPosition.position, SpawnSetting.SpawnPosition.rotation);
		Actor.transform.parent = SpawnSetting.SpawnPosition;
		AlreadySpawn = true;
			
		MoveToNextCover();
		SendMessageUpwards("AddChildren");
			
		indexA = 0;
	}
	
	//this happen every frame
	void Update () 
	{
		// While no actor exists, shooting and walking are switched off, and AlreadySpawn lets the
		// respawn coroutine start only on the first such frame.
		if(SpawnSetting.Spawning && SpawnSetting.AutomaticSpawnWhenLastDestroyed == true && Actor == null) 
		{
			AllowShoot = false;
			ShootingAIScript.ExecuteMe = false;
			ActorMoveNow = false;
			
			if(AlreadySpawn == true) 
			{
				AlreadySpawn = false;
				indexA = 0;
				StartCoroutine(SpawnNow());
			}
		}

		if(Actor == null)
			OnAim = false;

		if(Actor != null)
		{
			if(AllowShoot == true && ShootingAIScript.AllowShooting) 
			{
				// Fires on every frame that both flags hold, aimed at the target's current
				// position.
				Actor.GetComponentInChildren<GenericAIWeapon>().FireME(NpcAiming.Target.position);
			}
			
			if(OnCover == true)
			{
				if(!UAV.isUAV)
				{
					// Lerp with Time.deltaTime * speed closes a fraction of the remaining gap each
					// frame: at speed 1 and 60 fps that is about 1.7 percent, so the actor eases
					// in and never lands exactly.
					Actor.transform.position = Vector3.Lerp(Actor.transform.position, CoverPos.position, Time.deltaTime * TransitioninSpeed);
				}

				Actor.transform.rotation = Quaternion.Lerp(Actor.transform.rotation, CoverPos.rotation, Time.deltaTime * TransitioninSpeed);
			}
			
			if(OnAim == true)
			{
				if(!UAV.isUAV)
				{
					Actor.transform.position = Vector3.Lerp(Actor.transform.position, AimingPos.position, Time.deltaTime * TransitioninSpeed * 1.2F);
				}

				var LookAtPos = (NpcAiming.Target.position - Actor.transform.position);
				
				Actor.transform.rotation = Quaternion.Slerp(Actor.transform.rotation, Quaternion.LookRotation(LookAtPos), Time.deltaTime * NpcAiming.AimingSpeed);
				
				// Ground actors keep only their yaw so they stay upright while facing the target;
				// UAV actors keep their full tilt.
				if(!UAV.isUAV)
					Actor.transform.localEulerAngles = new Vector3(0, Actor.transform.localEulerAngles.y, 0);
				else
					Actor.transform.localEulerAngles = new Vector3(Actor.transform.localEulerAngles.x, Actor.transform.localEulerAngles.y, Actor.transform.localEulerAngles.z);
			}
			
			if(ActorMoveNow  == true && ActorRiotMoveNow == true)
			{
				// MoveTowards lands exactly on the waypoint once it is within one step, which is
				// why the equality test below can advance indexA.
				if(indexA < NextCoverPointSystem.ActorWaypoint.Length) 
				{
					endwaypoint = false;
					
					Actor.transform.position = Vector3.MoveTowards(Actor.transform.position, NextCoverPointSystem.ActorWaypoint[indexA].position, Time.deltaTime * NextCoverPointSystem.ActorMoveTransitionSpeed);
					
					var LookAtPos = (NextCoverPointSystem.ActorWaypoint[indexA].position - Actor.transform.position);
				
					Actor.transform.rotation = Quaternion.Slerp(Actor.transform.rotation, Quaternion.LookRotation(LookAtPos), Time.deltaTime * NextCoverPointSystem.ActorRotateTransitionSpeed);
					
					Actor.transform.localEulerAngles = new Vector3(0, Actor.transform.localEulerAngles.y, 0);
					
					Actor.GetComponent<Animation>()[MovingAnimation].wrapMode = WrapMode.Loop;
					Actor.GetComponent<Animation>().CrossFade(MovingAnimation);
					
					if(Actor.transform.position == NextCoverPointSystem.ActorWaypoint[indexA].position) 
					{
						indexA++;
					}
				}
					
				// This can run in the same frame indexA reaches the end: with three waypoints,
				// reaching the third makes indexA 3 and this block fires at once.
				if(indexA == NextCoverPointSystem.ActorWaypoint.Length && endwaypoint == false) 
				{
					if(!UAV.isUAV)
					{
			            // Ground actors take the facing of the last waypoint and hand control to
			            // the shooting script; UAV actors call Uncover instead.
			            Actor.transform.rotation = NextCoverPointSystem.ActorWaypoint[indexA-1].rotation;
			
						Actor.GetComponent<Animation>()[CoverAnimation].wrapMode = WrapMode.Loop;
						Actor.GetComponent<Animation>().CrossFade(CoverAnimation);
						
			            ShootingAIScript.ExecuteMe = true;
					}
					else
						ShootingAIScript.Uncover();

		            ActorMoveNow = false;
					
		            callInvoke();
		            
					endwaypoint = true;
					
					// indexA is reset but endwaypoint stays true, so this block does not repeat
					// until a new walk sets endwaypoint back to false.
					indexA = 0;
				}
			}

			if(UAV.isUAV && endwaypoint == true)
			{
				// After its path ends, a UAV keeps drifting toward NewPos, which RandomFlyPos
				// keeps moving.
				Actor.transform.position = Vector3.Lerp(Actor.transform.position, UAV.NewPos.position, Time.deltaTime * UAV.TransitioninSpeed * 1.2F);
			}
		}
	}
	
	public void callInvoke() 
	{
		if(!AlreadyInvoke)
		{
			// The first call comes after 1 second, then one every RandomizeInSec seconds.
			InvokeRepeating("RandomFlyPos" , 1, UAV.RandomizeInSec);
			AlreadyInvoke = true;
		}
	}
	
	public void RandomFlyPos() 
	{
		if(UAV.isUAV)
			UAV.NewPos.position = UAV.AimPoint.position + Random.insideUnitSphere * UAV.RandomPosSize;
	}
	
	/// <summary>
	/// Must be run through StartCoroutine. It holds the cover pose for 0.5 seconds, then clears
	/// OnCover so Update stops pulling the actor toward CoverPos; AllowShoot stays false.
	/// </summary>
	public IEnumerator ExecuteCover()  	
	{	
		if(Actor != null)
		{
		    OnAim = false;
			OnCover = true;
			
			AllowShoot = false;
						
			Actor.GetComponent<Animation>()[CoverAnimation].wrapMode = WrapMode.Loop;
			Actor.GetComponent<Animation>().CrossFade(CoverAnimation);
		}
		else
		{
			OnCover = false;
			OnAim = false;
		}
		
		if(Actor != null)
		{
		    yield return new WaitForSeconds(0.5F);
		}
		else 
		{
			OnCover = false;
			OnAim = false;
		}
		
		if(Actor != null)
		{
			Actor.GetComponent<Animation>().Stop(AimingAnimation);
		    // Layer -1 sits below the default layer 0, so clips on higher layers take precedence.
		    Actor.GetComponent<Animation>()[CoverAnimation].layer = -1;
			OnCover = false;
		}
		else 
		{
			OnCover = false;
			OnAim = false;		
		}
	}
	
	/// <summary>
	/// Must be run through StartCoroutine. After 0.5 seconds of aiming it enables AllowShoot; OnAim
	/// stays true, so tracking and firing go on until ExecuteCover runs or the actor is lost.
	/// </summary>
	public IEnumerator ExecuteAiming()  	
	{	
		if(Actor != null)
		{
			OnAim = true;
			OnCover = false;
						
			Actor.GetComponent<Animation>()[AimingAnimation].wrapMode = WrapMode.Loop;
			Actor.GetComponent<Animation>().CrossFade(AimingAnimation);
		}
		else
		{
			OnAim = false;
			OnCover = false;
			AllowShoot = false;
		}
		
		if(Actor != null)
		{
		    yield return new WaitForSeconds(0.5F);
		}
		else 
		{
			OnAim = false;
			OnCover = false;
			AllowShoot = false;
		}
		
		if(Actor != null)
		{
			Actor.GetComponent<Animation>().Stop(CoverAnimation);
		    Actor.GetComponent<Animation>()[AimingAnimation].layer = -1;
			AllowShoot = true;
		}
		else 
		{
			OnAim = false;
			OnCover = false;
			AllowShoot = false;
		}
	}
	
	public void MoveToNextCover () 
	{
		ActorMoveNow = true;
	}
	
	public void OnDrawGizmos()
	{
		// Editor-only drawing; Unity looks up each icon by file name in the project's Gizmos
		// folder.
		Gizmos.DrawIcon (transform.position, "CoverAISystem.png", true);

		Gizmos.DrawIcon(CoverPos.position, "HideCrouchPoint.png", true);
		Gizmos.DrawIcon(AimingPos.position, "AimPoint.png", true);
		Gizmos.DrawIcon(SpawnSetting.SpawnPosition.position, "SpawnPoint.png", true);
        Gizmos.DrawIcon(NpcAiming.Target.position, "TargetPoint.png", true);
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, NpcAiming.Target.position);
        Gizmos.DrawLine(transform.position, CoverPos.position);
        Gizmos.DrawLine(transform.position, AimingPos.position);

		if(UAV.isUAV)
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireSphere(UAV.AimPoint.position, UAV.RandomPosSize);
		}

		var j = 0;
		// Draws one segment for each pair of consecutive waypoints, so fewer than two waypoints
		// draw nothing here.
		while(j < NextCoverPointSystem.ActorWaypoint.Length-1)
		{
			Gizmos.DrawIcon(NextCoverPointSystem.ActorWaypoint[j+1].position, "Waypoint.png", true);
			Gizmos.DrawIcon(NextCoverPointSystem.ActorWaypoint[j].position, "Waypoint.png", true);
			
			Gizmos.DrawLine(NextCoverPointSystem.ActorWaypoint[j+1].position, NextCoverPointSystem.ActorWaypoint[j].position);
			j++;
		}
	}

	public void Main(){}
}

/// <summary>
/// Serializable holder for references to a player cover system, its shooting script and its in-zone
/// GUI; ActionPosAI does not read it.
/// </summary>
[System.Serializable]
public class AltCoverPlayerAction
{
	public ActionPos OriginalCoverSystem;
    public ShootingScript InZoneShootingScript;
    public PositioningButtonScript InZoneCoverGUI;
    public GameObject InZoneGUI;
}

/// <summary>
/// Serializable holder for camera and actor waypoint paths, with default speeds of 3 for camera and
/// actor moves and 9 for actor turning.
/// </summary>
[System.Serializable]
public class AltCoverWaypoints
{
	public float CameraTransitionSpeed = 3f;
	public float ActorMoveTransitionSpeed = 3F;
	public float ActorRotateTransitionSpeed = 9F;
	public Transform[] CameraWaypoint;
	public Transform[] ActorWaypoint;
}
