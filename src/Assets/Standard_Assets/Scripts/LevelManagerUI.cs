/*
 * Does the same startup read of "UnlockedLevel" as the tile-based manager, but for UI Buttons.
 * Each frame it makes the first levelUnlocked buttons interactable.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LevelManagerUI : MonoBehaviour
{
    public Button[] lvlController;

    public int levelUnlocked;

    public virtual IEnumerator Start ()
    {
        if (!PlayerPrefs.HasKey("UnlockedLevel")) {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
            PlayerPrefs.Save();
            yield return new WaitForSeconds(0.25f);
            levelUnlocked = PlayerPrefs.GetInt("UnlockedLevel");
        }
        else
            levelUnlocked = PlayerPrefs.GetInt("UnlockedLevel");
    }

    public virtual void Update ()
    {
        SetUnLock();
    }

    /// <summary>
    /// Only ever turns interactable on, so buttons beyond the count keep the state set in the
    /// scene.
    /// </summary>
    public virtual void SetUnLock ()
    {
        for (int index = 0; index < levelUnlocked; index++) {
            lvlController[index].interactable = true;
        }
    }

    public virtual void Main ()
    {
    }
}
