/*
 * Serializable record holding a start delay, a target object, a script name with an optional
 * value, and flags to destroy, enable or disable the target.
 */
using UnityEngine;

[System.Serializable]
public class OutputData
{
	public float StartDelay;
	public GameObject AffectedGameObject;
	public string ScriptToTrigger;
	public bool isGotValue;
	public float scriptValue;
	public bool DestroyAffectedObject;
	public bool EnableAffectedObject;
	public bool DisableAffectedObject;

	public OutputData()
	{
		return;
	}
}
