/*
 * TriggerCallOnly invokes TriggeredOnce only on the first call per instance, ahead of
 * TriggeredMultiple, which it invokes on every call.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;
using UnityEngine.Events;

[Serializable]
public class TriggerFunctionality : MonoBehaviour
{
    public UnityEvent TriggeredOnce;
    public UnityEvent TriggeredMultiple;
    private bool once;
    public TriggerFunctionality () {
        once = true;
    }

    public virtual void TriggerCallOnly ()
    {
        if (once)
        {
            TriggeredOnce.Invoke();
            once = false;
        }

        TriggeredMultiple.Invoke();
    }

    public virtual void Main ()
    {
    }
}
