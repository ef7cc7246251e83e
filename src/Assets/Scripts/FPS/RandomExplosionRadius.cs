/*
 * Spawns copies of a prefab at random points inside a sphere around this object, with random
 * rotations, either one at a time or in a batch.
 */
using UnityEngine;

[System.Serializable]
public class RandomExplosionRadius : MonoBehaviour {

	public GameObject ExplosionPrefab;
	public float Radius;
	public int TotalExplosion;

	public RandomExplosionRadius()
	{
		Radius = 1.0f;
		TotalExplosion = 1;
	}
	
	public virtual void ExplosionNow () {
	
	// insideUnitSphere × Radius gives an offset at most Radius long from transform.position.
	Instantiate(ExplosionPrefab, Random.insideUnitSphere * Radius + transform.position, Random.rotation);	
	}

	public virtual void ExplosionManyAtOnce () {
		// If TotalExplosion is zero or negative, nothing is spawned.
		for (var i = 0; i < TotalExplosion; i++) {
		Instantiate(ExplosionPrefab, Random.insideUnitSphere * Radius + transform.position, Random.rotation);
		}	
	}

	public virtual void OnDrawGizmos () 
	{
		Gizmos.color = Color.yellow;
		// The yellow wire sphere shows the spawn area in the editor.
		Gizmos.DrawWireSphere (transform.position, Radius);
	}

	public virtual void Main(){}
}
