/*
 * A click deletes every PlayerPrefs key, including unlock progress and best times, then shows the
 * status text for two seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ResetButtonScript : MonoBehaviour
{
    public GameObject StatusText;

    private bool isEnabled = true;

    /// <summary>
    /// Unity runs an IEnumerator OnMouseDown as a coroutine, which is what lets it wait.
    /// </summary>
    public virtual IEnumerator OnMouseDown ()
    {
        PlayerPrefs.DeleteAll();
        StatusText.SetActive(true);
        yield return new WaitForSeconds(2f);
        StatusText.SetActive(false);
    }

    public virtual void Main ()
    {
    }
}
