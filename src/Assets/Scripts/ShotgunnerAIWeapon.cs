/*
 * Fires a five-pellet shotgun blast for an AI actor, with per-clip ammunition and reloads. FireME
 * aims spawnPoint at the given point and starts FireOneShot unless a shot or reload is already
 * under way; ShootAlready is the lock they share. FireOneShot plays the upper-body AimShoot
 * animation, spawns the muzzle flash and pellets, and raycasts each pellet for hit effects and
 * damage. It then waits before clearing the lock, and starts Reload once the clip is empty.
 */
using UnityEngine;

[System.Serializable]
[UnityEngine.RequireComponent(typeof(AudioSource))]
public class ShotgunnerAIWeapon : MonoBehaviour
{
    public GameObject Actor ;

    public string[] TargetTagsForBlood = {"Enemy", "Friend"};
    
    public GameObject bulletPrefab;
    
    public AudioClip ShootingSound; 
    public AudioClip ReloadSound;

    public float range = 100.0f;
    public float fireRate = 1.0f;
    public float force = 20.0f;
    public float damage = 10.0f;

    public int  bulletsPerClip = 8;
    public int  clips = 9999999;
    public float reloadTime = 2.5f;

    public float Recoil = 5;

    public float initialSpeed = 100.0f;

    public Transform hitParticles;
    public Transform BloodhitParticles;
    public Transform spawnPoint;
    
    public GameObject  MuzzleA ;
    
    private int bulletsLeft;

    public Transform UpperBone;
    
    private bool  ShootAlready ;

    public virtual void Awake()
    {
        // Without an assigned spawnPoint, shots come from this object's own transform.
        if (spawnPoint == null)
            spawnPoint = transform;
    }

    public virtual void Start()
    {
        this.bulletsLeft = bulletsPerClip;
    }

    public virtual void FireME (Vector3 target)
    {
        if (this.bulletsLeft == 0)
            return;
        if (!this.ShootAlready && this.bulletsLeft != 0)
        {
            spawnPoint.LookAt(target) ;
            this.StartCoroutine(FireOneShot());  

            // This is set after StartCoroutine returns, which is still before the coroutine's
            // first wait, so the lock holds for the whole shot.
            this.ShootAlready =true; 
        } 
    }

    public virtual System.Collections.IEnumerator FireOneShot ()
    {
        Actor.GetComponent<Animation>()["AimShoot"].weight = 0.5f ;
        Actor.GetComponent<Animation>()["AimShoot"].wrapMode = WrapMode.Once;
        Actor.GetComponent<Animation>()["AimShoot"].layer = 2 ;
        Actor.GetComponent<Animation>()["AimShoot"].blendMode = AnimationBlendMode.Blend;
        Actor.GetComponent<Animation>()["AimShoot"].AddMixingTransform (UpperBone); 
        Actor.GetComponent<Animation>().Play("AimShoot") ;
        
        GameObject Muzzle = Instantiate (MuzzleA,spawnPoint.position,spawnPoint.rotation) as GameObject ;
        // Integer Range excludes its maximum, so the flash gets a roll from -360 to 359 degrees
        // and a yaw of one hundredth of that.
        int spin = UnityEngine.Random.Range (-360,360) ; 
        Muzzle.transform.Rotate (0,spin*0.01f,spin) ;
        Muzzle.transform.parent = spawnPoint ; 
          
        GetComponent<AudioSource>().PlayOneShot (ShootingSound, AudioListener.volume);
        
         for (int i = 0; i < 5; i++)
        {
            var coneRandomRotation = Quaternion.Euler(Random.Range(-Recoil,Recoil),Random.Range(-Recoil,Recoil), 0);
            // Each ray's spread comes from offsets of up to Recoil against a forward part of
            // initialSpeed; with the defaults of 5 and 100, that is at most about 2.9 degrees per
            // axis. The direction is not normalized, so the force below scales with initialSpeed:
            // 20 times 100 times 0.01 gives about 20.
            Vector3 direction = spawnPoint.transform.TransformDirection(Random.Range(-Recoil,Recoil),Random.Range(-Recoil,Recoil), initialSpeed);
            
            // The visible pellet uses its own random rotation, separate from the ray that decides
            // hits.
            GameObject go = Instantiate(bulletPrefab, spawnPoint.position, spawnPoint.rotation * coneRandomRotation) as GameObject;

            RaycastHit hit = new RaycastHit () ;
             
            // The ray is cast from this object's position rather than spawnPoint, up to range.
            if (Physics.Raycast (transform.position, direction, out hit, range))  
            {
                if (hit.rigidbody)
                    hit.rigidbody.AddForceAtPosition (force*direction*0.01f,hit.point); 
                
                // Blood appears if the tag matches any listed tag. Smoke, parented to the hit
                // object, appears only once the last tag fails to match. With an empty list,
                // neither appears.
                for (int i2 = 0; i2 < TargetTagsForBlood.Length; i2++)
                {
                    if (hit.collider.tag == TargetTagsForBlood[i2])
                    {
                        Transform HitBlood = Instantiate (BloodhitParticles) ;
                        HitBlood.transform.position = hit.point ; 
                        HitBlood.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
                        break;
                    } else if (i2 == TargetTagsForBlood.Length - 1)
                    {
                        Transform HitSmoke = Instantiate (hitParticles) ;
                        HitSmoke.transform.position = hit.point ; 
                        HitSmoke.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
                        HitSmoke.parent = hit.transform;
                    }
                }
                // Every hit collider gets the damage message, whether it is tagged or not.
                hit.collider.SendMessage("FriendHitboxApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                
            } 
        }
        // A whole five-pellet blast uses one round from the clip.
        this.bulletsLeft--;
        
        // The time between shots is the AimShoot length scaled by fireRate.
        yield return new WaitForSeconds (Actor.GetComponent<Animation>()["AimShoot"].length*fireRate);
        this.ShootAlready = false;

        if (this.bulletsLeft == 0)
            this.StartCoroutine( Reload ()) ;
    }
    
    public virtual System.Collections.IEnumerator Reload ()
    {
        this.ShootAlready = true;
        Actor.GetComponent<Animation>()["Reload"].weight = 0.5f ;
        Actor.GetComponent<Animation>()["Reload"].wrapMode = WrapMode.Once;
        Actor.GetComponent<Animation>()["Reload"].layer = 3 ;
        Actor.GetComponent<Animation>()["Reload"].blendMode = AnimationBlendMode.Blend;
        Actor.GetComponent<Animation>()["Reload"].AddMixingTransform (UpperBone); 
        Actor.GetComponent<Animation>().CrossFade("Reload") ;
        
        GetComponent<AudioSource>().PlayOneShot (ReloadSound) ;

        yield return new WaitForSeconds (Actor.GetComponent<Animation>()["Reload"].length); 

        // With no clips left, the lock set at the start of Reload stays on and the weapon never
        // fires again.
        if (this.clips > 0)
        {
            this.ShootAlready =false;
            this.clips--;
            this.bulletsLeft = this.bulletsPerClip;
        }
    }
    
    public virtual void Main(){}
} 
