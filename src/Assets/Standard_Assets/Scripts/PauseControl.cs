/*
 * Toggles a pause overlay by setting Time.timeScale to 0 or 1 and showing or hiding the backdrop
 * and three menu objects. A click on this object or the Escape key triggers it.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseControl : MonoBehaviour
{
    /// <summary>
    /// When false, PauseNow does nothing, so neither a click nor Escape can pause or resume.
    /// </summary>
    public bool isEnabled = true;

    public bool isPause;

    public GameObject homeMenu;

    public GameObject levelSelect;

    public GameObject retry;

    public GameObject backdrop;

    [HideInInspector]
    public bool escapepushed;

    public virtual void Start ()
    {
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming.
        Screen.sleepTimeout = -1;
        // Resetting the time scale on load lets a scene entered from a paused state run normally.
        Time.timeScale = 1;
    }

    public virtual void Update ()
    {
        // escapepushed is true while paused, so Escape only pauses; resuming goes through a click
        // or another PauseNow call.
        if (!escapepushed)
            if (Input.GetKeyDown(KeyCode.Escape))
                PauseNow();
    }

    public virtual void OnMouseDown ()
    {
        PauseNow();
    }

    public virtual void PauseNow ()
    {
        if (isEnabled)
            if (!isPause) {
                Time.timeScale = 0;
                isPause = true;
                backdrop.SetActive(true);
                homeMenu.SetActive(true);
                levelSelect.SetActive(true);
                retry.SetActive(true);
                escapepushed = true;
            }
            else {
                Time.timeScale = 1;
                isPause = false;
                backdrop.SetActive(false);
                homeMenu.SetActive(false);
                levelSelect.SetActive(false);
                retry.SetActive(false);
                escapepushed = false;
            }
    }

    /// <summary>
    /// Restores time only; isPause, escapepushed and the menu objects stay as they were.
    /// </summary>
    public virtual void UnPause ()
    {
        Time.timeScale = 1;
    }

    public virtual void Main ()
    {
    }
}
