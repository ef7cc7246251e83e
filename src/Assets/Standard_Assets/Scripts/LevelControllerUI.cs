/*
 * Holds per-level data in LvlCont entries. Given an index, it fills the "desc Txt" GUIText with
 * that level's title and description, adding the saved best time for Standard and Custom levels.
 * It then shows the entry's start button and gives it the scene name to load.
 */
using System;
using UnityEngine;

[Serializable]
public class LvlCont
{
    public string LevelTitle;

    [Multiline(3)]
    public string LevelDescription;

    public string LevelNameToLoad;

    private bool LevelLocked;

    public LevelSystem startBtn;

    public int level;

    /// <summary>
    /// Selects which text layout LoadStatusLevel builds.
    /// </summary>
    public TypeLevel LevelType;
}

[Serializable]
public class LevelControllerUI : MonoBehaviour
{
    public LvlCont[] LEVELCont;

    public virtual void LoadStatusLevel (int LV)
    {
        // LV indexes LEVELCont directly, so it must be from 0 to the array length minus one.
        var cont = LEVELCont[LV];
        GUIText descText = ((GUIText)GameObject.Find("desc Txt").GetComponent(typeof(GUIText))).GetComponent<GUIText>();
        // Each branch begins by assigning rather than appending, so the text from the previous
        // selection is replaced.
        if (LEVELCont[LV].LevelType == TypeLevel.Standard) {
            descText.text = cont.LevelTitle;
            descText.text += "\n";
            descText.text += cont.LevelDescription;
            descText.text += "\n\nBEST TIME : ";
            // For level 2 this reads "BestTimeLevel_2"; if no time is saved, PlayerPrefs gives an
            // empty string and the text ends at the label.
            descText.text += PlayerPrefs.GetString("BestTimeLevel_" + cont.level);
        }
        if (LEVELCont[LV].LevelType == TypeLevel.Armory) {
            descText.text = cont.LevelTitle;
            descText.text += "\n";
            descText.text += cont.LevelDescription;
        }
        if (LEVELCont[LV].LevelType == TypeLevel.Gallery) {
            descText.text = cont.LevelTitle;
            descText.text += "\n";
            descText.text += cont.LevelDescription;
        }
        if (LEVELCont[LV].LevelType == TypeLevel.Custom) {
            descText.text = cont.LevelTitle;
            descText.text += "\n";
            descText.text += cont.LevelDescription;
            descText.text += "\n\nBEST TIME : ";
            descText.text += PlayerPrefs.GetString("BestTimeLevel_" + cont.level);
        }
        // This runs for every type, including one that matches none of the four checks, which
        // leaves the previous text in place.
        cont.startBtn.gameObject.SetActive(true);
        cont.startBtn.SetLevelName(cont.LevelNameToLoad);
    }

    public virtual void Main ()
    {
    }
}
