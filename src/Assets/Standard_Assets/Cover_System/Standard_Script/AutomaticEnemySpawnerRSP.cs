using System;
using UnityEngine;


/// <summary>
/// Serializable lets Unity save these fields and show them in the inspector of whichever component
/// holds an instance; the defaults below apply to new entries.
/// </summary>
[Serializable]
public class spawner
{
	public bool Spawning = true;

	public GameObject NPC;

	public Transform SpawnPosition;

	public bool SpawnAtEarly;

	public float SpawnAtEarlyDelay;

	public float TimeToNextSpawn;

	public bool AutomaticSpawnWhenLastDestroyed;
}


/// <summary>
/// Like the other two classes here, this only holds data; AimingSpeed starts at 9 until changed in
/// the inspector.
/// </summary>
[Serializable]
public class Aimingg
{
	public Transform Target;

	public float AimingSpeed = 9f;
}


[Serializable]
public class UAVdata
{
	public bool isUAV;

	public float RandomizeInSec = 3.0f;

	public float RandomPosSize;

	public Transform AimPoint;

	public float TransitioninSpeed = 1f;

	public Transform NewPos;
}
