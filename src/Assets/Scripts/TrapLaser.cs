/*
 * Runs a stationary laser trap. Start hides the beam and its effects, and calls FiringFunc if
 * StartAtEarly is set. FiringFunc switches on the beam, the firing sound and the muzzle, and
 * nothing here switches them off again. Update raycasts from Source every frame; while the beam is
 * enabled, it trims the beam to the hit, places effects and damages Friend or Enemy colliders at
 * most once per 0.25 seconds.
 */
using UnityEngine;

[System.Serializable]
public class TrapLaser : MonoBehaviour
{ 
    public float laserDistance  = 10f ;
    public int damage  = 10 ;
    public AudioClip FiringSound ; 
    
    public GameObject Source  ;
    public LineRenderer SourceBeam ;

    public GameObject LaserMuzzleSmall ;
    public GameObject hitSurface ;

    public LayerMask laserlayerMask ;

    public bool StartAtEarly ;
    
    private float lastHitTime;
    private Transform Cam ;
     
    public virtual void Start ()
    {
        
        SourceBeam.SetPosition (1, Vector3.forward * laserDistance);

        Cam = GameObject.FindGameObjectWithTag("MainCamera").transform ;
        this.SourceBeam.enabled = false ; 
        hitSurface.SetActive(false) ;
        LaserMuzzleSmall.SetActive (false);
        if (StartAtEarly)
            FiringFunc ();
    }

    public virtual void FiringFunc () 
    {

        this.SourceBeam.enabled = true ;
        GetComponent<AudioSource>().clip = FiringSound ; 
        GetComponent<AudioSource>().Play();
        LaserMuzzleSmall.SetActive(true); 
    } 

    public virtual void Update ()
    { 
        RaycastHit h = new RaycastHit() ;
        Physics.Raycast (Source.transform.position,Source.transform.forward,out h,Mathf.Infinity,laserlayerMask);

        // While the beam is still off, the else branch resets the beam length and hides the hit
        // effect every frame.
        if (h.collider != null && SourceBeam.enabled) 
        {
            SourceBeam.SetPosition (1, Vector3.forward * h.distance);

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
                // Places the effect 1% of the way from the hit point back toward this object, so
                // it sits just off the surface.
                hitSurface.transform.position = h.point +(GetComponent<Transform>().position-h.point)*0.01f ;
                hitSurface.transform.LookAt (Cam.position);
                LaserMuzzleSmall.transform.LookAt (Cam.position) ;
                // The range is -180 to 359 degrees. The same roll is applied to both the hit
                // effect and the muzzle, so both get a fresh random spin every frame.
                int spin = UnityEngine.Random.Range (-180,360) ;
                hitSurface.transform.Rotate(hitSurface.transform.eulerAngles.x,hitSurface.transform.eulerAngles.y,spin)  ;
                LaserMuzzleSmall.transform.Rotate (LaserMuzzleSmall.transform.eulerAngles.x,LaserMuzzleSmall.transform.eulerAngles.y,spin) ;

            }
        }
        else
        {
            hitSurface.SetActive(false) ; 
            SourceBeam.SetPosition (1, Vector3.forward * laserDistance);
        }
    }
    public virtual void Main(){}
}  
