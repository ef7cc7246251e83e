/*
 * Spins the object around each enabled local axis, using the same speed for every axis.
 */
using UnityEngine;

[System.Serializable]
public class func_rotating : MonoBehaviour {

	public bool RotateX;
	public bool RotateY;
	public bool RotateZ;
	public float RotationSpeed;
	float X;
	float Y;
	float Z;
	
	public func_rotating()
	{
		RotationSpeed = 900;			
	}
		
		public virtual void Update () 
		{
		if (RotateX == true)
		X = RotationSpeed * Time.deltaTime;
		else X = 0;
		
		if (RotateY == true)
		Y = RotationSpeed * Time.deltaTime;
		else Y = 0;
		
		if (RotateZ == true)
		Z = RotationSpeed * Time.deltaTime;
		else Z = 0;
		
		// RotationSpeed is in degrees per second, so the default 900 gives 2.5 turns a second on
		// each enabled axis.
		transform.Rotate(X, Y, Z);
		}

	public virtual void Main(){}
}
