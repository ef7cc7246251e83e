/*
 * Lets a click or the space key call SwitchPosition on the assigned ActionPos. For the first 0.6
 * seconds the button is dimmed and input is ignored.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PositioningButtonScript : MonoBehaviour
{
    public ActionPos ActionScript;

    private bool WarmUp = true;

    public virtual void Start ()
    {
        StartCoroutine(warming());
    }

    public virtual IEnumerator warming ()
    {
        WarmUp = true;
        // Only the alpha of the GUITexture color changes, from a dim value to a ready value, and
        // RGB is kept.
        float dimAlpha = 0.114f;
        Color dimColor = ((GUITexture)GetComponent(typeof(GUITexture))).color;
        dimColor.a = dimAlpha;
        ((GUITexture)GetComponent(typeof(GUITexture))).color = dimColor;
        yield return new WaitForSeconds(0.6f);
        WarmUp = false;
        float readyAlpha = 0.502f;
        Color readyColor = ((GUITexture)GetComponent(typeof(GUITexture))).color;
        readyColor.a = readyAlpha;
        ((GUITexture)GetComponent(typeof(GUITexture))).color = readyColor;
    }

    public virtual void OnMouseUp ()
    {
        if (!WarmUp)
            ActionScript.SwitchPosition();
    }

    public virtual void Update ()
    {
        // Fires on key release, matching the click path, which also acts on mouse-up.
        if (Input.GetKeyUp("space") && !WarmUp)
            ActionScript.SwitchPosition();
    }

    public virtual void Main ()
    {
    }
}
