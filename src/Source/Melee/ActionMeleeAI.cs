/*
 * Spawns a melee NPC from a prefab at a spawn point, walks it along a chain of waypoints, then
 * plays a strike that damages the CharacterDamagePlayer on the object named "Pritetix". An actor
 * can spawn early in Start after a delay, again through SpawnNow once the last actor is destroyed,
 * or at once through SpawnBackup. Each spawn resets indexA and calls MoveToNextCover, which raises
 * the flag Update reads to move the actor. Update advances indexA one waypoint at a time and,
 * after the last one, starts LastAttack once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ActionMeleeAI : MonoBehaviour
{
	/// <summary>
	/// The live spawned NPC; null before the first spawn and after it is destroyed, which Update
	/// takes as the cue to respawn.
	/// </summary>
	private GameObject Actor;
	public string ChargingAnimation;
	public string StrikeAnimation;
	public string IdleAnimation;
	public AudioClip[] Voice;
	public AttackWaypoints AttackWaypoint;
	public meleespawner SpawnSetting;
	/// <summary>
	/// Set by MoveToNextCover; Update moves Actor only while this is true.
	/// </summary>
	private bool ActorMoveNow;
	/// <summary>
	/// Index of the next ActorWaypoint to walk to; equals the waypoint count once the path is done.
	/// </summary>
	private int indexA;
	/// <summary>
	/// Lets Update start LastAttack once per spawn; SpawnNow and SpawnBackup set it back to true.
	/// </summary>
	private bool CanAttack;
	/// <summary>
	/// Update clears this before starting SpawnNow, so one destroyed actor triggers one respawn and
	/// not one per frame.
	/// </summary>
	private bool AlreadySpawn;
	/// <summary>
	/// Captured once in Start; the actor faces this point during the final charge, not the current
	/// Pritetix position.
	/// </summary>
	private Vector3 PritetixLastPos;
	private CharacterDamagePlayer Pritetix;

	public ActionMeleeAI()
	{
		ChargingAnimation = "ChargeForward";
		StrikeAnimation = "InstantKill";
		IdleAnimation = "IdleMad";
		CanAttack = true;
	}

	public virtual IEnumerator Start()
	{
		if (SpawnSetting.Spawning && SpawnSetting.SpawnAtEarly)
		{
			// Pritetix is looked up only after this wait, so it stays null during the delay.
			yield return new WaitForSeconds(SpawnSetting.SpawnAtEarlyDelay);
			Actor = (GameObject)Instantiate(SpawnSetting.NPC, SpawnSetting.SpawnPosition.position, SpawnSetting.SpawnPosition.rotation);
			Actor.transform.parent = SpawnSetting.SpawnPosition;
			AlreadySpawn = true;
			SendMessageUpwards("AddChildren");
			indexA = 0;
			MoveToNextCover();
		}
		PritetixLastPos = GameObject.Find("Pritetix").transform.position;
		Pritetix = (CharacterDamagePlayer)GameObject.Find("Pritetix").GetComponent(typeof(CharacterDamagePlayer));
	}

	/// <summary>
	/// Started by Update after the actor is destroyed; spawns after TimeToNextSpawn seconds, and
	/// does nothing if Spawning was turned off meanwhile.
	/// </summary>
	public virtual IEnumerator SpawnNow()
	{
		yield return new WaitForSeconds(SpawnSetting.TimeToNextSpawn);
		if (SpawnSetting.Spawning)
		{
			Actor = (GameObject)Instantiate(SpawnSetting.NPC, SpawnSetting.SpawnPosition.position, SpawnSetting.SpawnPosition.rotation);
			Actor.transform.parent = SpawnSetting.SpawnPosition;
			AlreadySpawn = true;
			MoveToNextCover();
			SendMessageUpwards("AddChildren");
			indexA = 0;
			CanAttack = true;
		}
	}

	/// <summary>
	/// Spawns immediately with no delay and no Spawning check, using the same steps as SpawnNow.
	/// </summary>
	public virtual void SpawnBackup()
	{
		Actor = (GameObject)Instantiate(SpawnSetting.NPC, SpawnSetting.SpawnPosition.position, SpawnSetting.SpawnPosition.rotation);
		Actor.transform.parent = SpawnSetting.SpawnPosition;
		AlreadySpawn = true;
		MoveToNextCover();
		SendMessageUpwards("AddChildren");
		indexA = 0;
		CanAttack = true;
	}

	public virtual void Update()
	{
		if (SpawnSetting.Spawning && SpawnSetting.AutomaticSpawnWhenLastDestroyed && Actor == null)
		{
			ActorMoveNow = false;
			if (AlreadySpawn)
			{
				AlreadySpawn = false;
				indexA = 0;
				StartCoroutine(SpawnNow());
			}
		}
		if (Actor != null && ActorMoveNow)
		{
			Vector3 vector;
			if (indexA < Extensions.get_length(AttackWaypoint.ActorWaypoint))
			{
				Actor.transform.position = Vector3.MoveTowards(Actor.transform.position, AttackWaypoint.ActorWaypoint[indexA].position, Time.deltaTime * AttackWaypoint.ActorMoveTransitionSpeed);
				vector = AttackWaypoint.ActorWaypoint[indexA].position - Actor.transform.position;
				Actor.transform.rotation = Quaternion.Slerp(Actor.transform.rotation, Quaternion.LookRotation(vector), Time.deltaTime * AttackWaypoint.ActorRotateTransitionSpeed);
				Actor.GetComponent<Animation>()[ChargingAnimation].wrapMode = WrapMode.Loop;
				Actor.GetComponent<Animation>().CrossFade(ChargingAnimation);
				// Exact equality works because MoveTowards returns the target itself once it is
				// within one step, so indexA advances on the arriving frame.
				if (Actor.transform.position == AttackWaypoint.ActorWaypoint[indexA].position)
				{
					indexA++;
				}
			}
			else if (indexA == Extensions.get_length(AttackWaypoint.ActorWaypoint))
			{
				// With every waypoint reached, the strike starts a single time while the actor
				// keeps closing on FinalTarget.
				if (CanAttack)
				{
					StartCoroutine(LastAttack());
					CanAttack = false;
				}
				Actor.transform.position = Vector3.MoveTowards(Actor.transform.position, AttackWaypoint.FinalTarget.position, Time.deltaTime * AttackWaypoint.ActorMoveTransitionSpeed);
				vector = PritetixLastPos - Actor.transform.position;
				Actor.transform.rotation = Quaternion.Slerp(Actor.transform.rotation, Quaternion.LookRotation(vector), Time.deltaTime * AttackWaypoint.ActorRotateTransitionSpeed);
			}
		}
	}

	public virtual void Merepek()
	{
		if (Actor != null)
		{
			AudioSource audioSource = (AudioSource)Actor.GetComponents(typeof(AudioSource))[0];
			// Integer Random.Range excludes the upper bound, so this picks Voice[1] or Voice[2].
			audioSource.clip = Voice[UnityEngine.Random.Range(1, 3)];
			audioSource.Play();
		}
	}

	/// <summary>
	/// Splits the strike animation 20/80: for a 1.5 s strike, 200 damage lands at 0.3 s and the
	/// idle loop starts 1.2 s later. Actor is checked before each step because it may be destroyed
	/// during a wait.
	/// </summary>
	public virtual IEnumerator LastAttack()
	{
		AudioSource audioSource2 = default(AudioSource);
		if (Actor != null)
		{
			Component[] components = Actor.GetComponents(typeof(AudioSource));
			AudioSource audioSource = (AudioSource)components[0];
			// The actor prefab needs at least two AudioSources: the first plays the shout, the
			// second the hit sound.
			audioSource2 = (AudioSource)components[1];
			audioSource.clip = Voice[0];
			audioSource.Play();
			Actor.GetComponent<Animation>()[StrikeAnimation].wrapMode = WrapMode.Once;
			Actor.GetComponent<Animation>().Play(StrikeAnimation);
		}
		if (Actor != null)
		{
			yield return new WaitForSeconds(Actor.GetComponent<Animation>()[StrikeAnimation].length * 0.2f);
		}
		if (Actor != null)
		{
			// Together with Merepek, this needs Voice to hold at least four clips.
			audioSource2.clip = Voice[3];
			audioSource2.Play();
			if (Pritetix != null)
			{
				Pritetix.HealthGUIUpdate();
				Pritetix.FriendApplyDamage(200f);
			}
		}
		if (Actor != null)
		{
			yield return new WaitForSeconds(Actor.GetComponent<Animation>()[StrikeAnimation].length * 0.8f);
		}
		if (Actor != null)
		{
			Actor.GetComponent<Animation>()[IdleAnimation].wrapMode = WrapMode.Loop;
			Actor.GetComponent<Animation>().CrossFade(IdleAnimation);
		}
	}

	/// <summary>
	/// Every spawn path calls this; it starts the waypoint walk in Update and plays a random voice
	/// line.
	/// </summary>
	public virtual void MoveToNextCover()
	{
		ActorMoveNow = true;
		Merepek();
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "CoverAISystem.png", true);
		Gizmos.DrawIcon(AttackWaypoint.FinalTarget.position, "TargetPoint.png", true);
		Gizmos.DrawIcon(SpawnSetting.SpawnPosition.position, "SpawnPoint.png", true);
		Gizmos.color = Color.green;
		Gizmos.DrawLine(AttackWaypoint.FinalTarget.position, transform.position);
		// Draws each consecutive waypoint pair as icons joined by a green line; for n waypoints
		// the loop runs n−1 times.
		if (AttackWaypoint.ActorWaypoint[0] != null)
		{
			for (int i = 0; i < Extensions.get_length(AttackWaypoint.ActorWaypoint) - 1; i++)
			{
				Gizmos.DrawIcon(AttackWaypoint.ActorWaypoint[i + 1].position, "Waypoint.png", true);
				Gizmos.DrawIcon(AttackWaypoint.ActorWaypoint[i].position, "Waypoint.png", true);
				Gizmos.DrawLine(AttackWaypoint.ActorWaypoint[i + 1].position, AttackWaypoint.ActorWaypoint[i].position);
			}
		}
	}

	public virtual void Main()
	{
	}
}
