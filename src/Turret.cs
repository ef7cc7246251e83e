/*
 * Runs a turret that always crossfades to BeforeRetract and, when OnStartPlay is set, plays
 * Retract, sends WarmupCore, starts aiming and then loops between shooting and resting. Starting,
 * FireA, FireB and FireC chain into that cycle by setting flags. Update reads those flags each
 * frame to turn Body and Head toward Target and, while AllowShoot holds, to fire the child weapon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Turret : MonoBehaviour
{
	public bool OnStartPlay = false;
	
	public GameObject Body;
	public GameObject Head;
	public float AimingSpeed = 1.5f;
	public Transform Target;
	public float LengthShooting = 5.0f;
	public float LengthRest = 5.0f;
	
	private bool OnRotateBody = false;
	private bool OnRotateHead = false;
	
	private bool AllowShoot = false;
	
	public virtual void Start()
	{
		GetComponent<Animation>().CrossFade("BeforeRetract");
		if (OnStartPlay)
		{
			StartCoroutine(Starting());
		}
	}
	
	public virtual IEnumerator Starting()
	{
		GetComponent<Animation>().CrossFade("Retract");
		// Aiming begins only once the Retract clip has played through.
		yield return new WaitForSeconds(GetComponent<Animation>()["Retract"].length);
		SendMessage("WarmupCore", SendMessageOptions.DontRequireReceiver);
		OnRotateBody = true;
		OnRotateHead = true;
		yield return new WaitForSeconds(1);
		// Detaching Target keeps it fixed in the world instead of moving with its parent.
		Target.parent = null;
		StartCoroutine(FireA());
	}
	
	public virtual IEnumerator FireA()
	{
		yield return new WaitForSeconds(1);
		AllowShoot = true;
		yield return new WaitForSeconds(LengthShooting);
		AllowShoot = false;
		StartCoroutine(FireB());
	}
	
	public virtual IEnumerator FireB()
	{
		yield return new WaitForSeconds(LengthRest);
		FireC();
	}
	
	/// <summary>
	/// Restarting FireA closes the loop; with default lengths each cycle takes 1 + 5 + 5 = 11
	/// seconds, 5 of them shooting.
	/// </summary>
	public virtual void FireC()
	{
		StartCoroutine(FireA());
	}
	
	public virtual void Update()
	{
		Vector3 DirectionBody = default(Vector3);
		Vector3 DirectionHead = default(Vector3);
		if (OnRotateBody)
		{
			DirectionBody = Target.position - Body.transform.position;
			Body.transform.rotation = Quaternion.Slerp(Body.transform.rotation, Quaternion.LookRotation(DirectionBody), Time.deltaTime * AimingSpeed);
			// Zeroing local x and z keeps the body turning only about its vertical axis.
			Body.transform.localEulerAngles = new Vector3(0, Body.transform.localEulerAngles.y, 0);
		}
		if (OnRotateHead)
		{
			DirectionHead = Target.position - Head.transform.position;
			Head.transform.rotation = Quaternion.Slerp(Head.transform.rotation, Quaternion.LookRotation(DirectionHead), Time.deltaTime * AimingSpeed);
			// The head keeps only its local x rotation, so it only tilts up and down.
			Head.transform.localEulerAngles = new Vector3(Head.transform.localEulerAngles.x, 0, 0);
		}
		
		if (AllowShoot)
		{
			((GenericAIWeapon)transform.GetComponentInChildren(typeof(GenericAIWeapon))).FireME(Target.position);
		}
	}
	
	public virtual void OnDrawGizmos()
	{
		if (null != Target)
		{
			Gizmos.DrawIcon(Target.position, "TargetPoint.png", true);
		}
	}
	
	public virtual void Main()
	{
	}
}
