/*
 * Acts as a trigger volume. When a collider whose GameObject name equals NameOfToucher enters, it
 * sends ScriptToTrigger to ScriptedGameObject, optionally logs, and then destroys its own
 * GameObject.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class TriggerOnce : MonoBehaviour
{
    public string NameOfToucher;
    public GameObject ScriptedGameObject;
    public string ScriptToTrigger;
    public bool PrintStatus;

    public virtual void OnTriggerEnter ( Collider other )
    {
        if (other.name == NameOfToucher)
        {
            ScriptedGameObject.SendMessage(ScriptToTrigger, SendMessageOptions.DontRequireReceiver);
            if (PrintStatus)
                print("Trigger Touched By " + NameOfToucher);

            Destroy(gameObject);
        }
    }

    public virtual void Main ()
    {
    }
}
