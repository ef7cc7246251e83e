/*
 * Fires a list of configured outputs, each after its own delay, by sending a named message to a
 * target GameObject and then optionally destroying, enabling or disabling it. When OnStartTrigger
 * is set, Start launches one coroutine: TriggerRandom handles a single randomly chosen entry, and
 * Trigger walks every entry in order. Both coroutines apply the same per-entry steps, and other
 * code can also start them directly.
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

[Serializable]
public class Logic_Relay : MonoBehaviour
{
    public bool OnStartTrigger;
    public bool RandomPick;
    public OutputData[] Output;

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
        OutputData OutputToTrigger;
        // Integer Random.Range excludes its upper bound, so with three outputs the index is 0, 1
        // or 2.
        OutputToTrigger = Output[UnityEngine.Random.Range(0, Extensions.get_length(Output))];
        yield return new WaitForSeconds(OutputToTrigger.StartDelay);
        if (OutputToTrigger.isGotValue)
            OutputToTrigger.AffectedGameObject.SendMessage(OutputToTrigger.ScriptToTrigger, OutputToTrigger.scriptValue, SendMessageOptions.DontRequireReceiver);
        else
            OutputToTrigger.AffectedGameObject.SendMessage(OutputToTrigger.ScriptToTrigger, SendMessageOptions.DontRequireReceiver);

        // Destroy takes effect at the end of the frame, so the SetActive calls below still reach
        // the object if their flags are also set.
        if (OutputToTrigger.DestroyAffectedObject)
            Destroy(OutputToTrigger.AffectedGameObject);

        if (OutputToTrigger.EnableAffectedObject)
            OutputToTrigger.AffectedGameObject.SetActive(true);

        if (OutputToTrigger.DisableAffectedObject)
            OutputToTrigger.AffectedGameObject.SetActive(false);
    }

    public virtual IEnumerator Trigger ()
    {
        int i;
        OutputData[] OutputToTrigger;
        i = 0;
        OutputToTrigger = Output;
        while (i < Extensions.get_length(OutputToTrigger))
        {
            OutputData item = OutputToTrigger[i];
            // Delays accumulate because each wait starts after the previous entry fired: entries
            // with delays 1 and 2 fire about 1 and 3 seconds after the coroutine starts.
            yield return new WaitForSeconds(item.StartDelay);
            if (item.isGotValue)
                item.AffectedGameObject.SendMessage(item.ScriptToTrigger, item.scriptValue, SendMessageOptions.DontRequireReceiver);
            else
                item.AffectedGameObject.SendMessage(item.ScriptToTrigger, SendMessageOptions.DontRequireReceiver);

            if (item.DestroyAffectedObject)
                Destroy(item.AffectedGameObject);

            if (item.EnableAffectedObject)
                item.AffectedGameObject.SetActive(true);

            if (item.DisableAffectedObject)
                item.AffectedGameObject.SetActive(false);

            i += 1;
        }
    }

    public virtual void Main ()
    {
    }
}
