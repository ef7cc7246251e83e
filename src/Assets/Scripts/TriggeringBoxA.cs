/*
 * Serializable settings holding a destroyed-trigger flag and an inspector-assigned UnityEvent.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using Random = UnityEngine.Random;

[Serializable()]
public class TriggeringBoxA
{
    public bool DestroyedTrigger;
    public UnityEvent OnGlassBreaked;


}
