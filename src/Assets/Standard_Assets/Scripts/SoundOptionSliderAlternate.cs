/*
 * A drag slider for master volume. While it is held, mouse movement shifts the internal position
 * lebihSkit, which is clamped to the slider's screen range and turned back into a value written to
 * AudioListener.volume. Every frame the widget is also placed from currentValue.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SoundOptionSliderAlternate : MonoBehaviour
{
    public GameObject Pritetix;

    public GUITexture sliderBar;

    public GUITexture sliderWidget;

    public float minValue;

    public float maxValue = 1f;

    public float currentValue = 1f;

    public float guiMinVal = 0.55f;

    /// <summary>
    /// With the defaults this equals guiMaxVal minus guiMinVal: 0.94 - 0.55 = 0.39, so values 0 to
    /// 1 map onto that range.
    /// </summary>
    public float valdiff = 0.39f;

    public float guiMaxVal = 0.94f;

    private float lebihSkit;

    private int status;

    public virtual IEnumerator Start ()
    {
        yield return new WaitForSeconds(1);
        // After one second the drag position starts at the current value's spot; with currentValue
        // 1 that is 1 * 0.39 + 0.55 = 0.94.
        lebihSkit = currentValue * valdiff + guiMinVal;
    }

    public virtual void OnMouseDown ()
    {
        status = 1;
    }

    public virtual void OnMouseUp ()
    {
        status = 0;
    }

    public virtual void Update ()
    {
        // Placing the widget from currentValue every frame makes changes made elsewhere show up.
        float newX = currentValue * valdiff + guiMinVal;
        Vector3 vec = sliderWidget.transform.position;
        vec.x = newX;
        sliderWidget.transform.position = vec;
        if (Input.GetMouseButton(0) && status == 1) {
            // Moving right or down raises the value, and each axis unit shifts the position by
            // 0.02.
            lebihSkit += Input.GetAxis("Mouse X") * 0.02f;
            lebihSkit -= Input.GetAxis("Mouse Y") * 0.02f;
            lebihSkit = Mathf.Clamp(lebihSkit, guiMinVal, guiMaxVal);
            // For example, a lebihSkit of 0.745 gives (0.745 - 0.55) / 0.39 = 0.5.
            currentValue = (lebihSkit - guiMinVal) / valdiff;
            currentValue = Mathf.Clamp(currentValue, minValue, maxValue);
            float guiX = currentValue * valdiff + guiMinVal;
            Vector3 vector1 = sliderWidget.transform.position;
            vector1.x = guiX;
            sliderWidget.transform.position = vector1;
            // A second clamp keeps the widget x inside the screen range.
            float x = Mathf.Clamp(sliderWidget.transform.position.x, guiMinVal, guiMaxVal);
            Vector3 vector2 = sliderWidget.transform.position;
            vector2.x = x;
            sliderWidget.transform.position = vector2;
            AudioListener.volume = currentValue;
        }
    }

    public virtual void Main ()
    {
    }
}
