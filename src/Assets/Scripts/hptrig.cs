/*
 * Serializable holder for two inspector-assigned UnityEvents named for health thresholds.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using Random = UnityEngine.Random;

[Serializable()]
public class hptrig
{
    public UnityEvent Health50Less;
    public UnityEvent Health25Less;

}
