/*
 * A level-select tile that shows either its level texture or a lock texture. When clicked, it
 * moves a highlighter onto itself and, if unlocked, writes the level description into the "desc
 * Txt" GUIText and gives the start button the scene name. Lock state comes in through SetLock, and
 * Update calls CheckLock every frame to reapply the texture.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelController : MonoBehaviour
{
    public string LevelNameToLoad;

    public Texture2D LevelTexture;

    public Texture2D LockTexture;

    public string LevelDescription;

    public GameObject HighLighter;

    public bool Armory;

    /// <summary>
    /// Set only through SetLock; it starts false, so a tile shows as unlocked until told otherwise.
    /// </summary>
    private bool LevelLocked;

    public GameObject startBtn;

    public int level;

    public virtual void Start ()
    {
        CheckLock();
    }

    public virtual void Update ()
    {
        CheckLock();
    }

    public virtual void OnMouseDown ()
    {
        // The highlighter is placed on this tile and scaled 5% larger, and its ShakeObject is
        // given the same position.
        if (HighLighter) {
            HighLighter.SetActive(true);
            ((ShakeObject)HighLighter.GetComponent(typeof(ShakeObject))).NewLocalPosition(transform.position);
            HighLighter.transform.localScale = transform.localScale * 1.05f;
            HighLighter.transform.position = transform.position;
        }
        // Locked tiles are still highlighted but leave the description and start button untouched.
        if (!LevelLocked) {
            // Non-armory tiles add the best time saved under "BestTimeLevel_" plus the level
            // number, for example "BestTimeLevel_3".
            if (!this.Armory)
                ((GUIText)GameObject.Find("desc Txt").GetComponent(typeof(GUIText))).GetComponent<GUIText>().text = LevelDescription + "\n\nBEST TIME : " + PlayerPrefs.GetString("BestTimeLevel_" + level);
            else
                ((GUIText)GameObject.Find("desc Txt").GetComponent(typeof(GUIText))).GetComponent<GUIText>().text = LevelDescription;
            startBtn.gameObject.SetActive(true);
            ((LevelSystem)startBtn.GetComponent(typeof(LevelSystem))).SetLevelName(LevelNameToLoad);
        }
    }

    public virtual void CheckLock ()
    {
        if (LevelLocked)
            SetTexture(LockTexture);
        else
            SetTexture(LevelTexture);
    }

    public virtual void SetLock (bool isLocked)
    {
        LevelLocked = isLocked;
        CheckLock();
    }

    /// <summary>
    /// The GUITexture is found by searching the scene by this object's name, so if two tiles share
    /// a name, the first one found is changed.
    /// </summary>
    public virtual void SetTexture (Texture2D lvl)
    {
        ((GUITexture)GameObject.Find(name).GetComponentInChildren(typeof(GUITexture))).GetComponent<GUITexture>().texture = lvl;
    }

    public virtual void Main ()
    {
    }
}
