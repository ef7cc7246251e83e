/*
 * Runs a list of delayed UnityEvents wired in the Inspector, instead of sending named messages.
 * When OnStartTrigger is set, Start runs either one randomly picked entry or all entries in
 * sequence.
 */
using UnityEngine;
using System;
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;
using UnityEngine.Events;

[Serializable]
public class OutputDatas
{
    public float StartDelay;
    public UnityEvent Triggered;
}

[Serializable]
public class Logic_RelayEvent : MonoBehaviour
{
    public bool OnStartTrigger;
    public bool RandomPick;
    public OutputDatas[] Output;

    public virtual void Start ()
    {
        if (OnStartTrigger)
            if (RandomPick)
                StartCoroutine(TriggerRandom());
            else
                StartCoroutine(Trigger());
    }

    public virtual IEnumerator TriggerRandom ()
    {
        OutputDatas OutputToTrigger;
        OutputToTrigger = Output[UnityEngine.Random.Range(0, Extensions.get_length(Output))];
        yield return new WaitForSeconds(OutputToTrigger.StartDelay);
        OutputToTrigger.Triggered.Invoke();
    }

    public virtual IEnumerator Trigger ()
    {
        int i;
        OutputDatas[] OutputToTrigger;
        i = 0;
        OutputToTrigger = Output;
        while (i < Extensions.get_length(OutputToTrigger))
        {
            OutputDatas item = OutputToTrigger[i];
            // Each wait begins only after the previous entry fired, so an entry fires at the sum
            // of its own delay and every earlier one.
            yield return new WaitForSeconds(item.StartDelay);
            item.Triggered.Invoke();
            i += 1;
        }
    }

    public virtual void Main ()
    {
    }
}
