/*
 * Smoothly turns this object, without moving it, toward the midpoint between ObjectA and ObjectB
 * while Activate has switched it on.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public partial class CameraCubeFixedPlane : MonoBehaviour
{
	public GameObject ObjectA;
	public GameObject ObjectB;
	Vector3 center;
	bool Active;
	public CameraCubeFixedPlane() {
	}

	public virtual  void Start()
	{
	}

	public virtual  void LateUpdate()
	{
		if (ObjectA && ObjectB && Active)
		{
			// For example, A at (0,0,0) and B at (4,0,2) gives a center of (2,0,1).
			center = (ObjectB.transform.position - ObjectA.transform.position) / 2f + ObjectA.transform.position;
			Vector3 relativePos = center - transform.position;
			// Each frame covers a fraction of the remaining angle, so the turn slows as it nears
			// the target.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relativePos), Time.deltaTime * 5);
		}
	}

	public virtual  void Activate(bool active)
	{
		Active = active;
	}

	public virtual  void Main()
	{
	}
}
