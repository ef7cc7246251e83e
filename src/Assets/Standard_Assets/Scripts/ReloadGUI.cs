/*
 * Shows the ammo counter and reload button after a 2-second delay. It starts the weapon's Reload
 * coroutine when the left mouse button goes down over gui. The weapon is looked up each time as
 * the F2000Weapon under the scene object named "Pritetix".
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ReloadGUI : MonoBehaviour
{
    public GUITexture gui;

    public GUIText reloadTxt;

    private bool WarmUp = true;

    public virtual void Start ()
    {
        StartCoroutine(warming());
    }

    public virtual IEnumerator warming ()
    {
        // Hides the first child GUITexture and GUIText found, which need not be gui and reloadTxt.
        WarmUp = true;
        ((GUITexture)GetComponentInChildren(typeof(GUITexture))).enabled = false;
        ((GUIText)GetComponentInChildren(typeof(GUIText))).enabled = false;
        yield return new WaitForSeconds(2);
        WarmUp = false;
        ((GUITexture)GetComponentInChildren(typeof(GUITexture))).enabled = true;
        ((GUIText)GetComponentInChildren(typeof(GUIText))).enabled = true;
        // The text is written here once and changes later only when TextUpdate is called again.
        TextUpdate();
    }

    public virtual void Update ()
    {
        if (Input.GetMouseButtonDown(0)) {
            // HitTest checks the pointer position on the frame the left button goes down.
            if (gui.HitTest(Input.mousePosition)) {
                StartCoroutine(((F2000Weapon)GameObject.Find("Pritetix").GetComponentInChildren(typeof(F2000Weapon))).Reload());
            }
        }
    }

    public virtual void TextUpdate ()
    {
        // For example, 12 bullets left and a total of 30 shows "12/30".
        reloadTxt.text = (((F2000Weapon)GameObject.Find("Pritetix").GetComponentInChildren(typeof(F2000Weapon))).bulletsLeft).ToString() + "/" + (((F2000Weapon)GameObject.Find("Pritetix").GetComponentInChildren(typeof(F2000Weapon))).totalBullets).ToString();
    }

    public virtual void Main ()
    {
    }
}
