/*
 * Tracks an enemy's hit points, plays a throttled pain sound on each hit and swaps the character
 * for a corpse when health runs out. EnemyApplyDamage lowers health, picks a pain clip and calls
 * Detonate at zero or below. Detonate spawns deadReplacement and uses CopyTransformsRecurse so the
 * corpse's bone hierarchy takes the living pose. Start must run before damage arrives, since it
 * records the starting health that the pain clip choice compares against.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

[Serializable()]
public class CharacterDamage : MonoBehaviour
{
    public float hitPoints = 100;
    public Transform deadReplacement;
    public AudioClip[] painLittle;
    public AudioClip[] painBig;
    
    private float lastDamageTime;
    private float gotHitTimer = -1;
    private float OriHitpoints;

    public virtual void Start()
    {
        // Full health is kept for the half-health split that picks between the two pain clip sets.
        OriHitpoints = hitPoints;
    }

    public virtual void EnemyApplyDamage(float damage)
    {
        // Once health is at or below zero, later hits are ignored, so Detonate runs only once.
        if (hitPoints <= 0)
            return;
        lastDamageTime = Time.time;

        hitPoints -= damage;
        
        // A pain sound plays only after the cooldown has passed and when both clip arrays are
        // non-empty.
        if(Time.time > gotHitTimer && painBig != null && painLittle != null && painBig.Length > 0 && painLittle.Length > 0) {
            // At or above half of the starting health a painBig clip plays, below it a painLittle
            // clip; with 100 starting health, a hit leaving 60 picks painBig.
            if (hitPoints >= OriHitpoints / 2)
            {
                GetComponent<AudioSource>().clip = painBig[Random.Range(0, painBig.Length)];
                GetComponent<AudioSource>().Play();
                // The cooldown is two to three times the clip length, so a 1 second clip blocks
                // the next pain sound for 2 to 3 seconds.
                gotHitTimer = Time.time + Random.Range(GetComponent<AudioSource>().clip.length * 2, GetComponent<AudioSource>().clip.length * 3);
            }
            else if (hitPoints <= OriHitpoints / 2)
            {
                GetComponent<AudioSource>().clip = painLittle[Random.Range(0, painLittle.Length)];
                GetComponent<AudioSource>().Play();
                gotHitTimer = Time.time + Random.Range(GetComponent<AudioSource>().clip.length * 2, GetComponent<AudioSource>().clip.length * 3);
            }   
        }
        if (hitPoints <= 0)
            Detonate();
    }

    //called from DamageReceiver.ApplyDamage(). Detonates the character.
    public virtual void Detonate()
    {
        // Unity carries out Destroy at the end of the frame, so the transform can still be read
        // for the corpse's position and pose.
        Destroy(gameObject);
        Transform corpse = (Transform) Instantiate(deadReplacement, transform.position, transform.rotation);
        corpse.parent = transform.parent;
        CopyTransformsRecurse(transform, corpse);
    }
    // Recursively copy quaternion and position from entire hierachy from one transform
    // To another. The transforms must be mirrors of each other, otherwise copy is still done
    // but naturally might create "wrong" results
    public static void CopyTransformsRecurse(Transform src, Transform dst)
    {
        dst.position = src.position;
        dst.rotation = src.rotation;

        // Children are walked on the destination and matched by name among the source's direct
        // children; a child with no match keeps its own pose.
        foreach (Transform child in dst)
        {
            // Match the transform with the same name
            Transform curSrc = src.Find(child.name);
            if (curSrc)
                CopyTransformsRecurse(curSrc, child);
        }
    }
}
