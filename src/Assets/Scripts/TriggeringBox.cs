/*
 * When DestroyedTrigger is set, a detonating crate messages DestroyedAffectedGameObject by that
 * method name.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

[Serializable()]
public class TriggeringBox
{
    public bool DestroyedTrigger;
    public GameObject DestroyedAffectedGameObject;
    public string DestroyedFunctionToCall;

}
