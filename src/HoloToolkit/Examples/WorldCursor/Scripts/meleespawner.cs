/*
 * Serializable container of public fields with no methods; only Spawning has an initial value,
 * true.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class meleespawner
{
	public bool Spawning = true;
	public GameObject NPC;
	public Transform SpawnPosition;
	public bool SpawnAtEarly;
	public float SpawnAtEarlyDelay;
	public float TimeToNextSpawn;
	public bool AutomaticSpawnWhenLastDestroyed;
}
