/*
 * Fires timed laser bursts from Source toward Target and damages tagged colliders the beam hits.
 * Starting launches the FiringFunc coroutine, which switches the beam, sound and muzzle effects on
 * for 1.2 times the firing clip's length and then off again. FiringWait stops a new burst from
 * starting until 0.1 seconds after the last one ends. While Firing is set, Update turns Source
 * toward Target with a random offset, raycasts along that line, trims the beam to the hit and
 * applies throttled damage. StartRandomise schedules random bursts and new offsets.
 */
using System;
using UnityEngine;

[Serializable]
public class ShieldLaser : MonoBehaviour
{
    [Header("Basic Setting")]
    public bool StartAtEarly ;
    public GameObject Parent ;
    public Transform Source ;
    public Transform Target ;

    [Header("Sound Of Laser Firing")]
    public AudioClip FiringSound ;
    
    [Header("Laser Settings")]
    public float laserDistance = 10f ;
    public int damage = 1 ;
    public LineRenderer SourceBeam ;
    public float LaserRecoilAngle = 30 ;
    public float LaserRecoilSpeed = 0.1f ;
    public LayerMask laserlayerMask ;
    
    [Header("Hit Effect Setting")]
    public GameObject LaserMuzzle ;
    public GameObject LaserMuzzleSmall ;
    public GameObject hitSurface ;
    private Vector3 originalPosition ;
    private Quaternion originalRotation ;
    private float originalLaserRecoilAngle ;
    private RaycastHit hit ;
    private float lastHitTime;
    /// <summary>
    /// Offset in degrees, redrawn from plus or minus LaserRecoilAngle every half second by
    /// SlowlyChangeAngle, and applied as both pitch and yaw while aiming.
    /// </summary>
    private float Slowly ;
    private Quaternion ATarget ;
    private Transform Cam ;

    private Transform originalLaserMuzzle ;
    private Vector3 VoriginalLaserMuzzle ;
    
    private bool Firing ;
    private bool FiringWait ;
    
    private delegate void LaserMode() ;
    private LaserMode[] RandomMe ;

    public virtual void SetTarget(Transform Targetting)
    {
        Target = Targetting ;
    }

    public ShieldLaser()
    {
        // With these two entries, RandomMode starts a burst about half the time and does nothing
        // otherwise.
        this.RandomMe = new LaserMode[2]{this.Starting,this.DoNothing};
    }
    public virtual void Start ()
    {
        originalPosition = Source.transform.position ;
        originalRotation = Source.transform.rotation ;
        originalLaserMuzzle = LaserMuzzle.transform ;
        originalLaserRecoilAngle = LaserRecoilAngle ;
        VoriginalLaserMuzzle = LaserMuzzle.transform.localScale ;

        SourceBeam.SetPosition (1, Vector3.forward * laserDistance);

        Cam = GameObject.FindGameObjectWithTag("MainCamera").transform ;
        this.SourceBeam.enabled = false ;
        LaserMuzzle.SetActive (false); 
        hitSurface.SetActive(false) ;
        LaserMuzzleSmall.SetActive (false); 
        if (StartAtEarly)
            this.Starting ();
    }

    public virtual void StartRandomise()
    {
        if (this.Parent != null)
        {
            // Nothing is scheduled without a Parent. Once scheduled, a new random choice is made
            // every 20 seconds from now, and a new aim offset every 0.5 seconds.
            InvokeRepeating ("RandomMode", 0, 20); 
            InvokeRepeating ("SlowlyChangeAngle", 0, 0.5f);
        }
    }

    public virtual void DoNothing ()
    {
        
    }
    
    public virtual void RandomMode ()
    {
        this.RandomMe[UnityEngine.Random.Range(0, RandomMe.Length)]();
    }

