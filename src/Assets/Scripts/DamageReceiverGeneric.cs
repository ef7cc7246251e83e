using UnityEngine;
using System;
using System.Collections;
using Random = UnityEngine.Random;

[Serializable()]
public class DamageReceiverGeneric : MonoBehaviour
{

    public float hitPoints = 60;
    public float detonationDelay;
    public GameObject deadReplacement;

    public Transform SpawnPoint;

    public TriggeringBoxA Trigger;
    public virtual void Start()
    {
        // Without a spawn point, the replacement spawns at this object's own pose.
        if (!SpawnPoint)
            SpawnPoint = transform;
    }

    // Those messages are sent through several generations by reflection in DamageReceiver
    public virtual void FriendHitboxApplyDamage(float damage)
    {
        EnemyHitboxApplyDamage(damage);
    }

    public virtual void EnemyApplyDamage(float damage)
    {
        EnemyHitboxApplyDamage(damage);
    }


    /// <summary>
    /// The hitPoints guard means DelayedDetonate is started only once.
    /// </summary>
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
            StartCoroutine(DelayedDetonate());
        }

    }

    // Called when the delay is over. Issues a Detonate method on the barrel
    public virtual IEnumerator DelayedDetonate()
    {
        yield return new WaitForSeconds(detonationDelay);
        Detonate();
    }

    //called from DamageReceiver.ApplyDamage(). Detonates the barrel.
    public virtual void Detonate()
    {
        // The destroy is deferred, so the trigger and replacement below still run this frame.
        Destroy(gameObject);
        if (Trigger.DestroyedTrigger)
            Trigger.OnGlassBreaked.Invoke();
        Destroy(gameObject);
        if (deadReplacement)
        {

            // The replacement spawns at the scene root, not under this object's parent.
            GameObject corpse = (GameObject)Instantiate(deadReplacement, SpawnPoint.position, SpawnPoint.rotation);
        }
    }
}
