/*
 * Runs the player's health: it takes damage, plays pain and footstep sounds, regenerates health
 * and fades a health overlay. Start fixes the two audio sources and the full health value, then
 * starts the Regenerate and PlayStepSounds coroutines. Update measures speed each frame in
 * curSpeed, and PlayStepSounds reads it to time the steps. FriendApplyDamage sets lastDamageTime,
 * which holds off regeneration, and calls Detonate at zero health. TemporaryKebal sets a flag that
 * blocks health loss for five seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using Random = UnityEngine.Random;

[Serializable()]
[RequireComponent(typeof(AudioSource))]
public class CharacterDamagePlayer : MonoBehaviour
{
    public float hitPoints = 100; // Karakter HP
    public float RegeneratePoint = 0.5f; //Regenerasi HP
    public float RegenerateRate = 0.5f; //Cepat regenerasi
    public Transform deadReplacement;
    public Rigidbody CenterHips;
    public AudioClip[] painLittle;
    public AudioClip[] painBig;
    public AudioClip[] WalkSounds;

    public float WalkStepLength = 0.5f; //Panjang Langkah Kaki

    private float lastDamageTime;
    private float gotHitTimer = -1;
    private float PrivatehitPoints;
    private float damagetaken;
    private float alpha = 0.5f;
    private bool Kebal;

    private Vector3 previousPosition;

    public float curSpeed;
    //Sub variables
    private float privatecurspeed;

    private AudioSource Stepsound;
    private AudioSource Pritetixvoice;

    public virtual void Start()
    {
        // At least two AudioSource components are needed: the first plays footsteps and the second
        // plays the voice.
        AudioSource[] AudioSources = GetComponents<AudioSource>();
        Stepsound = AudioSources[0];
        Pritetixvoice = AudioSources[1];
        PrivatehitPoints = hitPoints;
        StartCoroutine(Regenerate());
        StartCoroutine(PlayStepSounds());
    }

    public virtual void NewDeadBody(Transform deadBody)
    {
        deadReplacement = deadBody;
    }

    public virtual IEnumerator Regenerate()
    {
        // Health is checked only when the coroutine starts; after that the loop runs until the
        // object is destroyed.
        if (hitPoints <= 0) yield break;
        while (true)
        {
            //Update Health
            HealthGUIUpdate();

            // Regeneration waits until two seconds have passed since the last hit; with defaults
            // it adds 0.5 points every 0.5 seconds, about 1 point per second.
            if (Time.time > lastDamageTime + 2)
            {
                hitPoints += RegeneratePoint;

                // Health can sit above the full value for one frame before it is capped on the
                // next line.
                yield return 0;

                //Bisa di buggkan di nilai HP nya lebih dari 100 di HP awal
                if (hitPoints >= PrivatehitPoints) hitPoints = Mathf.Min(hitPoints, PrivatehitPoints);
            }

            yield return new WaitForSeconds(RegenerateRate);
        }
    }

    public virtual void HealthGUIUpdate()
    {
        // The health ratio drives the overlay's alpha, 0.5 minus half the ratio: at 25 of 100
        // health the ratio is 0.25 and alpha is 0.375, so the overlay is clear at full health and
        // reaches 0.5 at zero.
        damagetaken = hitPoints / PrivatehitPoints;
        if (damagetaken < 0) damagetaken = 0;

        //Coloring the Blood based on the damagetaken!
        float Health = damagetaken * alpha;
        float seethrou = alpha - Health;
        if (GameObject.Find("Health") != null)
        {
            Color healthColor = GameObject.Find("Health").GetComponent<GUITexture>().color;
            healthColor.a = seethrou;
            GameObject.Find("Health").GetComponent<GUITexture>().color = healthColor;
        }
    }

    // Called from DamageReceiver.ApplyDamage()
    public virtual void FriendApplyDamage(float damage)
    {
        // We're already dead
        if (hitPoints <= 0)
            return;
        // The camera shakes only if an object named "Main Camera" exists, and that object must
        // carry a CameraShake component.
        if (GameObject.Find("Main Camera") != null) GameObject.Find("Main Camera").GetComponent<CameraShake>().Shake();
        lastDamageTime = Time.time;
        // While Kebal is set the hit leaves health unchanged, but it still plays a pain sound and
        // delays regeneration.
        if (!Kebal)
            hitPoints -= damage;

        //Play sound random
        if (Time.time > gotHitTimer && painBig != null && painLittle != null)
        {
            // The clip set is picked by the size of this hit, not by remaining health: more than
            // 20 damage gives painBig.
            if (damage > 20)
            {
                Pritetixvoice.clip = painBig[Random.Range(0, painBig.Length)];
                Pritetixvoice.Play();
                gotHitTimer = Time.time + Random.Range(Pritetixvoice.clip.length * 2, Pritetixvoice.clip.length * 3);
            } else
            {
                Pritetixvoice.clip = painLittle[Random.Range(0, painLittle.Length)];
                Pritetixvoice.Play();
                gotHitTimer = Time.time + Random.Range(Pritetixvoice.clip.length * 2, Pritetixvoice.clip.length * 3);
            }
        }
        if (hitPoints <= 0)
            Detonate();
    }

    //Mati
    public virtual void Detonate()
    {
        Destroy(gameObject);
        //Spawn Dead Body here..
        Transform corpse = (Transform)Instantiate(deadReplacement, transform.position, transform.rotation);
        corpse.parent = transform.parent;
        CopyTransformsRecurse(transform, corpse);
    }
    public static void CopyTransformsRecurse(Transform src, Transform dst)
    {
        dst.position = src.position;
        dst.rotation = src.rotation;
        foreach (Transform child in dst)
        {
            Transform curSrc = src.Find(child.name);
            if (curSrc)
                CopyTransformsRecurse(curSrc, child);
        }
    }

    //Step
    public virtual IEnumerator PlayStepSounds()
    {
        while (true)
        {
            // Steps sound only above a speed of 0.09; when slower, the loop checks again every
            // frame.
            if (curSpeed > 0.09f)
            {
                Stepsound.clip = WalkSounds[Random.Range(0, WalkSounds.Length)];
                Stepsound.Play();
                //Make the Step Realistic
                privatecurspeed = curSpeed / 0.52f;
                float Step = curSpeed * privatecurspeed;
                WalkStepLength = 0.52f - Step;
                yield return new WaitForSeconds(WalkStepLength);
            }
            else
            {
                yield return 0;
            }
        }
    }

    public virtual void Update()
    {
        //Update Speed
        Vector3 movement = transform.position - previousPosition;
        // Speed is distance moved since the last frame times 5, kept between 0 and 0.3; it depends
        // on frame rate.
        curSpeed = movement.magnitude * 5;
        curSpeed = Mathf.Clamp(curSpeed, 0, 0.3f);
        previousPosition = transform.position;
    }
    //Protected Mode
    public virtual IEnumerator TemporaryKebal()
    {
        // Must be started with StartCoroutine; health loss is blocked for five seconds.
        Kebal = true;
        yield return new WaitForSeconds(5);
        Kebal = false;
    }
}
