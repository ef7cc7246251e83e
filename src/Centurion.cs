/*
 * Turns a rotator toward Target only about its vertical axis, once Start sees OnStartPlay set or
 * CenturionStarting is called, and only while CenturionCore is assigned.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public partial class Centurion : MonoBehaviour
{
	public bool OnStartPlay;
	public GameObject CenturionCore;
	public Transform CenturionCoreRotator;
	public Transform Target;
	public float AimingSpeed;
	bool Started;
	[HideInInspector]
	public bool Aiming;
	public Centurion() {
		AimingSpeed = 1f;
	}

	public virtual  void Start()
	{
		if (OnStartPlay)
		{
			CenturionStarting();
		}
	}

	public virtual  void CenturionStarting()
	{
		Started = true;
		Aiming = true;
	}

	public virtual  void Update()
	{
		if (Started && Aiming && CenturionCore != null)
		{
			Vector3 relativePos = Target.position - CenturionCoreRotator.transform.position;
			CenturionCoreRotator.transform.rotation = Quaternion.Slerp(CenturionCoreRotator.transform.rotation, Quaternion.LookRotation(relativePos), Time.deltaTime * AimingSpeed);
			// Zeroing the local x and z angles keeps the rotator level even when Target sits above
			// or below it.
			CenturionCoreRotator.transform.localEulerAngles = new Vector3(0, CenturionCoreRotator.transform.localEulerAngles.y, 0);
		}
	}

	public virtual  void Main()
	{
	}
}
