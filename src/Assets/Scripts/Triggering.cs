/*
 * Serializable settings, each pairing a flag, a target object and a method name, for a warmup and
 * a destroyed trigger.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

[Serializable()]
public class Triggering
{
    public bool WarmupTrigger;
    public GameObject WarmupAffectedGameObject;
    public string WarmupFunctionToCall;
    public bool DestroyedTrigger;
    public GameObject DestroyedAffectedGameObject;
    public string DestroyedFunctionToCall;
    
}
