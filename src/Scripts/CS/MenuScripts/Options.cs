/*
 * Placeholder component whose Start, Update and Main methods do nothing.
 */
using UnityEngine;

[System.Serializable]
public class Options : MonoBehaviour
{
	public virtual void  Start()
	{
		
		return;
	}
	
	public virtual void  Update()
	{
		
		return;
	}
	
	public virtual void  Main()
	{
		return;
	}
}
