/*
 * Aims chosen bones at a target through three helper objects per bone, made in Start. DumB is a
 * pivot under the bone's root, DumA is a child of DumB that holds the bone's starting rotation,
 * and DumC marks the target under the root. Each LateUpdate turns DumB toward DumC and copies
 * DumA's rotation onto the bone, so the bone keeps its rest offset from the pivot.
 */
using UnityEngine;
using Boo.Lang;
using System;

[System.Serializable]
public class RatoBone{

	public string Title;
	public Transform Bone;
	public float LookSpeed;
	public float LimitAngle;	
	public bool NoLimitAngle;
	public bool LimitAxisX;
	public bool LimitAxisY;
	public bool LimitAxisZ;
	internal GameObject DumA;
	internal GameObject DumB;
	internal GameObject DumC;
	internal bool ActivateTarget;
	internal float x;
	internal float y;
	internal float z;

	public RatoBone(){
	
	LookSpeed = 2;
	LimitAngle = 15;	
	}
	
}
[System.Serializable]
public class LookFollowAdvance : MonoBehaviour {

    public Transform Target;
    public RatoBone[] RotationBone;
		
	public virtual void Start()
	{
		foreach(var bone in RotationBone)
		{
		bone.DumA = new GameObject("DummyA for" + bone.Bone.transform.name);
		bone.DumB = new GameObject("DummyB for" + bone.Bone.transform.name);
		bone.DumC = new GameObject("DummyC for" + bone.Bone.transform.name);
		bone.DumA.transform.position = bone.Bone.transform.position;
		bone.DumB.transform.position = bone.Bone.transform.position;
		// This is set before parenting, so it acts as a world rotation. After parenting, DumB has
		// identity local rotation under the root, and that is the pose the no-target branch eases
		// back to.
		bone.DumB.transform.localRotation = bone.Bone.transform.root.localRotation;
		bone.DumB.transform.parent = bone.Bone.transform.root;
		bone.DumC.transform.parent = bone.Bone.transform.root;
		bone.DumA.transform.position = bone.Bone.transform.position;
		bone.DumA.transform.parent = bone.DumB.transform;	
		bone.DumA.transform.rotation = bone.Bone.transform.rotation;			
		bone.ActivateTarget = true;
		}				
	}		

	public virtual void LateUpdate()
	{		
		foreach(var bone in RotationBone)				
		if (Target != null)  
		{			
		bone.DumB.transform.position = bone.Bone.transform.position; //all dummy located in public Bone position (Main)
		bone.DumC.transform.position = Target.position; //Dummie for Target than DumA will follow rotation
			
		if (bone.ActivateTarget == true)
		{
		// This reads DumA before DumB turns below, so the bone uses last frame's aim. LateUpdate
		// runs after animation, so this rotation overrides the animated pose.
		bone.Bone.rotation = bone.DumA.transform.rotation; //DumA as extra dummy		
        // DumB and DumC both sit under the root, so this difference is the target direction in the
        // root's local space.
        var RelativeLookPoint = bone.DumC.transform.localPosition - bone.DumB.transform.localPosition; // direction location, Dumm B for end look 	
		bone.DumB.transform.localRotation = Quaternion.Slerp(bone.DumB.transform.localRotation, Quaternion.LookRotation(RelativeLookPoint), Time.deltaTime * bone.LookSpeed);				
		
		// localEulerAngles come back in the range 0..360, which ClampAngle expects. A disabled
		// axis is forced to 0, and NoLimitAngle skips the clamp.
		if (bone.LimitAxisX == true)
		if (bone.NoLimitAngle == true)
		bone.x = bone.DumB.transform.localEulerAngles.x;		
		else bone.x = ClampAngle (bone.DumB.transform.localEulerAngles.x, -bone.LimitAngle, bone.LimitAngle);		
		else bone.x = 0;
		
		if (bone.LimitAxisY == true)		
		if (bone.NoLimitAngle == true)
		bone.y = bone.DumB.transform.localEulerAngles.y;
		else bone.y = ClampAngle (bone.DumB.transform.localEulerAngles.y, -bone.LimitAngle, bone.LimitAngle);
		else bone.y = 0;
		
		if (bone.LimitAxisZ == true)
		if (bone.NoLimitAngle == true)
		bone.z = bone.DumB.transform.localEulerAngles.z;		
		else bone.z = ClampAngle (bone.DumB.transform.localEulerAngles.z, -bone.LimitAngle, bone.LimitAngle);		
		else bone.z = 0;
		
		bone.DumB.transform.localEulerAngles = new Vector3(bone.x,bone.y,bone.z);				
		}			
		}
		else
		if (Target == null)//kalo target null
		bone.DumB.transform.localRotation = Quaternion.Slerp(bone.DumB.transform.localRotation, Quaternion.identity, Time.deltaTime);	
	}

    /// <summary>
    /// Angles below 90 or above 270 are shifted into -180..180, clamped, then wrapped back. With
    /// ±15, 350 stays 350 and 40 becomes 15. Angles from 90 to 270 are clamped unshifted, so 200
    /// becomes 15.
    /// </summary>
    public virtual float ClampAngle (float  angle ,  float  min ,  float  max ) {
		if (angle < 90 || angle > 270){       // if angle in the critic region...
			if (angle > 180) angle -= 360;  // convert all angles to -180..+180
			if (max > 180) max -= 360;
			if (min > 180) min -= 360;
		}
		angle = Mathf.Clamp(angle, min, max);
		if (angle < 0) angle += 360;  // if angle negative, convert to 0..360
		return angle;
    }

	public virtual void NewTarget (Transform target) {
	
	Target = target;
	}
	
	public virtual void CancelTarget () {
	
	Target = null;
	}

	public virtual void Main(){

	} 
 }
