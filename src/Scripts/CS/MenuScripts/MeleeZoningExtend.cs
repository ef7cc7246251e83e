/*
 * Adds a melee AI to the ZoningFrequent on the same GameObject: it stops that AI spawning when
 * kills equal the zone's total, and starts its spawn once after the zone's Inherit flag is set.
 */
using UnityEngine;

[System.Serializable]
public class MeleeZoningExtend : MonoBehaviour
{

	public ActionMeleeAI MeleeActionScript;
	private bool SpawnOnceCall;

	private ZoningFrequent zoneparent;

	public virtual void  Start()
	{
		zoneparent = (ZoningFrequent)GetComponent(typeof(ZoningFrequent));
		return;
	}

	public virtual void  Update()
	{
		if (zoneparent.KilledEnemy == zoneparent.TotalEnemy)
		{
			MeleeActionScript.SpawnSetting.Spawning = false;
		}
		NextZoneSpawner();
		return;
	}

	public virtual void NextZoneSpawner()
	{
		if (zoneparent.Inherit && !SpawnOnceCall)
		{
			SpawnOnceCall = true;
			if (MeleeActionScript.SpawnSetting.Spawning)
			{
				StartCoroutine(MeleeActionScript.SpawnNow());
			}
		}
		return;
	}

	public virtual void  Main()
	{
		return;
	}
}
