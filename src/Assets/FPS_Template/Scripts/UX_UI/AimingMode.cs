/*
 * Runs a toggle button for aim mode. A click on AimGUI flips swi, which shows or hides FireGUI and
 * CursorGUI and swaps the button's texture; AimStatus mirrors swi. The fire button and cursor
 * start hidden. With OnStartPlay set, the button appears only after one second, and the other two
 * then follow swi.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AimingMode : MonoBehaviour
{
	public bool OnStartPlay;
	public GUITexture FireGUI;
	public GUITexture AimGUI;
	public GUITexture CursorGUI;
	public Texture[] AimGUITexture;	
	[HideInInspector]
	public bool AimStatus = false;
	[HideInInspector]
	public bool swi = false;

	public AimingMode()
	{
		OnStartPlay = true;
	}
 
 	public virtual void Start()
	{
	FireGUI.enabled = false;
	CursorGUI.enabled = false;
	     	
	if (OnStartPlay == true)
	StartCoroutine (warming());

	}
	
	public virtual IEnumerator warming()
	{
	AimGUI.enabled = false;
	FireGUI.enabled = false;
	CursorGUI.enabled = false;
	yield return new WaitForSeconds(1.0f);
	AimGUI.enabled = true;
	
	if (swi == false)
	{
		FireGUI.enabled = false;
		CursorGUI.enabled = false;
	}
	else
	{
		FireGUI.enabled = true;
		CursorGUI.enabled = true;
	}
	}	

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))  // Left mouse button pressed
        if (AimGUI.HitTest(Input.mousePosition))
        if (AimGUI.enabled)	
        if (gameObject.activeSelf)
        {
        SwitchAiming();          				
        }
    }

	/// <summary>
	/// AimGUITexture needs at least two entries: slot 1 is shown while aiming and slot 0 otherwise.
	/// </summary>
	public virtual void SwitchAiming()
	{
	swi = !swi;
	if (swi)
	{
	FireGUI.enabled = true;
	AimGUI.texture = AimGUITexture[1];
	AimStatus = true;
	CursorGUI.enabled = true;
	}
	else
	{
	FireGUI.enabled = false;
	AimGUI.texture = AimGUITexture[0];
	AimStatus = false;
	CursorGUI.enabled = false;	
	}
	}

	public virtual void Main(){}
}
