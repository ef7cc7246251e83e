/*
 * Stores a score and mirrors it into scoreTxt, but only when the caller's flag converts to true.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreSystem : MonoBehaviour
{
    public GUITexture gui;

    public GUIText scoreTxt;

    private int score;

    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
    }

    public virtual void Updatescore (int sc, object isScore)
    {
        // isScore is untyped and converted with the Boo runtime's boolean rules; a false result
        // leaves score and text unchanged.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(isScore)) {
            score = sc;
            scoreTxt.text = score.ToString();
        }
    }

    public virtual int Getscore ()
    {
        return score;
    }

    public virtual void Main ()
    {
    }
}
