using UnityEngine;
using System.Collections;
[System.Serializable]
public class GrenadeThrow : MonoBehaviour {

	public Rigidbody Projectile; //the Grenade prefab
	public float InitialSpeed = 10F;

public void FireProjectile () {
		//throw from the hand, the way the actor faces its target
		Rigidbody grenade = (Rigidbody)Instantiate(Projectile, transform.position, transform.rotation);
		grenade.velocity = transform.TransformDirection(0, 0, InitialSpeed);
	}
}
