using UnityEngine;
using System;
using Random = UnityEngine.Random;

[Serializable()]
[RequireComponent(typeof(Rigidbody))]
public class DamageReceiverCrate : MonoBehaviour
{

    public float hitPoints = 60;
    public float detonationDelay;
    public GameObject deadReplacement;
    public Transform SpawnPoint;
    public TriggeringBox Trigger;
    public virtual void Start()
    {
        if (!SpawnPoint)
            SpawnPoint = transform;
    }

    public virtual void EnemyApplyDamage(float damage)
    {
        EnemyHitboxApplyDamage(damage);
    }


    public virtual void EnemyHitboxApplyDamage(float damage)
    {
        // We already have less than 0 hitpoints, maybe we got killed already?
        if (hitPoints <= 0)
            return;

        // We are hit!
        hitPoints -= damage;

        if (hitPoints <= 0)
        {
            // Potentially play a ParticleEmitter component, if one is attached.
            ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
            if (emitter)
                emitter.emit = true;

            // Let the fire burn a bit.
            Invoke("DelayedDetonate", detonationDelay);
        }

    }

    // Called when the delay is over. Issues a Detonate method on the barrel.
    public virtual void DelayedDetonate()
    {
        BroadcastMessage("Detonate");
    }

    //called from DamageReceiver.ApplyDamage(). Detonates the barrel.
    public virtual void Detonate()
    {
        Destroy(gameObject);
        if (Trigger.DestroyedTrigger)
            Trigger.DestroyedAffectedGameObject.SendMessage(Trigger.DestroyedFunctionToCall, SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject);
        if (deadReplacement)
        {
            GameObject corpse = (GameObject)Instantiate(deadReplacement, SpawnPoint.position, SpawnPoint.rotation);
        }
    }
}
