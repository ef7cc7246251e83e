/*
 * Reads the unlocked-level count from PlayerPrefs, creating it as 1 on first run. Each frame it
 * locks every tile and then unlocks the first levelUnlocked of them.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelManager : MonoBehaviour
{
    public LevelController[] lvlController;

    public bool[] isLocked;

    /// <summary>
    /// This is a count, not an index: a value of 3 unlocks tiles 0, 1 and 2.
    /// </summary>
    public int levelUnlocked;

    public virtual IEnumerator Start ()
    {
        if (!PlayerPrefs.HasKey("UnlockedLevel")) {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
            PlayerPrefs.Save();
            // Until this wait ends, levelUnlocked keeps its Inspector value, which Update applies
            // meanwhile.
            yield return new WaitForSeconds(0.25f);
            levelUnlocked = PlayerPrefs.GetInt("UnlockedLevel");
        }
        else
            levelUnlocked = PlayerPrefs.GetInt("UnlockedLevel");
    }

    public virtual void Update ()
    {
        // Locking everything first keeps tiles past the count locked if the stored value drops.
        SetLock();
        SetUnLock();
    }

    public virtual void SetLock ()
    {
        // The loop length comes from isLocked but the loop indexes lvlController, so the two
        // arrays are paired by index.
        for (int index = 0; index < isLocked.Length; index++) {
            lvlController[index].SetLock(true);
        }
    }

    public virtual void SetUnLock ()
    {
        for (int index = 0; index < levelUnlocked; index++) {
            lvlController[index].SetLock(false);
        }
    }

    public virtual void Main ()
    {
    }
}
