/*
 * Slides the left door, and the right one if BothDoorMove is set, toward their targets while Open
 * is true. Each Lerp covers a fixed fraction of the remaining gap, so the doors slow as they close
 * in. With DisableFullyOpen, the component turns itself off once the left door matches its target
 * under Unity's approximate Vector3 equality.
 */
using UnityEngine;

[System.Serializable]
public class LiftDoor : MonoBehaviour
{

	public Transform LiftDoorLeft;
	public Transform LiftDoorRight;
	public bool BothDoorMove = true;
	public Transform LiftDoorLeftTarget;
	public Transform LiftDoorRightTarget;
	public float SpeedOpen = 2.0f;
	public bool OnStartOpen = true;
	public bool DisableFullyOpen = true;
	[HideInInspector]
	public bool Open;

	public virtual void  Start()
	{
		if (OnStartOpen)
		{
			OpenNow();
		}
		return;
	}

	public virtual void  OpenNow()
	{
		Open = true;
		return;
	}

	public virtual void  Update()
	{
		if (Open)
		{
			LiftDoorLeft.position = Vector3.Lerp(LiftDoorLeft.position, LiftDoorLeftTarget.position, Time.deltaTime * SpeedOpen);
			if (BothDoorMove)
			{
				LiftDoorRight.position = Vector3.Lerp(LiftDoorRight.position, LiftDoorRightTarget.position, Time.deltaTime * SpeedOpen);
			}
		}
		if (DisableFullyOpen)
		{
			if (LiftDoorLeft.position == LiftDoorLeftTarget.position)
			{
				enabled = false;
			}
		}
		return;
	}

	public virtual void  Main()
	{
		return;
	}
}
