/*
 * Draws an editor icon at this object's position and, if LinkedTo is set, a line from it to that
 * target.
 */
using UnityEngine;

[System.Serializable]
public class ShowGIZMO : MonoBehaviour
{
	public string gizmos;
	public Transform LinkedTo;	

	public ShowGIZMO()
	{
		gizmos = "TargetPoint.png";
	}
	
	public virtual void OnDrawGizmos()
	{
	if (gizmos != null)
		Gizmos.DrawIcon (transform.position, gizmos, true);		
	
	if (LinkedTo != null)
		Gizmos.DrawLine (transform.position, LinkedTo.position);
	}

	public virtual void Main()
	{}
}
