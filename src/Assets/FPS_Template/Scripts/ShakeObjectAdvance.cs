/*
 * While ActiveRunTime is set, jitters the object each frame around the local position captured in
 * Awake, then snaps any axis whose flag is off back to its rest value.
 */
using UnityEngine;

[System.Serializable]
public class ShakeObjectAdvance : MonoBehaviour {

	public bool ActiveRunTime;
	public float shake_intensity;
	public bool ShakeAxisX;
	public bool ShakeAxisY;
	public bool ShakeAxisZ;
	private Vector3 locality;
	private Vector3 Ori;
	
	public ShakeObjectAdvance()
	{
		// ShakeAxisZ is left false, so by default depth stays fixed at Ori.z.
		ShakeAxisX = true;
		ShakeAxisY = true;
	}

	public virtual void Awake()
	{
		// This is captured in Awake so every offset is measured from the starting pose, not from
		// the last jittered position.
		Ori = transform.localPosition;
	}

	public virtual void Update () {
		
		if (ActiveRunTime == true)
		{
			transform.localPosition = Ori + Random.insideUnitSphere * shake_intensity;
			// The axes are restored after the random offset, so if all three flags are off the
			// object stays at Ori.
			if (ShakeAxisZ == false)
			{
			Vector3 localPos = transform.localPosition;
			localPos.z = Ori.z;
			transform.localPosition = localPos;
			}
			
			if (ShakeAxisY == false)
			{
			Vector3 localPos = transform.localPosition;
			localPos.y = Ori.y;
			transform.localPosition = localPos;
			}
			
			if (ShakeAxisX == false)
			{
			Vector3 localPos = transform.localPosition;
			localPos.x = Ori.x;
			transform.localPosition = localPos;
			}
		}
	}

	public virtual void Main(){}
}
