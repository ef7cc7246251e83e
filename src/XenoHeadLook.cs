/*
 * Turns each listed bone toward its target within a per-axis angle limit, using three helper
 * objects per RotBone built in Start. DumB pivots at the bone under the root, DumA sits under DumB
 * and holds the bone's starting rotation, and DumC stands at the target. LateUpdate, running after
 * animation, copies DumA's rotation onto the bone and eases DumB toward DumC. With no target, DumB
 * eases back to identity and the bone is not overwritten.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class XenoHeadLook : MonoBehaviour
{
	public RotBone[] RotationBone;
	
	public virtual void Start()
	{
		int index = 0;
		RotBone[] items = RotationBone;
		int length = items.Length;
		for (; index < length; index++)
		{
			RotBone item = items[index];
			item.DumA = new GameObject(RuntimeServices.op_Addition("DummyA for", item.Bone.transform.name));
			item.DumB = new GameObject(RuntimeServices.op_Addition("DummyB for", item.Bone.transform.name));
			item.DumC = new GameObject(RuntimeServices.op_Addition("DummyC for", item.Bone.transform.name));
			item.DumA.transform.position = item.Bone.transform.position;
			item.DumB.transform.position = item.Bone.transform.position;
			item.DumB.transform.localRotation = item.Bone.transform.root.localRotation;
			item.DumB.transform.parent = item.Bone.transform.root;
			item.DumC.transform.parent = item.Bone.transform.root;
			// Parenting DumA under DumB and then giving it the bone's rotation stores the bone's
			// rest pose relative to DumB, so turning DumB turns that pose.
			item.DumA.transform.position = item.Bone.transform.position;
			item.DumA.transform.parent = item.DumB.transform;
			item.DumA.transform.rotation = item.Bone.transform.rotation;
			item.ActivateTarget = true;
		}
	}
	
	public virtual void LateUpdate()
	{
		Vector3 Direction = default(Vector3);
		int index = 0;
		RotBone[] items = RotationBone;
		int length = items.Length;
		for (; index < length; index++)
		{
			RotBone item = items[index];
			if (item.Target != null)
			{
				item.DumB.transform.position = item.Bone.transform.position;
				item.DumC.transform.position = item.Target.position;
				if (item.ActivateTarget)
				{
					// The bone takes DumA's rotation before DumB turns, so it shows the previous
					// frame's aim.
					item.Bone.rotation = item.DumA.transform.rotation;
					// Both helpers sit under the root, so this direction is in root-local space.
					Direction = item.DumC.transform.localPosition - item.DumB.transform.localPosition;
					item.DumB.transform.localRotation = Quaternion.Slerp(item.DumB.transform.localRotation, Quaternion.LookRotation(Direction), Time.deltaTime * item.LookSpeed);
					item.DumB.transform.localEulerAngles = new Vector3(ClampAngle(item.DumB.transform.localEulerAngles.x, -item.LimitAngle, item.LimitAngle), ClampAngle(item.DumB.transform.localEulerAngles.y, -item.LimitAngle, item.LimitAngle), ClampAngle(item.DumB.transform.localEulerAngles.z, -item.LimitAngle, item.LimitAngle));
				}
			}
			else if (item.Target == null)
			{
				item.DumB.transform.localRotation = Quaternion.Slerp(item.DumB.transform.localRotation, Quaternion.identity, Time.deltaTime);
			}
		}
	}
	
	/// <summary>
	/// Clamps Euler angles stored as 0–360. With limits of ±15, angle 350 becomes -10, stays in
	/// range and returns as 350, while angle 30 returns 15.
	/// </summary>
	public virtual float ClampAngle(float angle, float min, float max)
	{
		if (angle < 90 || angle > 270)
		{
			if (angle > 180) angle -= 360;
			if (max > 180) max -= 360;
			if (min > 180) min -= 360;
		}
		angle = Mathf.Clamp(angle, min, max);
		if (angle < 0) angle += 360;
		return angle;
	}
	
	public virtual void TargetTo(Transform target)
	{
		int index = 0;
		RotBone[] items = RotationBone;
		int length = items.Length;
		for (; index < length; index++)
		{
			RotBone item = items[index];
			item.Target = target;
		}
	}
	
	public virtual void TargetToCancell()
	{
		int index = 0;
		RotBone[] items = RotationBone;
		int length = items.Length;
		for (; index < length; index++)
		{
			RotBone item = items[index];
			item.Target = null;
		}
	}
	
	public virtual void Main()
	{
	}
}

[Serializable]
public class RotBone
{
	public string Title;
	public Transform Bone;
	public Transform Target;
	public float LookSpeed = 1.0f;
	public float LimitAngle = 15.0f;
	internal GameObject DumA;
	internal GameObject DumB;
	internal GameObject DumC;
	internal bool ActivateTarget;
}
