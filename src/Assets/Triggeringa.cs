/*
 * Serializable data pairing warmup and destroyed flags with a target object and function name.
 */
using UnityEngine;

[System.Serializable]
public class Triggeringa  {

public bool WarmupTrigger;
public GameObject WarmupAffectedGameObject;
public string WarmupFunctionToCall;

public bool DestroyedTrigger;
public GameObject DestroyedAffectedGameObject;
public string DestroyedFunctionToCall;
}
