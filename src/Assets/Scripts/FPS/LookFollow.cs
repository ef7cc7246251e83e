/*
 * Turns SourceObject, or this object if none is set, to face TargetObject. Each frame it eases by
 * a Slerp fraction of deltaTime times speed. NewTarget swaps the target, and a null target leaves
 * the rotation as it is.
 */
using UnityEngine;

[System.Serializable]
public class LookFollow : MonoBehaviour {

	public Transform SourceObject;
	public Transform TargetObject;
	public float speed;

	public LookFollow()
	{
		speed = 1.0f;
	}

	public virtual void Start () {
	
	if (SourceObject == null)
		SourceObject = transform;	
	}
	
	public virtual void Update () {
	
	if (TargetObject != null)
	    {
	    var RelativeLookPoint = TargetObject.position - SourceObject.position; // direction location		
        SourceObject.rotation = Quaternion.Slerp(SourceObject.rotation, Quaternion.LookRotation(RelativeLookPoint), Time.deltaTime * speed);           
        }
    }

	public virtual void NewTarget (Transform target) {
	
	TargetObject = target;	
	}

	public virtual void Main(){

	}
}
