/*
 * On start, writes the saved Money value from PlayerPrefs, prefixed with a dollar sign, into the
 * GUIText on the object named moneyacquireddata.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class MoneyAppear : MonoBehaviour
{
    public MoneyAppear () {
    }

    public virtual void Start ()
    {
        (UnityEngine.GameObject.Find("moneyacquireddata").GetComponent(typeof (GUIText)) as GUIText).GetComponent<GUIText>().text = "$" + PlayerPrefs.GetInt("Money");
    }

    public virtual void Main ()
    {
    }
}
