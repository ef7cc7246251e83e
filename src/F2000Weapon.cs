/*
 * Runs a character's weapon set from a list of weapon definitions: it copies the active entry's
 * settings into its own fields and drives firing, reloading, swapping and the laser beam through
 * the Animation on Actor. Awake loads the saved weapon index and per-weapon ammo, then Start runs
 * the swap coroutine and fills the clip. Fire starts FireOneShot, and an empty clip leads to
 * Reload. ShootAlready is the shared gate that blocks shots during the fire-rate delay and during
 * reloads. SpawnBullet stores the latest aim hit, which Update uses to steer the laser. LateUpdate
 * watches ammo: when it runs dry it switches once to weapon 0, and when weapon 0 runs dry it
 * triggers the "BulletGone" relay once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class F2000Weapon : MonoBehaviour
{
	/// <summary>
	/// Index into Weapons of the active entry; every per-frame method reads Weapons through it, so
	/// it must stay within the array.
	/// </summary>
	public int UseWhichWeapon;
	public WeaponList[] Weapons;
	public GameObject Actor;
	public Transform UpperBone;
	public GameObject BulletSpawnPos;
	/// <summary>
	/// The hidden fields below are copies of the active WeaponList entry, overwritten on every
	/// swap; LateUpdate also re-copies Recoil and CanCoverShoot each frame.
	/// </summary>
	[HideInInspector]
	public bool Semiauto;
	[HideInInspector]
	public bool SpreadGun;
	[HideInInspector]
	public float damage = 15;
	[HideInInspector]
	public float Force = 100;
	[HideInInspector]
	public string AimingAnimation = "AimIdle";
	[HideInInspector]
	public string CoverShotAnimation = "Cover_Crouch_R_blind_shoot";
	[HideInInspector]
	public string AimShootingAnimation = "AimShoot";
	[HideInInspector]
	public string ReloadAnimation = "Reload";
	[HideInInspector]
	public AudioClip ShootingSound;
	[HideInInspector]
	public AudioClip ReloadSound;
	[HideInInspector]
	public float fireRate = 0.1f;
	[HideInInspector]
	public int bulletsPerClip = 30;
	/// <summary>
	/// Multiplied by bulletsPerClip into the int totalBullets: 30 × 9999999 = 299,999,970 fits, but
	/// with this clips value a clip larger than 214 would exceed int range.
	/// </summary>
	[HideInInspector]
	public int clips = 9999999;
	[HideInInspector]
	public Transform spawnPoint;
	[HideInInspector]
	public GameObject Muzzle;
	[HideInInspector]
	public bool CanCoverShoot = true;
	[HideInInspector]
	public float Recoil = 10;
    /// <summary>
    /// Passed to each spawned bullet as its range; the laser beam is drawn at half this length when
    /// nothing is hit.
    /// </summary>
    public float BulletDist = 10;
	public string SwapAnimation = "Reload";
	
	/// <summary>
	/// Rounds in the current clip; totalBullets is the reserve outside it, and reloads move rounds
	/// from the reserve into the clip.
	/// </summary>
	public int bulletsLeft;
	public int totalBullets;
	/// <summary>
	/// True from a shot until fireRate elapses and for the whole reload animation; Fire and Reload
	/// both refuse to act while it is set.
	/// </summary>
	[HideInInspector]
	public bool ShootAlready;

	/// <summary>
	/// Selects the cover shot over the aim shot and decides whether swaps restart a cover pose or
	/// the aiming loop.
	/// </summary>
	[HideInInspector]
	public bool Cover;
	
	/// <summary>
	/// Direction from BulletSpawnPos to the last hit point, set by SpawnBullet; Update turns the
	/// laser source toward it.
	/// </summary>
	private Vector3 TargetDir;
	/// <summary>
	/// Latch set to 0 once the game-over relay has started, so it starts only once.
	/// </summary>
	private int CanCallGameOver = 1;
	/// <summary>
	/// True when the fallback weapon 0 is active, so running dry ends the game instead of switching
	/// weapons.
	/// </summary>
	private bool MainBulletDepleted = false;
	/// <summary>
	/// Latch that lets LateUpdate start ChangeToPistol once; ChangeWeapon sets it back to 1.
	/// </summary>
	private int CanChangeToPistol = 1;
	
	private RaycastHit vhit;
	
	/// <summary>
	/// True while the looping laser sound is not playing; FireOneShot starts the loop once, and
	/// each laser shutdown sets this back to true.
	/// </summary>
	private bool audloop = true;
	
    /// <summary>
    /// Preferences must be read here, before Start copies the selected entry, so that the saved
    /// index and ammo take effect.
    /// </summary>
    public void Awake()
    {
    	PlayerPrefExecute();
    	if (spawnPoint == null)
			spawnPoint = transform;
    }
    
    /// <summary>
    /// Reads "SelectWeapon" and one key per weapon, WeaponNaming followed by "Ammo". A missing key
    /// keeps the inspector value.
    /// </summary>
    public void PlayerPrefExecute()
    {
    	if (PlayerPrefs.HasKey ("SelectWeapon"))
			UseWhichWeapon = PlayerPrefs.GetInt("SelectWeapon");
		else
			print("Player Preference Not Found. Use default Weapon");
			
		foreach (WeaponList WpnRound in Weapons)
		{
			if (PlayerPrefs.HasKey(WpnRound.WeaponNaming + "Ammo"))
				WpnRound.clips = PlayerPrefs.GetInt(WpnRound.WeaponNaming + "Ammo");
			else
				print("Player Preference Ammo Not Found for "+WpnRound.WeaponNaming+". Use default Ammo");	
		}
		
		// Only the weapon selected at load gets this setup: its muzzle's scale is saved as the
		// pulse target, its beam is set to half of BulletDist (10 gives 5 units) and all its laser
		// parts are hidden.
		if (Weapons[UseWhichWeapon].LaserGun)
		{
			Weapons[UseWhichWeapon].ForLaser.VoriginalLaserMuzzle = Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.transform.localScale;
			Weapons[UseWhichWeapon].ForLaser.SourceBeam.SetPosition(1, Vector3.forward*BulletDist*0.5f);
			Weapons[UseWhichWeapon].ForLaser.SourceBeam.enabled = false;
			Weapons[UseWhichWeapon].ForLaser.Effect.SetActive(false);
			Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.SetActive(false);
			Weapons[UseWhichWeapon].ForLaser.hitSurface.SetActive(false);
		}
    }
	
    /// <summary>
    /// Copies the entry's settings and plays the swap animation. It waits half the clip length
    /// before switching the visible models, so the model change happens mid-animation.
    /// </summary>
    public IEnumerator Selectweaponise()
	{
		if (Weapons[UseWhichWeapon]!=null)
		{
			var a = Weapons[UseWhichWeapon];
			
			Semiauto = a.Semiauto;
			SpreadGun = a.SpreadGun;
			
			damage = a.damage;
			Force = a.Force;
			
			AimingAnimation = a.AimingAnimation;
			CoverShotAnimation = a.CoverShotAnimation;
			AimShootingAnimation = a.AimShootingAnimation;
			ReloadAnimation = a.ReloadAnimation;
			
			ShootingSound = a.ShootingSound;
			ReloadSound = a.ReloadSound;
			
			fireRate = a.fireRate;
			
			bulletsPerClip = a.bulletsPerClip;
			clips = a.clips;
			
			spawnPoint = a.spawnPoint;
			Muzzle = a.Muzzle;
			
			Recoil = a.Recoil;

			AnimationStatusUpdate();
			Actor.GetComponent<Animation>().CrossFade(SwapAnimation);
			yield return new WaitForSeconds (Actor.GetComponent<Animation>()[SwapAnimation].length *0.5f);
		
			for (var num=0;num<Weapons.Length;++num)
			{
				if (num == UseWhichWeapon)
					Weapons[num].Weapon.SetActive(true);
				else
					Weapons[num].Weapon.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// StartCoroutine runs Selectweaponise synchronously up to its first yield, so bulletsPerClip
	/// and clips already hold the selected weapon's values when the counts below are computed.
	/// </summary>
	public void Start()
	{
		StartCoroutine(Selectweaponise());
		
		bulletsLeft = bulletsPerClip;
		totalBullets = bulletsPerClip * clips;
	}
	
	/// <summary>
	/// Sets up the layers: swap 7, reload 6, aim shot 5, aiming 4, cover shot 3. Higher layers
	/// override lower ones, and the mixing transform limits the blended clips to UpperBone's
	/// hierarchy. This must be re-run after each swap because the animation names change.
	/// </summary>
	public void AnimationStatusUpdate()
	{
		Actor.GetComponent<Animation>()[SwapAnimation].weight = 200;
		Actor.GetComponent<Animation>()[SwapAnimation].wrapMode = WrapMode.Once;
		Actor.GetComponent<Animation>()[SwapAnimation].layer = 7;
		Actor.GetComponent<Animation>()[SwapAnimation].blendMode = AnimationBlendMode.Blend;
		Actor.GetComponent<Animation>()[SwapAnimation].AddMixingTransform(UpperBone);
		Actor.GetComponent<Animation>()[AimShootingAnimation].weight = 200;
		Actor.GetComponent<Animation>()[AimShootingAnimation].wrapMode = WrapMode.Default;
		Actor.GetComponent<Animation>()[AimShootingAnimation].layer = 5;
		Actor.GetComponent<Animation>()[AimShootingAnimation].blendMode = AnimationBlendMode.Blend;
		Actor.GetComponent<Animation>()[AimShootingAnimation].AddMixingTransform(UpperBone);
		Actor.GetComponent<Animation>()[CoverShotAnimation].layer = 3;
		Actor.GetComponent<Animation>()[AimingAnimation].layer = 4;
		Actor.GetComponent<Animation>()[ReloadAnimation].weight = 200;
		Actor.GetComponent<Animation>()[ReloadAnimation].wrapMode = WrapMode.Once;
		Actor.GetComponent<Animation>()[ReloadAnimation].layer = 6;
		Actor.GetComponent<Animation>()[ReloadAnimation].blendMode = AnimationBlendMode.Blend;
		Actor.GetComponent<Animation>()[ReloadAnimation].AddMixingTransform(UpperBone);
	}
	
	/// <summary>
	/// Does nothing while the gate is closed or the clip is empty. The coroutine runs synchronously
	/// up to its wait before the gate is set here, and it opens the gate only after fireRate.
	/// </summary>
	public void Fire () 
	{
		if (!ShootAlready)
		{
			if (bulletsLeft != 0)
			{
				StartCoroutine(FireOneShot());
				ShootAlready = true;
				if (GameObject.Find("ReloadUI"))
					GameObject.Find("ReloadUI").GetComponent<ReloadGUI>().TextUpdate();
			}
		}
    }
    
    /// <summary>
    /// Plays the shot animation, spawns a muzzle flash, takes one round and holds the gate for
    /// fireRate. It then starts Reload if that was the last round.
    /// </summary>
    public IEnumerator FireOneShot()
	{	
		if (bulletsLeft == 0)
			yield break;
			
		ShootingAnimation();
		
		GameObject Muzzle = Instantiate(this.Muzzle, spawnPoint.position, spawnPoint.rotation) as GameObject;
	 	// Integer spin in [-360, 360): for example, 200 turns the flash 2° on x and 200° on z.
	 	// Parenting the flash to spawnPoint makes it follow the barrel.
	 	int spin = Random.Range(-360,360);
	 	Muzzle.transform.Rotate(0,spin*.01f,spin);
		
		Muzzle.transform.parent = spawnPoint;
		if (!Weapons[UseWhichWeapon].LaserGun)
			GetComponent<AudioSource>().PlayOneShot(ShootingSound,AudioListener.volume);
		
		// We fired one in the clip, minus one from the amount of bullets in the clip
		bulletsLeft--;
		
		// Laser weapons use one looping clip instead of a one-shot sound per round. The audloop
		// flag keeps the loop from being restarted on every shot.
		if (Weapons[UseWhichWeapon].LaserGun)
		{
			Weapons[UseWhichWeapon].ForLaser.Firing = true;
			Weapons[UseWhichWeapon].ForLaser.SourceBeam.enabled = true;
			Weapons[UseWhichWeapon].ForLaser.Effect.SetActive(true);
			if (audloop)
			{
				GetComponent<AudioSource>().clip = ShootingSound;
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().Play();
				audloop = false;
			}
				
			Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.SetActive(true);
		}
		
		yield return new WaitForSeconds (fireRate);
		ShootAlready = false;
		
		if (bulletsLeft == 0)
			StartCoroutine(Reload());
	}
	
	/// <summary>
	/// Runs only when the clip is not full, the gate is open and reserve rounds remain. Rounds are
	/// moved at once, and the gate stays closed for the length of the reload animation.
	/// </summary>
	public IEnumerator Reload () 
	{
	    if (bulletsLeft != bulletsPerClip && !ShootAlready && totalBullets != 0)
	    {
	    	if (Weapons[UseWhichWeapon].LaserGun)
			{
				Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.SetActive(false);
				Weapons[UseWhichWeapon].ForLaser.hitSurface.SetActive(false);
				Weapons[UseWhichWeapon].ForLaser.SourceBeam.enabled = false;
				Weapons[UseWhichWeapon].ForLaser.Effect.SetActive(false);
				GetComponent<AudioSource>().Stop();
				Weapons[UseWhichWeapon].ForLaser.Firing = false;
				audloop = true;
			}		
	    
			ShootAlready = true;
			
			int addedBullets;
			// Example: a clip of 30 with 4 left and a reserve of 10 gives 26 needed, capped to 10.
			// That leaves 14 in the clip and 0 in reserve.
			addedBullets = bulletsPerClip - bulletsLeft; // either take all bullets left (maybe 0) or the rest to fill the magazine
			if (addedBullets > totalBullets)
				addedBullets = totalBullets;
			bulletsLeft += addedBullets;
			totalBullets -= addedBullets;
			Actor.GetComponent<Animation>().CrossFade(ReloadAnimation);
			GetComponent<AudioSource>().PlayOneShot(ReloadSound);
			yield return new WaitForSeconds(Actor.GetComponent<Animation>()[ReloadAnimation].length);
		
			Baca();
			ShootAlready = false;
		}
	}
	
	/// <summary>
	/// Refreshes the ammo text only when a "ReloadUI" object exists.
	/// </summary>
	public void Baca()
	{
		if (GameObject.Find ("ReloadUI") != null)
			GameObject.Find ("ReloadUI").GetComponent<ReloadGUI>().TextUpdate();
	}
	
	/// <summary>
	/// In cover with a weapon that cannot cover-shoot, no animation plays, but FireOneShot still
	/// fires the round. Stopping before playing restarts the clip from its start on each shot.
	/// </summary>
	public void ShootingAnimation ()
	{
		if (Cover == true)
		{
			if (!Weapons[UseWhichWeapon].CanCoverShoot)
				return;
			Actor.GetComponent<Animation>()[CoverShotAnimation].wrapMode = WrapMode.Default;
			Actor.GetComponent<Animation>().Stop(CoverShotAnimation);
			Actor.GetComponent<Animation>().Play(CoverShotAnimation);
		}
		
		else
		{
			Actor.GetComponent<Animation>().Stop(AimShootingAnimation);
			Actor.GetComponent<Animation>().Play(AimShootingAnimation);
		}
	}
	
	/// <summary>
	/// Turns off every laser part and the looping sound, and resets audloop so the next shot
	/// restarts the loop.
	/// </summary>
	public void ForceStopLaser()
	{
			if (Weapons[UseWhichWeapon].LaserGun)
			{
				Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.SetActive(false);
				Weapons[UseWhichWeapon].ForLaser.hitSurface.SetActive(false);
				Weapons[UseWhichWeapon].ForLaser.SourceBeam.enabled = false;
				Weapons[UseWhichWeapon].ForLaser.Effect.SetActive(false);
				GetComponent<AudioSource>().Stop();
				Weapons[UseWhichWeapon].ForLaser.Firing = false;
				audloop = true;
			}		
	}
	
	
	/// <summary>
	/// Forced switch to weapon 0 when ammo runs out. It refills weapon 0 to bulletsPerClip × clips
	/// and sets MainBulletDepleted, so the next time ammo runs dry the game-over path runs instead.
	/// </summary>
	public IEnumerator ChangeToPistol()
	{
		if (Weapons[UseWhichWeapon].LaserGun)
		{
				Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.SetActive(false);
				Weapons[UseWhichWeapon].ForLaser.hitSurface.SetActive(false);
				Weapons[UseWhichWeapon].ForLaser.SourceBeam.enabled = false;
				Weapons[UseWhichWeapon].ForLaser.Effect.SetActive(false);
				GetComponent<AudioSource>().Stop();
				Weapons[UseWhichWeapon].ForLaser.Firing = false;
				audloop = true;
		}	
		
		
		var x = Weapons[0];
		
		UseWhichWeapon = 0;
		
		Semiauto = x.Semiauto;
		SpreadGun = x.SpreadGun;
		
		damage = x.damage;
		Force = x.Force;
		
		AimingAnimation = x.AimingAnimation;
		CoverShotAnimation = x.CoverShotAnimation;
		AimShootingAnimation = x.AimShootingAnimation;
		ReloadAnimation = x.ReloadAnimation;
		
		ShootingSound = x.ShootingSound;
		ReloadSound = x.ReloadSound;
		
		fireRate = x.fireRate;
		
		bulletsPerClip = x.bulletsPerClip;
		clips = x.clips;
		
		spawnPoint = x.spawnPoint;
		Muzzle = x.Muzzle;
		
		Recoil = x.Recoil;

		AnimationStatusUpdate();
		Actor.GetComponent<Animation>().CrossFade(SwapAnimation);
		yield return new WaitForSeconds (Actor.GetComponent<Animation>()[SwapAnimation].length *0.5f);
		
		for (var num=0;num<Weapons.Length;++num)
		{
			if (num == UseWhichWeapon)
				Weapons[num].Weapon.SetActive(true);
			else
				Weapons[num].Weapon.SetActive(false);
		}
		
		// Needs an object tagged "AnimationData". Each active cover flag replaces the cover shot
		// with that weapon's entry, so if several flags are set, the last matching check wins.
		var AnimDat = GameObject.FindGameObjectWithTag("AnimationData").GetComponent<PlayerAnimationData>();
		
		
		if (AnimDat.OnCoverR == true)
		{
			CoverShotAnimation = AnimDat.CoverR_Shot[UseWhichWeapon];
			if (Cover)
				AnimDat.CoverR();
		}
		if (AnimDat.OnCoverL == true)
		{
			CoverShotAnimation = AnimDat.CoverL_Shot[UseWhichWeapon];
			if (Cover)
				AnimDat.CoverL();
		}
		
		if (AnimDat.OnCrouchCoverR == true)
		{
			CoverShotAnimation = AnimDat.CrouchCoverR_Shot[UseWhichWeapon];
			if (Cover)
				AnimDat.CrouchCoverR();
		}
		
		if (AnimDat.OnCrouchCoverL == true)
		{
			CoverShotAnimation = AnimDat.CrouchCoverL_Shot[UseWhichWeapon];
			if (Cover)
				AnimDat.CrouchCoverL();
		}
		
		bulletsLeft = bulletsPerClip;
		totalBullets = bulletsPerClip * clips;
		
		MainBulletDepleted = true;
		
		
		// Run again because CoverShotAnimation may have changed above and needs its layer set.
		AnimationStatusUpdate();
		if (!Cover)
		{
			ActorAimingAnimation();
			ActorAimingAnimationLayer();
		}
	}
	
	/// <summary>
	/// Runs after Update, so the ammo checks see the counts left by this frame's shots and reloads.
	/// </summary>
	public void LateUpdate()
	{
		if (Weapons[UseWhichWeapon].CanCoverShoot == false)
			CanCoverShoot = false;
		else
			CanCoverShoot = true;
			
			
		Recoil = Weapons[UseWhichWeapon].Recoil;
		
		// Both counts are empty only after the last reload is used up. The two latches make the
		// weapon switch and the relay each start once.
		if (totalBullets <= 0 && bulletsLeft == 0)
		{
			if (!MainBulletDepleted)
			{
				if (CanChangeToPistol == 1)
				{
					StartCoroutine(ChangeToPistol());
					CanChangeToPistol = 0;
				}
			}
			else
			{
				if (CanCallGameOver == 1)
				{
					print("GameOver");
					if (GameObject.Find("BulletGone") != null)
					{
						StartCoroutine(GameObject.Find("BulletGone").GetComponent<Logic_Relay>().Trigger());
						CanCallGameOver = 0;
					}
				}
			}
		}
		
		// Stops a cover shot clip that would otherwise keep playing on an empty clip.
		if (bulletsLeft == 0)
			Actor.GetComponent<Animation>().Stop(CoverShotAnimation);
	}
    
	/// <summary>
	/// For laser weapons, releasing the left mouse button shuts the beam down. While it fires, the
	/// muzzle pulses and the beam is aimed and stretched to the last hit.
	/// </summary>
	public void Update()
	{

		if (Weapons[UseWhichWeapon].LaserGun)
		{
			if (Input.GetMouseButtonUp(0))
			{
				Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.SetActive(false);
				Weapons[UseWhichWeapon].ForLaser.hitSurface.SetActive(false);
				Weapons[UseWhichWeapon].ForLaser.SourceBeam.enabled = false;
				Weapons[UseWhichWeapon].ForLaser.Effect.SetActive(false);
				GetComponent<AudioSource>().Stop();
				Weapons[UseWhichWeapon].ForLaser.Firing = false;
				audloop = true;
			}
				
						
			if (Weapons[UseWhichWeapon].ForLaser.Firing)
			{
				// Grows by 0.1 per frame until it reaches the saved x scale, then drops back to
				// 0.1. For example, with a saved scale of 1, it cycles 0.1, 0.2 … 1, then 0.1.
				if (Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.transform.localScale.x < Weapons[UseWhichWeapon].ForLaser.VoriginalLaserMuzzle.x)
					Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.transform.localScale += new Vector3(0.1f,0.1f,0.1f);
				if (Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.transform.localScale.x >= Weapons[UseWhichWeapon].ForLaser.VoriginalLaserMuzzle.x)
				{
					Vector3 scale = Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.transform.localScale;
					scale.x = 0.1f;	
					scale.y = 0.1f;	
					scale.z = 0.1f;	
					Weapons[UseWhichWeapon].ForLaser.LaserMuzzle.transform.localScale = scale;
				}
				
				// A Slerp factor of deltaTime × 19 moves about 32% of the remaining angle per
				// frame at 60 fps.
				Weapons[UseWhichWeapon].ForLaser.Source.transform.rotation = Quaternion.Slerp(Weapons[UseWhichWeapon].ForLaser.Source.transform.rotation, Quaternion.LookRotation(TargetDir), Time.deltaTime * 19);
				if (vhit.collider != null)
				{
					// The beam ends at 80% of the hit distance. The hit marker is placed 1% of the
					// way from the hit point back toward this object, so it sits just off the
					// surface.
					Weapons[UseWhichWeapon].ForLaser.SourceBeam.SetPosition(1, Vector3.forward*vhit.distance*0.8f);
					if (Weapons[UseWhichWeapon].ForLaser.hitSurface)
					{
						Weapons[UseWhichWeapon].ForLaser.hitSurface.SetActive(true);
						Weapons[UseWhichWeapon].ForLaser.hitSurface.transform.position = vhit.point + ((transform.position - vhit.point) * 0.01f);
					}
				}
				else
				{
					Weapons[UseWhichWeapon].ForLaser.hitSurface.SetActive(false);
					Weapons[UseWhichWeapon].ForLaser.SourceBeam.SetPosition(1, Vector3.forward*BulletDist*0.5f);
				}
			}
		}
		// Keeps the shared bullet origin at the active weapon's barrel each frame; SpawnBullet
		// aims from it.
		BulletSpawnPos.transform.position = Weapons[UseWhichWeapon].spawnPoint.position;
	}
	
	/// <summary>
	/// Records the hit for the laser's aim and beam length. A projectile is created only for
	/// weapons flagged isSpawnBullet.
	/// </summary>
	public void SpawnBullet(RaycastHit hit)
	{
		vhit = hit;
		//convert targetVector point to vector3
		TargetDir = hit.point - BulletSpawnPos.transform.position;

		if (Weapons[UseWhichWeapon].isSpawnBullet)
		{
			GameObject bullet = (GameObject)Instantiate(Weapons[UseWhichWeapon].bulletPrefab, BulletSpawnPos.transform.position, Quaternion.LookRotation(TargetDir));
			bullet.GetComponent<SimpleBullet>().dist = BulletDist;
		}
    }
	
    public void ActorAimingAnimation ()
	{
		Actor.GetComponent<Animation>()[AimingAnimation].wrapMode = WrapMode.Loop;
		Actor.GetComponent<Animation>().CrossFade(AimingAnimation);
	}
	
	public void ActorAimingAnimationStop ()
	{
		Actor.GetComponent<Animation>().Stop(AimingAnimation);
	}
	
	/// <summary>
	/// Moves aiming to layer 2, below the cover shot's layer 3. This overrides the layer 4 that
	/// AnimationStatusUpdate sets.
	/// </summary>
	public void ActorAimingAnimationLayer ()
	{
		Actor.GetComponent<Animation>()[AimingAnimation].layer = 2;
	}
   
    /// <summary>
    /// Switches to any index with the same copy, swap and cover refresh as ChangeToPistol, and
    /// refills the new weapon to a full clip plus reserve. Choosing index 0 marks it as the last
    /// weapon, and the pistol latch is reset so a later run on empty can switch again.
    /// </summary>
    public IEnumerator ChangeWeapon(int WeaponNum)
    {
		var a = Weapons[WeaponNum];
		
		UseWhichWeapon = WeaponNum;
		
		Semiauto = a.Semiauto;
		SpreadGun = a.SpreadGun;
		
		damage = a.damage;
		Force = a.Force;
		
		AimingAnimation = a.AimingAnimation;
		CoverShotAnimation = a.CoverShotAnimation;
		AimShootingAnimation = a.AimShootingAnimation;
		ReloadAnimation = a.ReloadAnimation;
		
		ShootingSound = a.ShootingSound;
		ReloadSound = a.ReloadSound;
		
		fireRate = a.fireRate;
		
		bulletsPerClip = a.bulletsPerClip;
		clips = a.clips;
		
		spawnPoint = a.spawnPoint;
		Muzzle = a.Muzzle;
		
		Recoil = a.Recoil;

		AnimationStatusUpdate();
		Actor.GetComponent<Animation>().CrossFade(SwapAnimation);
		yield return new WaitForSeconds (Actor.GetComponent<Animation>()[SwapAnimation].length *0.5f);
		
		for (var num=0;num<Weapons.Length;++num)
		{
			if (num == UseWhichWeapon)
				Weapons[num].Weapon.SetActive(true);
			else
				Weapons[num].Weapon.SetActive(false);
		}
		
		var AnimDat = GameObject.FindGameObjectWithTag("AnimationData").GetComponent<PlayerAnimationData>();
		
		
		if (AnimDat.OnCoverR == true)
		{
			CoverShotAnimation = AnimDat.CoverR_Shot[UseWhichWeapon];
			if (Cover)
				AnimDat.CoverR();
		}
		if (AnimDat.OnCoverL == true)
		{
			CoverShotAnimation = AnimDat.CoverL_Shot[UseWhichWeapon];
			if (Cover)
				AnimDat.CoverL();
		}
		
		if (AnimDat.OnCrouchCoverR == true)
		{
			CoverShotAnimation = AnimDat.CrouchCoverR_Shot[UseWhichWeapon];
			if (Cover)
				AnimDat.CrouchCoverR();
		}
		
		if (AnimDat.OnCrouchCoverL == true)
		{
			CoverShotAnimation = AnimDat.CrouchCoverL_Shot[UseWhichWeapon];
			if (Cover)
				AnimDat.CrouchCoverL();
		}
		
		bulletsLeft = bulletsPerClip;
		totalBullets = bulletsPerClip * clips;
		
		MainBulletDepleted = WeaponNum == 0;
		CanChangeToPistol = 1;
		
		
		AnimationStatusUpdate();
		if (!Cover)
		{
			ActorAimingAnimation();
			ActorAimingAnimationLayer();
		}
    }
}
