/*
 * On Start, sends AddTotalKill to this GameObject and its parents; Unity logs an error if nothing
 * receives it.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class AddKillCount : MonoBehaviour
{
    public AddKillCount () {
    }

    public virtual void Start ()
    {
        SendMessageUpwards("AddTotalKill");
    }

    public virtual void Main ()
    {
    }
}
