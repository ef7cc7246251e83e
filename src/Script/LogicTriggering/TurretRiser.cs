/*
 * Raises a platform carrying a turret toward NextPos. Raise parents the turret to this transform
 * so the two move together, then sets RaiseNow. Update moves the platform each frame. On arrival
 * it can send ScriptToTrigger once and then disable itself.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class TurretRiser : MonoBehaviour
{
    public bool OnStartActivate;
    public GameObject TurretToAttach;
    public Transform OriginalPos;
    public Transform NextPos;
    public float RaiseSpeed;
    [HideInInspector]
    public bool RaiseNow;
    public bool TriggerSomethingAtLast;
    public GameObject AffectedGameObject;
    public string ScriptToTrigger;

    public TurretRiser ()
    {
        RaiseSpeed = 2f;
    }

    public virtual void Start ()
    {
        if (OnStartActivate)
            Raise();
    }

    public virtual void Raise ()
    {
        TurretToAttach.transform.parent = transform;
        RaiseNow = true;
    }

    public virtual void Update ()
    {
        if (RaiseNow)
            transform.position = Vector3.MoveTowards(transform.position, NextPos.position, Time.deltaTime * RaiseSpeed);

        if (TriggerSomethingAtLast && AffectedGameObject != null)
            if (transform.position == NextPos.position)
            {
                AffectedGameObject.SendMessage(ScriptToTrigger, SendMessageOptions.DontRequireReceiver);
                TriggerSomethingAtLast = false;
                enabled = false;
            }
    }

    public virtual void Main ()
    {
    }
}
