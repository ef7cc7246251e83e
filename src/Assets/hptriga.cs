/*
 * Holds two serializable UnityEvents that the owning code can invoke.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class hptriga {
public UnityEvent Health50Less;
public UnityEvent Health25Less;
}
