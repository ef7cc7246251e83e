/*
 * Each LateUpdate eases SourceObject, or this object if none is set, toward TargetObject in world
 * or local space. The stay flags then pin chosen axes to zero.
 */
using UnityEngine;

[System.Serializable]
public class FollowMove : MonoBehaviour {
	public Transform SourceObject;
	public Transform TargetObject;
	public bool LocalFollow;
	public float speed;	
	public bool xStay;
	public bool yStay;
	public bool zStay;

	public FollowMove()
	{
		speed = 1.0f;
	}

	public virtual void Start () {
	
		if (SourceObject == null)
			SourceObject = transform;
	}
	
	/// <summary>
	/// TargetObject must be assigned, because it is read here without a check.
	/// </summary>
	public virtual void LateUpdate () {
	
		if (LocalFollow == false)
		{
			// This moves a deltaTime * speed fraction of the remaining gap each frame. At speed 1
			// and 60 fps, that is about 1/60 of the gap, so the motion slows as it nears the
			// target.
			SourceObject.position = Vector3.Lerp(SourceObject.position, TargetObject.position, Time.deltaTime * speed);
			
			// This sets the axis to 0 rather than holding its previous value.
			if (xStay){
				Vector3 pos = SourceObject.position;
				pos.x = 0;
				SourceObject.position = pos;
			}
			
			if (yStay){
				Vector3 pos = SourceObject.position;
				pos.y = 0;
				SourceObject.position = pos;
			}
			
			if (zStay){
				Vector3 pos = SourceObject.position;
				pos.z = 0;
				SourceObject.position = pos;
			}
		}
		
		else
		{
			// This compares the two local positions directly, each in its own parent's space.
			SourceObject.localPosition = Vector3.Lerp(SourceObject.localPosition, TargetObject.localPosition, Time.deltaTime * speed);
		
			if (xStay){
				Vector3 localPos = SourceObject.localPosition;
				localPos.x = 0;
				SourceObject.localPosition = localPos;
			}
			
			if (yStay){
				Vector3 localPos = SourceObject.localPosition;
				localPos.y = 0;
				SourceObject.localPosition = localPos;
			}
			
			if (zStay){
				Vector3 localPos = SourceObject.localPosition;
				localPos.z = 0;
				SourceObject.localPosition = localPos;
			}			
		}
	}

	public virtual void Main(){


	}
}
