/*
 * While ActiveRunTime is set, each frame places the object at the point last given to
 * NewLocalPosition plus a random offset of up to shake_intensity. The local z is kept as it was
 * captured in Awake.
 */
using UnityEngine;

[System.Serializable]
public class ShakeObject : MonoBehaviour {

	public bool ActiveRunTime;
	public float shake_intensity;
	private Vector3 locality;
	private Vector3 OriZ;

	public virtual void Awake()
	{
		OriZ = transform.localPosition;
	}

	public virtual void NewLocalPosition (Vector3 position) {

	locality = position;	
	}

	public virtual void Update () {
		
		if (ActiveRunTime == true)
		{
			transform.localPosition = locality + Random.insideUnitSphere * shake_intensity;
			Vector3 localPos = transform.localPosition;
			localPos.z = OriZ.z;
			transform.localPosition = localPos;
		}
	}

	public virtual void Main(){}
}
