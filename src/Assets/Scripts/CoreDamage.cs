/*
 * Drives a destructible core: it warms up, takes damage only once vulnerable, shows its health
 * through glow colour and shake, and fires events and messages. Start saves the starting health,
 * shake amount and the first glow's scale, and starts WarmupCore if StartVulnerable is set. During
 * warm-up, Update fades the glow tint. When warm-up ends, HealthGUIUpdate sets the health colour,
 * damage is turned on and the warm-up message goes out. Damage events fire once each at half and
 * at a quarter of the starting health, and Detonate spawns Explosion, sends the destroyed message
 * and removes the core.
 */
using UnityEngine;
using System;
using System.Collections;
using Random = UnityEngine.Random;

[Serializable()]
public class CoreDamage : MonoBehaviour
{
    [Header("Health Settings")]
    public float hitPoints = 100;
    public Transform[] GlowEyes;
    public Transform Explosion;
    [Header("Start on play?")]
    public bool StartVulnerable;
    [Header("What to call after death?")]
    public Triggering Trigger;
    public hptrig HealthCondition;

    private float PrivatehitPoints;
    private float PrivateShake;
    private float damagetaken;
    private float alpha = 0.5f;
    private Vector3 originPosition;
    private float[] ColoringWhite = { 0.43f, 0.43f, 0.43f, 0.5f };
    private float[] ColoringSihat = { 0f, 0.137f, 0.275f, 0.5f };
    private float[] ColoringSakit = { 1.0f, 0.275f, 0f, 0.5f };
    public float Shake = 0.05f;
    public float MaxShake = 0.2f;
    private bool Vulnerable;
    private bool WarmUp;
    private float ColorRM = 0.43f;
    private float ColorGM = 0.43f;
    private float ColorBM = 0.43f;
    private float fireRate = 0.1f;
    private float nextFire;

    private bool sw50 = true;
    private bool sw25 = true;
    [ContextMenu("TEST DAMAGE!")]
    public void DoSomething()
    {
        EnemyApplyDamage(TestDamagePoint);
    }
    public float TestDamagePoint = 50;
    public virtual void Start()
    {
        PrivatehitPoints = hitPoints;
        PrivateShake = Shake;
        // This stores the first glow's localScale, not a position; Update shakes that scale around
        // this value.
        originPosition = GlowEyes[0].localScale;
        if (StartVulnerable)
            StartCoroutine(WarmupCore());
    }
    public virtual IEnumerator WarmupCore()
    {
        WarmUp = true;
        yield return new WaitForSeconds(2f);
        WarmUp = false;
        //Update the Glow of the Core!
        HealthGUIUpdate();
        //You can damage it!
        Vulnerable = true;
        // The warm-up message is sent only when WarmupTrigger is set, and the target is not
        // required to have the method.
        if (Trigger.WarmupTrigger)
            Trigger.WarmupAffectedGameObject.SendMessage(Trigger.WarmupFunctionToCall, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void HealthGUIUpdate()
    {
        // Health is blended between the healthy and hurt settings by the health ratio; shake runs
        // from its starting value at full health up to MaxShake at zero.
        damagetaken = hitPoints / PrivatehitPoints;
        if (damagetaken < 0) damagetaken = 0;

        //Changing the Environtment and Animating it!
        float Shakemath = damagetaken * (MaxShake - PrivateShake);
        float math = MaxShake - Shakemath;
        Shake = math;

        // Each channel goes from ColoringSihat at full health to ColoringSakit at zero; at half
        // health the tint is about (0.5, 0.206, 0.138).
        float Addedmathcolor = damagetaken * (ColoringSakit[0] - ColoringSihat[0]);
        float Addition = ColoringSakit[0] - Addedmathcolor;

        float Addedmathcolor2 = damagetaken * (ColoringSakit[1] - ColoringSihat[1]);
        float Addition2 = ColoringSakit[1] - Addedmathcolor2;

        float Addedmathcolor3 = damagetaken * (ColoringSakit[2] - ColoringSihat[2]);
        float Addition3 = ColoringSakit[2] - Addedmathcolor3;
        foreach (Transform g in GlowEyes)
        {
            g.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(Addition, Addition2, Addition3, 0.5f));
        }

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
        if (Vulnerable)
        {
            hitPoints -= damage;
            HealthGUIUpdate();

        }


        // Threshold checks run even while the core is not vulnerable; the flags make each event
        // fire at most once, and one big hit can fire both, 50 first.
        if (hitPoints <= (PrivatehitPoints * 0.5f) && sw50)
        {

            HealthCondition.Health50Less.Invoke();
            sw50 = false;
        }

        if (hitPoints <= (PrivatehitPoints * 0.25f) && sw25)
        {

            HealthCondition.Health25Less.Invoke();
            sw25 = false;
        }

        if (hitPoints <= 0)
        {
            Detonate();
        }

    }

    //called from DamageReceiver.ApplyDamage(). Detonates the Core.
    public virtual void Detonate()
    {
        //Explosion
        Transform Explo = (Transform)Instantiate(Explosion, transform.position, transform.rotation);
        Explo.parent = transform.parent;

        if (Trigger.DestroyedTrigger)
            Trigger.DestroyedAffectedGameObject.SendMessage(Trigger.DestroyedFunctionToCall, SendMessageOptions.DontRequireReceiver);

        Destroy(gameObject);
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // While vulnerable, the first glow's scale is jittered every frame by up to Shake around
        // its saved scale.
        if (Vulnerable)
            GlowEyes[0].localScale = originPosition + UnityEngine.Random.insideUnitSphere * Shake;
        if (WarmUp)
        {
            if (Time.time > nextFire)
            {

                // The tint steps once every fireRate seconds, 0.1 by default, not once per frame.
                nextFire = Time.time + fireRate;

                // Over the 2 second warm-up, about 20 steps of 0.025 bring red from 0.43 down to
                // 0; green and blue come from red but stop at 0.137 and 0.275, which matches
                // ColoringSihat.
                ColorRM -= 0.025f;
                ColorGM -= 0.025f;
                ColorBM -= 0.025f;

                ColorRM = Mathf.Clamp(ColorRM, 0, 0.43f);
                ColorGM = Mathf.Clamp(ColorRM, 0.137f, 0.43f);
                ColorBM = Mathf.Clamp(ColorRM, 0.275f, 0.43f);

            }
            // During warm-up the tint is applied to every glow renderer each frame.
            foreach (Transform g in GlowEyes)
            {
                g.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(ColorRM, ColorGM, ColorBM, 0.5f));
            }
        }


    }
}
