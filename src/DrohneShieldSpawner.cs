/*
 * Spawns one NPC at a time from a prefab, walks it along the NextCoverPointSystem chain, then
 * keeps it turned toward NpcAiming.Target and hands that target to its ShieldLaser. Start can
 * spawn once after a delay. When AutomaticSpawnWhenLastDestroyed is set, Update notices the Actor
 * being destroyed and starts SpawnNow for a replacement. AlreadySpawn, ActorMoveNow and indexA are
 * the state shared between these paths, and DestroyAllShield stops further spawns.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Spawn settings: SpawnAtEarlyDelay applies only to the Start spawn, and TimeToNextSpawn only to
/// respawns.
/// </summary>
[Serializable]
public class spawnera
{
	public bool AllowSpawning;

	public GameObject NPC;

	public GameObject LaunchSmoke;

	public AudioClip LaunchSound;

	public Transform SpawnPosition;

	public bool SpawnAtEarly;

	public float SpawnAtEarlyDelay;

	public float TimeToNextSpawn;

	public bool AutomaticSpawnWhenLastDestroyed;

	public spawnera()
	{
		this.AllowSpawning = true;
	}
}

/// <summary>
/// Aim target, and the slerp factor used to turn the Actor toward it once its path is done.
/// </summary>
[Serializable]
public class Aimingga
{
	public Transform Target;

	public float AimingSpeed;

	public Aimingga()
	{
		this.AimingSpeed = 9f;
	}
}

[Serializable]
public class DrohneShieldSpawner : MonoBehaviour
{
	[HideInInspector]
	public GameObject Actor;

	public DrohneWaypoints NextCoverPointSystem;

	public spawnera SpawnSetting;

	public Aimingga NpcAiming;

	[HideInInspector]
	public bool ActorMoveNow;

	[HideInInspector]
	public bool OnAim;

	[HideInInspector]
	public int indexA;

	/// <summary>
	/// Set by each spawn and cleared when Update queues a respawn, so one destruction starts only
	/// one SpawnNow coroutine.
	/// </summary>
	private bool AlreadySpawn;

	public DrohneShieldSpawner()
	{
	}

	/// <summary>
	/// Runs as a coroutine. The delay and the spawn are each skipped if Actor is already set, so an
	/// assigned Actor is kept.
	/// </summary>
	public virtual IEnumerator Start()
	{
		if (this.SpawnSetting.AllowSpawning && this.SpawnSetting.SpawnAtEarly)
		{
			if (this.Actor == null)
			{
				yield return new WaitForSeconds(this.SpawnSetting.SpawnAtEarlyDelay);
			}
			if (this.Actor == null)
			{
				UnityEngine.Object.Instantiate((UnityEngine.Object)this.SpawnSetting.LaunchSmoke, this.SpawnSetting.SpawnPosition.position, this.SpawnSetting.SpawnPosition.rotation);
				this.GetComponent<AudioSource>().clip = this.SpawnSetting.LaunchSound;
				this.GetComponent<AudioSource>().Play();
				this.Actor = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)this.SpawnSetting.NPC, this.SpawnSetting.SpawnPosition.position, this.SpawnSetting.SpawnPosition.rotation);
				// Parenting to SpawnPosition makes the NPC follow that transform.
				this.Actor.transform.parent = this.SpawnSetting.SpawnPosition;
				this.AlreadySpawn = true;
				this.indexA = 0;
				this.MoveToNextCover();
			}
		}
	}

	/// <summary>
	/// AllowSpawning and Actor are checked after the wait, so calling DestroyAllShield during it
	/// prevents the spawn. MoveToNextCover only sets a flag, so resetting indexA after it makes no
	/// difference within this frame.
	/// </summary>
	public virtual IEnumerator SpawnNow()
	{
		yield return new WaitForSeconds(this.SpawnSetting.TimeToNextSpawn);
		if (this.SpawnSetting.AllowSpawning && this.Actor == null)
		{
			UnityEngine.Object.Instantiate((UnityEngine.Object)this.SpawnSetting.LaunchSmoke, this.SpawnSetting.SpawnPosition.position, this.SpawnSetting.SpawnPosition.rotation);
			this.GetComponent<AudioSource>().clip = this.SpawnSetting.LaunchSound;
			this.GetComponent<AudioSource>().Play();
			this.Actor = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)this.SpawnSetting.NPC, this.SpawnSetting.SpawnPosition.position, this.SpawnSetting.SpawnPosition.rotation);
			this.Actor.transform.parent = this.SpawnSetting.SpawnPosition;
			this.AlreadySpawn = true;
			this.MoveToNextCover();
			this.indexA = 0;
			this.OnAim = false;
		}
	}

	public virtual void Update()
	{
		if (this.SpawnSetting.AllowSpawning && this.SpawnSetting.AutomaticSpawnWhenLastDestroyed && this.Actor == null)
		{
			// Cleared so that a respawned NPC starts walking only through MoveToNextCover.
			this.ActorMoveNow = false;
			if (this.AlreadySpawn)
			{
				this.AlreadySpawn = false;
				this.indexA = 0;
				this.StartCoroutine(this.SpawnNow());
			}
		}
		if (this.Actor == null)
		{
			this.OnAim = false;
		}
		if (this.Actor != null && this.NpcAiming.Target != null)
		{
			Vector3 vector;
			if (this.OnAim)
			{
				vector = this.NpcAiming.Target.position - this.Actor.transform.position;
				this.Actor.transform.rotation = Quaternion.Slerp(this.Actor.transform.rotation, Quaternion.LookRotation(vector), Time.deltaTime * this.NpcAiming.AimingSpeed);
				// Zeroing the local z angle keeps the NPC from rolling while it slerps.
				this.Actor.transform.localEulerAngles = new Vector3(this.Actor.transform.localEulerAngles.x, this.Actor.transform.localEulerAngles.y, 0);
			}
			Vector3 vector2;
			// MoveTowards lands exactly on the waypoint within one step, letting the equality test
			// advance indexA. For a chain of 3, movement stops at indexA 3.
			if (this.ActorMoveNow && this.indexA < this.NextCoverPointSystem.ActorWaypoint.Length)
			{
				this.Actor.transform.position = Vector3.MoveTowards(this.Actor.transform.position, this.NextCoverPointSystem.ActorWaypoint[this.indexA].position, Time.deltaTime * this.NextCoverPointSystem.ActorMoveTransitionSpeed);
				vector2 = this.NextCoverPointSystem.ActorWaypoint[this.indexA].position - this.Actor.transform.position;
				this.Actor.transform.rotation = Quaternion.Slerp(this.Actor.transform.rotation, Quaternion.LookRotation(vector2), Time.deltaTime * this.NextCoverPointSystem.ActorRotateTransitionSpeed);
				this.Actor.transform.localEulerAngles = new Vector3(this.Actor.transform.localEulerAngles.x, this.Actor.transform.localEulerAngles.y, 0);
				if (this.Actor.transform.position == this.NextCoverPointSystem.ActorWaypoint[this.indexA].position)
				{
					this.indexA++;
				}
			}
			// At the end, OnAim is set every frame, while ActorMoveNow limits WarmupCore and
			// SetTarget to once per walk.
			if (this.indexA == this.NextCoverPointSystem.ActorWaypoint.Length)
			{
				this.OnAim = true;
				if (this.ActorMoveNow)
				{
					this.Actor.SendMessage("WarmupCore");
					((ShieldLaser)this.Actor.GetComponentInChildren(typeof(ShieldLaser))).SetTarget(this.NpcAiming.Target);
					this.ActorMoveNow = false;
				}
			}
		}
	}

	public virtual void MoveToNextCover()
	{
		this.ActorMoveNow = true;
	}

	/// <summary>
	/// Turns spawning off, which nothing in this class turns back on, and sends Detonate to the
	/// current NPC.
	/// </summary>
	public virtual void DestroyAllShield()
	{
		this.SpawnSetting.AllowSpawning = false;
		if (this.Actor != null)
		{
			this.Actor.SendMessage("Detonate");
		}
	}

	public virtual void Main()
	{
	}
}
