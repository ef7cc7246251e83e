/*
 * Clicking the object sets the global anti-aliasing level to antiAliasingValue, which each button
 * gets from the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class AntiAliasingSettings : MonoBehaviour
{
    public int antiAliasingValue;

    public virtual void OnMouseUp ()
    {
        UnityEngine.QualitySettings.antiAliasing = antiAliasingValue;
    }

    public virtual void Main ()
    {
    }
}
