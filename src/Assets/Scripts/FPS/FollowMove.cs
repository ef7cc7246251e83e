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
	
	public virtual void LateUpdate () {
	
		if (LocalFollow == false)
		{
			SourceObject.position = Vector3.Lerp(SourceObject.position, TargetObject.position, Time.deltaTime * speed);
			
			if (xStay){
				var a = 0;
				Vector3 pos = SourceObject.position;
				pos.x = a;
				SourceObject.position = pos;
			}
			
			if (yStay){
				var b = 0;
				Vector3 pos = SourceObject.position;
				pos.y = b;
				SourceObject.position = pos;
			}
			
			if (zStay){
				var c = 0;
				Vector3 pos = SourceObject.position;
				pos.z = c;
				SourceObject.position = pos;
			}
		}
		
		else
		{
			SourceObject.localPosition = Vector3.Lerp(SourceObject.localPosition, TargetObject.localPosition, Time.deltaTime * speed);
		
			if (xStay){
				var aa = 0;
				Vector3 localPos = SourceObject.localPosition;
				localPos.x = aa;
				SourceObject.localPosition = localPos;
			}
			
			if (yStay){
				var bb = 0;
				Vector3 localPos = SourceObject.localPosition;
				localPos.y = bb;
				SourceObject.localPosition = localPos;
			}
			
			if (zStay){
				var cc = 0;
				Vector3 localPos = SourceObject.localPosition;
				localPos.z = cc;
				SourceObject.localPosition = localPos;
			}			
		}
	}

	public virtual void Main(){


	}
}
