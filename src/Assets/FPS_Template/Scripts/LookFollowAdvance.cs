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
		foreach(var ua in RotationBone)
		{
		ua.DumA = new GameObject("DummyA for" + ua.Bone.transform.name);
		ua.DumB = new GameObject("DummyB for" + ua.Bone.transform.name);
		ua.DumC = new GameObject("DummyC for" + ua.Bone.transform.name);
		ua.DumA.transform.position = ua.Bone.transform.position;
		ua.DumB.transform.position = ua.Bone.transform.position;
		ua.DumB.transform.localRotation = ua.Bone.transform.root.localRotation;
		ua.DumB.transform.parent = ua.Bone.transform.root;
		ua.DumC.transform.parent = ua.Bone.transform.root;
		ua.DumA.transform.position = ua.Bone.transform.position;
		ua.DumA.transform.parent = ua.DumB.transform;	
		ua.DumA.transform.rotation = ua.Bone.transform.rotation;			
		ua.ActivateTarget = true;
		}				
	}		

	public virtual void LateUpdate()
	{		
		foreach(var ua in RotationBone)				
		if (Target != null)  
		{			
		ua.DumB.transform.position = ua.Bone.transform.position; //all dummy located in public Bone position (Main)
		ua.DumC.transform.position = Target.position; //Dummie for Target than DumA will follow rotation
			
		if (ua.ActivateTarget == true)
		{
		ua.Bone.rotation = ua.DumA.transform.rotation; //DumA as extra dummy		
        var RelativeLookPoint = ua.DumC.transform.localPosition - ua.DumB.transform.localPosition; // direction location, Dumm B for end look 	
		ua.DumB.transform.localRotation = Quaternion.Slerp(ua.DumB.transform.localRotation, Quaternion.LookRotation(RelativeLookPoint), Time.deltaTime * ua.LookSpeed);				
		
		if (ua.LimitAxisX == true)
		if (ua.NoLimitAngle == true)
		ua.x = ua.DumB.transform.localEulerAngles.x;		
		else ua.x = ClampAngle (ua.DumB.transform.localEulerAngles.x, -ua.LimitAngle, ua.LimitAngle);		
		else ua.x = 0;
		
		if (ua.LimitAxisY == true)		
		if (ua.NoLimitAngle == true)
		ua.y = ua.DumB.transform.localEulerAngles.y;
		else ua.y = ClampAngle (ua.DumB.transform.localEulerAngles.y, -ua.LimitAngle, ua.LimitAngle);
		else ua.y = 0;
		
		if (ua.LimitAxisZ == true)
		if (ua.NoLimitAngle == true)
		ua.z = ua.DumB.transform.localEulerAngles.z;		
		else ua.z = ClampAngle (ua.DumB.transform.localEulerAngles.z, -ua.LimitAngle, ua.LimitAngle);		
		else ua.z = 0;
		
		ua.DumB.transform.localEulerAngles = new Vector3(ua.x,ua.y,ua.z);				
		}			
		}
		else
		if (Target == null)//kalo target null
		ua.DumB.transform.localRotation = Quaternion.Slerp(ua.DumB.transform.localRotation, Quaternion.identity, Time.deltaTime);	
	}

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
