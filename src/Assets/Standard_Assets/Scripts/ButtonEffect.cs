/*
 * Swaps a GUITexture between normal, hover and pressed textures and plays hover and press sounds
 * on the AudioSource of the same object, tracking pointer state as a counter from 0 to 2.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonEffect : MonoBehaviour
{
    public Texture normalTexture;

    public Texture hoverTexture;

    public Texture pressedTexture;

    public AudioClip HoverSFX;

    public AudioClip PressSFX;

    /// <summary>
    /// 0 means idle, 1 means hovered and 2 means pressed.
    /// </summary>
    private int state;

    public virtual void OnMouseEnter ()
    {
        // Entering while pressed (2) drops back to hover; otherwise the count goes up, so from 0
        // it becomes 1 and the hover sound and texture play.
        if (state == 2)
            state = 1;
        else
            state++;
        if (state == 1) {
            GetComponent<AudioSource>().clip = HoverSFX;
            GetComponent<AudioSource>().Play();
            ((GUITexture)gameObject.GetComponent(typeof(GUITexture))).GetComponent<GUITexture>().texture = hoverTexture;
        }
    }

    public virtual void OnMouseDown ()
    {
        // A press while hovering (1) reaches 2 and shows the pressed texture.
        state++;
        if (state == 2)
            ((GUITexture)gameObject.GetComponent(typeof(GUITexture))).GetComponent<GUITexture>().texture = pressedTexture;
    }

    public virtual void OnMouseUp ()
    {
        ((GUITexture)gameObject.GetComponent(typeof(GUITexture))).GetComponent<GUITexture>().texture = normalTexture;
        // The press sound plays only on a release at state 2, and state stays at 2; otherwise it
        // steps down, never below 0.
        if (state == 2) {
            GetComponent<AudioSource>().clip = PressSFX;
            GetComponent<AudioSource>().Play();
        }
        else {
            state--;
            if (state < 0)
                state = 0;
        }
    }

    public virtual void OnMouseExit ()
    {
        // The normal texture returns only once the count reaches 0.
        if (state > 0)
            state--;
        if (state == 0)
            ((GUITexture)gameObject.GetComponent(typeof(GUITexture))).GetComponent<GUITexture>().texture = normalTexture;
    }

    public virtual void Main ()
    {
    }
}
