/*
 * Acts as a click target that runs the GoNextScene coroutine from the ZoningFrequent component on
 * the Zone object. At Start it dims its GUITexture and ignores clicks for 0.6 seconds, then
 * brightens it and accepts them.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class swapfront : MonoBehaviour
{
    public GameObject Zone;

    public UnityEvent Triggered;

    private bool WarmUp = true;

    public virtual void Start ()
    {
        StartCoroutine(warming());
    }

    public virtual IEnumerator warming ()
    {
        WarmUp = true;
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
        // Triggered listeners run before the scene coroutine starts, and that coroutine is owned
        // by this behaviour.
        if (!WarmUp) {
            Triggered.Invoke();
            StartCoroutine(((ZoningFrequent)Zone.GetComponent(typeof(ZoningFrequent))).GoNextScene());
        }
    }

    public virtual void ChangeZone (GameObject zone)
    {
        Zone = zone;
    }

    public virtual void Main ()
    {
    }
}
