/*
 * Serializable settings: a flag, a count, two GameObjects and an internal counter, num.
 */
using UnityEngine;

[System.Serializable]
public class trans  {
public bool AllowTrans = true;
public int HowManyMoveBeforeTrans = 5;
public GameObject TransitionAB;
public GameObject TransitionBA;

internal int num = 0;
}
