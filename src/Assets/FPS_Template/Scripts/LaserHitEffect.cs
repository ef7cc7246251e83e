/*
 * Each frame sets the scale to its Start value plus a random unit-sphere offset, so the object
 * flickers.
 */
using UnityEngine;

[System.Serializable]
public class LaserHitEffect : MonoBehaviour {

	private Vector3 originPosition;

	public virtual void Start () {
		originPosition = transform.localScale;
	}
	
	public virtual void Update () {
	
		transform.localScale = originPosition + Random.insideUnitSphere;
	}

	public virtual void Main(){}
}
