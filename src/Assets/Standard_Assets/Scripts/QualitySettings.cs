/*
 * Clicking the object switches Unity's quality level to the index in QualityValue.
 */
using System;
using UnityEngine;

[Serializable]
public class QualitySettings : MonoBehaviour
{
    public int QualityValue;

    public virtual void OnMouseUp ()
    {
        // The full UnityEngine name is needed because this class is also named QualitySettings.
        UnityEngine.QualitySettings.SetQualityLevel(QualityValue);
    }

    public virtual void Main ()
    {
    }
}
