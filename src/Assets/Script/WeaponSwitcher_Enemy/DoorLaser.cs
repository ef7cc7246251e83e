/*
 * Runs a laser turret that repeats a cycle of warm-up, firing and cooldown through chained
 * coroutines for as long as Parent is set. During firing, each frame turns Source toward Target
 * with a random wobble, raycasts along Source's forward axis, trims the beam to the hit, and
 * damages colliders tagged Friend or Enemy. Start hides every visual and begins the cycle only if
 * StartAtEarly is set, so otherwise Starting must be called from elsewhere. The Warming and Firing
 * flags pass the current phase from the coroutines to Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DoorLaser : MonoBehaviour
{
    public GameObject Parent;

    public float laserDistance = 10;
    public int damage = 1;
    public float DelayForFiringAgain = 5f;
    public AudioClip WarmingUpSound;
    public AudioClip FiringSound;

    public LineRenderer SourceBeam;
    public Transform Source;
    public Transform Target;

    public GameObject LaserMuzzle;
    public GameObject LaserMuzzleSmall;
    public GameObject hitSurface;

    public float LaserRecoilAngle = 30f;
    public float LaserRecoilSpeed = 0.1f;

    public LayerMask laserlayerMask;
    public bool StartAtEarly;

    Vector3 originalPosition;
    Quaternion originalRotation;
    float originalLaserRecoilAngle;
    RaycastHit hit;
    float lastHitTime;
    float Slowly;
    Quaternion ATarget;

    Transform Cam;

    Transform originalLaserMuzzle;
    Vector3 VoriginalLaserMuzzle;
    bool Warming;
    bool Firing;

    public virtual void Start()
    {
        originalPosition = Source.transform.position;
        originalRotation = Source.transform.rotation;

        originalLaserMuzzle = LaserMuzzle.transform;
        originalLaserRecoilAngle = LaserRecoilAngle;
        VoriginalLaserMuzzle = LaserMuzzle.transform.localScale;

        // Sets the beam's default far end at laserDistance along forward, the same length restored
        // when the ray hits nothing.
        SourceBeam.SetPosition(1, Vector3.forward * laserDistance);

        Cam = GameObject.FindGameObjectWithTag("MainCamera").transform;

        SourceBeam.enabled = false;
        LaserMuzzle.SetActive(false);
        hitSurface.SetActive(false);
        LaserMuzzleSmall.SetActive(false);
        if (StartAtEarly) Starting();
    }

    public virtual void Starting()
    {
        if (Parent != null)
        {
            // FiringFunc calls Starting again every cycle, so clearing earlier invokes keeps
            // SlowlyChangeAngle repeats from stacking.
            CancelInvoke();
            InvokeRepeating("SlowlyChangeAngle", 0, 0.5f);
            SourceBeam.enabled = false;
            StartCoroutine(WarmingUpFunc());
        }
    }

    public virtual IEnumerator WarmingUpFunc()
    {
        if (Parent != null)
        {
            LaserMuzzle.SetActive(true);
            Warming = true;
            GetComponent<AudioSource>().clip = WarmingUpSound;
            GetComponent<AudioSource>().Play();
            // Restores the wobble range that Update shrinks while firing, so each burst starts at
            // full wobble.
            LaserRecoilAngle = originalLaserRecoilAngle;
        }

        if (Parent != null)
            yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
        if (Parent != null)
        {
            Warming = false;
            StartCoroutine(FiringFunc());
        }
    }
    public virtual IEnumerator FiringFunc()
    {
        if (Parent != null)
        {
            Firing = true;
            SourceBeam.enabled = true;
            GetComponent<AudioSource>().clip = FiringSound;
            GetComponent<AudioSource>().Play();
            LaserMuzzleSmall.SetActive(true);
        }

        if (Parent != null)
            yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length * 2);
        if (Parent != null)
        {
            LaserMuzzle.SetActive(false);
            LaserMuzzleSmall.SetActive(false);
            hitSurface.SetActive(false);
            SourceBeam.enabled = false;
            GetComponent<AudioSource>().Stop();
            Firing = false;
        }

        if (Parent != null)
            yield return new WaitForSeconds(DelayForFiringAgain);
        if (Parent != null)
            Starting();
    }

    public virtual void SlowlyChangeAngle()
    {
        // With LaserRecoilAngle 30, the offset falls between -30 and 30 degrees.
        Slowly = UnityEngine.Random.Range(-LaserRecoilAngle, LaserRecoilAngle);
    }

    public virtual void Update()
    {

        if (Parent != null)
        {
            if (Warming == true)
            {
                // The muzzle shrinks 0.05 per frame and snaps back to its original scale at 0.1,
                // which makes a repeating pulse that depends on frame rate.
                if (LaserMuzzle.transform.localScale.x > 0.1f) LaserMuzzle.transform.localScale -= new Vector3(0.05f, 0.05f, 0.05f);
                if (LaserMuzzle.transform.localScale.x <= 0.1f) LaserMuzzle.transform.localScale = VoriginalLaserMuzzle;
            }
            if (Firing == true)
            {
                // The muzzle grows 0.1 per frame up to its original width, then drops to 0.1 on
                // all axes and grows again.
                if (LaserMuzzle.transform.localScale.x < VoriginalLaserMuzzle.x) LaserMuzzle.transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
                if (LaserMuzzle.transform.localScale.x >= VoriginalLaserMuzzle.x)
                {
                    LaserMuzzle.transform.localScale = new Vector3(0.1f * 1, LaserMuzzle.transform.localScale.y, LaserMuzzle.transform.localScale.z);
                    LaserMuzzle.transform.localScale = new Vector3(LaserMuzzle.transform.localScale.x, 0.1f * 1, LaserMuzzle.transform.localScale.z);
                    LaserMuzzle.transform.localScale = new Vector3(LaserMuzzle.transform.localScale.x, LaserMuzzle.transform.localScale.y, 0.1f * 1);
                }

                // The range narrows 0.15 per frame down to a floor of 0.1, so 30 reaches the floor
                // after 200 frames. This only affects the next Slowly pick.
                LaserRecoilAngle -= 0.15f;
                if (LaserRecoilAngle <= 0) LaserRecoilAngle = 0.1f;

                originalRotation = Source.transform.rotation;
                ATarget = Quaternion.Euler(Slowly, Slowly, 0);

                var targetDir = Target.position - Source.transform.position;
                // The Slerp covers deltaTime times LaserRecoilSpeed of the gap each frame, so at
                // 0.1 the beam trails well behind the aim point plus its wobble.
                Source.transform.rotation = Quaternion.Slerp(originalRotation, Quaternion.LookRotation(targetDir) * ATarget, Time.deltaTime * LaserRecoilSpeed);



                RaycastHit hit = new RaycastHit();
                // If the ray hits nothing, hit stays default and its collider is null, which
                // selects the else branch.
                Physics.Raycast(Source.transform.position, Source.transform.forward, out hit, Mathf.Infinity, laserlayerMask);
                if (hit.collider != null)
                {
                    SourceBeam.SetPosition(1, Vector3.forward * hit.distance);
                    // Damage lands at most once every 0.25 seconds, however many frames the beam
                    // stays on a target.
                    if (Time.time > lastHitTime + 0.25f)
                        if (hit.collider.tag == "Friend" || hit.collider.tag == "Enemy")
                        {
                            hit.collider.SendMessage("FriendHitboxApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                            lastHitTime = Time.time;
                        }
                    if (hitSurface)
                    {
                        hitSurface.SetActive(true);
                        // Moves the effect 1% of the way back toward this object so it sits just
                        // off the struck surface.
                        hitSurface.transform.position = hit.point + (transform.position - hit.point) * 0.01f;
                        // Turns the effect toward the main camera found in Start.
                        hitSurface.transform.LookAt(Cam.position);
                    }
                }
                else
                {
                    hitSurface.SetActive(false);
                    SourceBeam.SetPosition(1, Vector3.forward * laserDistance);
                }
            }

        }
    }
}
