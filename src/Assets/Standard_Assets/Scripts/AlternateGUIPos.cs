/*
 * Moves three GUI transforms to their alternate positions on the first frame that the ActionPos
 * component on the same object reports safety, then stops.
 */
using System;
using UnityEngine;

[Serializable]
public class AlternateGUIPos : MonoBehaviour
{
    public Transform GUIPositioning;

    public Transform GUIReloadText;

    public Transform GUIReloadButton;

    public Transform GUIPositioning_Alt;

    public Transform GUIReloadText_Alt;

    public Transform GUIReloadButton_Alt;

    private bool Once = true;

    public virtual void Update ()
    {
        var actionPos = (ActionPos)GetComponent(typeof(ActionPos));
        if (actionPos.safety && Once) {
            // Positions are copied in world space from the _Alt transforms, and Once is cleared so
            // later frames skip the copy even while safety stays true.
            GUIPositioning.position = GUIPositioning_Alt.position;
            GUIReloadText.position = GUIReloadText_Alt.position;
            GUIReloadButton.position = GUIReloadButton_Alt.position;
            Once = false;
        }
    }

    public virtual void Main ()
    {
    }
}
