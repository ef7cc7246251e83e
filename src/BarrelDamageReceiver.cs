/*
 * Gives a rigidbody object hit points that enemy and friend hits reduce the same way. When they
 * reach zero, it turns on a child particle emitter, waits detonationDelay seconds, then broadcasts
 * Detonate. Detonate can send a named message to another object, then destroys this one and spawns
 * the explosion and replacement prefabs at its pose.
 */
using UnityEngine;

[System.Serializable]
public class barreltri
{
	public bool DestroyedTrigger = false;
	public GameObject DestroyedAffectedGameObject;
	public string DestroyedFunctionToCall;
}

[RequireComponent(typeof(Rigidbody))]
public class BarrelDamageReceiver : MonoBehaviour {
	public float hitPoints = 100.0f;
	public float detonationDelay;
	public Transform explosion;
	public GameObject deadReplacement;
	public barreltri Trigger;

	public void EnemyHitboxApplyDamage (float damage) {
		// Once hit points are at or below zero, further hits return here, so the detonation is
		// scheduled only once.
		if(hitPoints <= 0.0f)
			return;
		
		hitPoints -= damage;
		
		if(hitPoints <= 0.0f)
		{		
			ParticleEmitter otherEmitter = (ParticleEmitter) GetComponentInChildren(typeof(ParticleEmitter));
			if(otherEmitter)
				otherEmitter.emit = true;
			Invoke("DelayedDetonate", detonationDelay);
		}
	}

	public void FriendHitboxApplyDamage (float damage) {
		if(hitPoints <= 0.0f)
			return;
		
		hitPoints -= damage;
		
		if(hitPoints <= 0.0f)
		{		
			ParticleEmitter otherEmitter = (ParticleEmitter) GetComponentInChildren(typeof(ParticleEmitter));
			if(otherEmitter)
				otherEmitter.emit = true;
			Invoke("DelayedDetonate", detonationDelay);
		}
	}

	void DelayedDetonate () {
		// BroadcastMessage also calls Detonate on child components that define it, not just on
		// this script.
		BroadcastMessage ("Detonate");
	}
	
	public void Detonate () {
		if (Trigger.DestroyedTrigger)
			Trigger.DestroyedAffectedGameObject.SendMessage(Trigger.DestroyedFunctionToCall, SendMessageOptions.DontRequireReceiver);
		// Destroy self
		Destroy (gameObject);
		// Create a shockwave game object
		if(explosion)
		{	
			// Destroy only takes effect at the end of the frame, so transform can still be read
			// here.
			Instantiate (explosion, transform.position, transform.rotation);
		}
		if(deadReplacement)
		{
			GameObject gObject = (GameObject) Instantiate (deadReplacement, transform.position, transform.rotation);
		}
	}
}
