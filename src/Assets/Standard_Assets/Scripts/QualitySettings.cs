using System;
using UnityEngine;

[Serializable]
public class QualitySettings : MonoBehaviour
{
    public int QualityValue;

    public virtual void OnMouseUp ()
    {
    }

    public virtual void Main ()
    {
    }
}
