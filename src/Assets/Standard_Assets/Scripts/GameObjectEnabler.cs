/*
 * Switches two groups of scene objects on mouse click: one group is activated and the other
 * deactivated, with the isEnabled flag choosing which group is turned on.
 */
using System;
using UnityEngine;

[Serializable]
public class GameObjectEnabler : MonoBehaviour
{
    public GameObject[] enabledGameObject;

    public GameObject[] disabledGameObject;

    private bool isEnabled = true;

    public virtual void OnMouseEnter ()
    {
    }

    public virtual void OnMouseDown ()
    {
        int enabledIndex;
        int disabledIndex;
        // The enabled list is handled before the disabled list, so an object placed in both arrays
        // ends up inactive in this branch and active in the other.
        if (isEnabled) {
            enabledIndex = 0;
            for (; enabledIndex < enabledGameObject.Length; enabledIndex++)
                enabledGameObject[enabledIndex].SetActive(true);
            disabledIndex = 0;
            for (; disabledIndex < disabledGameObject.Length; disabledIndex++)
                disabledGameObject[disabledIndex].SetActive(false);
        }
        else {
            enabledIndex = 0;
            for (; enabledIndex < enabledGameObject.Length; enabledIndex++)
                enabledGameObject[enabledIndex].SetActive(false);
            disabledIndex = 0;
            for (; disabledIndex < disabledGameObject.Length; disabledIndex++)
                disabledGameObject[disabledIndex].SetActive(true);
        }
    }

    public virtual void Main ()
    {
    }
}
