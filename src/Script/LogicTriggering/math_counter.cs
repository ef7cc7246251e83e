/*
 * Counts toward a threshold and sends a message when the threshold is reached. Start adds
 * InitialValue to InternalValue. Add, Divide and Multiply each apply Amount and then start
 * Triggered, which compares the value with MaxValue before waiting StartDelay and sending
 * FunctionToCall.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class TriggerMath
{
    public bool TriggerIfMax;
    public GameObject AffectedGameObject;
    public string FunctionToCall;
}

[Serializable]
public class math_counter : MonoBehaviour
{
    public float InitialValue;
    public float Amount;
    public float MaxValue;
    public float StartDelay;
    public TriggerMath Trigger;
    public float InternalValue;

    public math_counter ()
    {
        InitialValue = 1f;
        Amount = 1f;
        MaxValue = 2f;
    }

    public virtual void Start ()
    {
        InternalValue += InitialValue;
    }

    public virtual void Add ()
    {
        InternalValue += Amount;
        StartCoroutine(Triggered());
    }

    public virtual void Divide ()
    {
        InternalValue /= Amount;
        StartCoroutine(Triggered());
    }

    public virtual void Multiply ()
    {
        InternalValue *= Amount;
        StartCoroutine(Triggered());
    }

    public virtual IEnumerator Triggered ()
    {
        // With the defaults, Start gives 1 and one Add gives 2, which meets MaxValue 2. Every
        // later operation that leaves the value at or above the maximum fires again.
        if (Trigger.TriggerIfMax && InternalValue >= MaxValue)
        {
            yield return new WaitForSeconds(StartDelay);
            Trigger.AffectedGameObject.SendMessage(Trigger.FunctionToCall, SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void Main ()
    {
    }
}