    public virtual void Starting ()
    {
        if (Parent != null & !FiringWait)
        {
            this.FiringWait = true ;
            this.SourceBeam.enabled = false ;
            // Restores the full offset range, which Update narrows during each burst.
            this.LaserRecoilAngle = originalLaserRecoilAngle ;
            this.StartCoroutine(FiringFunc()); 
        } 
    } 
    public virtual System.Collections.IEnumerator FiringFunc () 
    {

        if (Parent != null)
        {
            Firing = true;
            this.SourceBeam.enabled = true ;
            GetComponent<AudioSource>().clip = FiringSound ; 
            if (Parent != null)
                GetComponent<AudioSource>().Play();
            LaserMuzzle.SetActive(true); 
            LaserMuzzleSmall.SetActive(true); 
        }
        if (Parent != null)
            yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length * 1.2f);
        if (Parent != null)
        {
            LaserMuzzle.SetActive(false); 
            LaserMuzzleSmall.SetActive(false);
            hitSurface.SetActive(false) ;
            this.SourceBeam.enabled = false ;
            GetComponent<AudioSource>().Stop() ;
            Firing = false ;
            // FiringWait is cleared only after this short pause, so Starting calls made during the
            // burst or the pause are ignored.
            yield return new WaitForSeconds(0.1f) ; 
            FiringWait = false ;
        }
    } 
    
    public virtual void SlowlyChangeAngle ()
    {
        this.Slowly = UnityEngine.Random.Range(-LaserRecoilAngle,LaserRecoilAngle) ;
    }

    public virtual void Update ()
    {
        if (Parent != null)
        {
            if (Firing)
            {
                // Pulses the muzzle: it grows by 0.1 per frame on each axis until its x reaches
                // the scale cached in Start, then drops back to 0.1, and the cycle repeats for the
                // whole burst.
                if (LaserMuzzle.transform.localScale.x < VoriginalLaserMuzzle.x)
                {
                    LaserMuzzle.transform.localScale = LaserMuzzle.transform.localScale + new Vector3 (0.1f,0.1f,0.1f) ;
                } 
                if (LaserMuzzle.transform.localScale.x >= VoriginalLaserMuzzle.x)
                {
                    Vector3 scale = LaserMuzzle.transform.localScale ;
                    scale.x = 0.1f ;
                    scale.y = 0.1f ;
                    scale.z = 0.1f ;
                    LaserMuzzle.transform.localScale = scale ;
                }
                // Narrows the random offset range by 0.15 per frame, with a floor of 0.1. From the
                // default of 30, the floor is reached after 200 frames.
                LaserRecoilAngle = LaserRecoilAngle - 0.15f ; 
                if (LaserRecoilAngle <= 0)
                {
                    LaserRecoilAngle = 0.1f ; 
                }
                originalRotation = Source.transform.rotation ;
                this.ATarget = Quaternion.Euler (Slowly,Slowly,0) ;

                if (Target != null)
                {
                    Vector3 direction = Target.position - Source.transform.position ;

                    // Each frame, Source moves a fraction of Time.deltaTime times LaserRecoilSpeed
                    // from its current rotation toward the offset target direction, so a low speed
                    // gives a slow, lagging sweep.
                    Source.transform.rotation = Quaternion.Slerp (originalRotation,Quaternion.LookRotation (direction) * ATarget,
                        Time.deltaTime*LaserRecoilSpeed);
                }
                RaycastHit h = new RaycastHit() ;
                Physics.Raycast (Source.transform.position,Source.transform.forward,out h,Mathf.Infinity,laserlayerMask); 
                   
                if (h.collider != null) 
                {
                    SourceBeam.SetPosition (1, Vector3.forward * h.distance);

                    // One shared timer limits damage to once per 0.25 seconds, whichever Friend or
                    // Enemy collider is hit. Other tags take no damage and do not reset the timer.
                    if (Time.time > lastHitTime + 0.25f) 
                    {
                        if (h.collider.tag == "Friend" || h.collider.tag == "Enemy") {
                            h.collider.SendMessage ("FriendHitboxApplyDamage", damage,SendMessageOptions.DontRequireReceiver); 
                            lastHitTime = Time.time;
                        }
                    }
                    if (hitSurface)
                    {
                        hitSurface.SetActive (true);
                        hitSurface.transform.position = h.point;
                        hitSurface.transform.LookAt (Cam.position);

                    }
                }
                else
                {
                    hitSurface.SetActive(false) ; 
                    SourceBeam.SetPosition (1, Vector3.forward * laserDistance);
                }
            } 
        }
    }
    public virtual void Main(){}
}
