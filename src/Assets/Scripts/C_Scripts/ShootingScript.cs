/*
 * Turns mouse input into hitscan shots for a player weapon whose state lives in an F2000Weapon
 * component found by tag. LateUpdate checks WarmUp, the action script's safety flag, the pause
 * state, the weapon's ShootAlready flag and its bullet count. It then sets the F and R flags and
 * calls FiringData or FireNow, which read those flags to decide whether a call only moves the aim
 * or also casts a bullet ray. FireNow keeps its aim between calls in rayB, aimPoint and
 * screenPosA, and HitEffect applies damage, effects and physics force to whatever a bullet ray
 * struck. Starting runs one aiming pass, then waits 0.6 seconds before clearing WarmUp, which lets
 * LateUpdate read input.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShootingScript : MonoBehaviour {


	/// <summary>
	/// When true, Start picks the cover shot clip and runs Starting; otherwise WarmUp keeps its
	/// inspector value until Enablewarmup or Disablewarmup changes it.
	/// </summary>
	public bool OnStartPlay = false; // execute on play
	public ActionPos ActionScript;
	private F2000Weapon F2000Script;
	public LayerMask BulletlayerMask; // Select layermask for those can be hitted by bullet. Such as flesh , baloon
	public LayerMask AllowableArealayerMask;// Select layermask for those can allow raycast detects
	/// <summary>
	/// Scatter radius in screen pixels around the aim point for each bullet ray; LateUpdate
	/// overwrites it every frame while in cover (50) or aiming (the weapon's value).
	/// </summary>
	public float Recoil = 10.0f;
	public bool WarmUp = true;
	private float damage;
	private float Force;
	/// <summary>
	/// F and R together pick FireNow's mode: F false fires from the first raycast block, F and R
	/// both true fire from the second block at the stored screen position, and F true with R false
	/// only refreshes the aim.
	/// </summary>
	private bool R;
	private bool F;
	private PauseControl PauseStatus;
	private Ray rayA;
	/// <summary>
	/// Last mouse ray; it is not refreshed while R is true, so pressing the on-screen fire texture
	/// does not drag the aim onto it.
	/// </summary>
	private Ray rayB;
	private Vector3 rayD;
	private Vector3 aimPoint;
	private Vector3 screenPos;
	/// <summary>
	/// Screen position of aimPoint, written at the end of FireNow, so a shot in the following call
	/// aims where this call's mouse ray landed.
	/// </summary>
	private Vector3 screenPosA;
	private RaycastHit hit;
    private RaycastHit Sechit;
	private RaycastHit RayHit;
	private GameObject TargetCursor;
	private GameObject AimingModeObject;
	private GameObject FireAGUIObject;



public void Start () {
		
		F2000Script = GameObject.FindGameObjectWithTag ("WeaponData").GetComponent<F2000Weapon> ();
		PauseStatus = GameObject.Find ("PauseControl").GetComponent<PauseControl> ();
		TargetCursor = GameObject.Find ("TargetGUI");
		AimingModeObject = GameObject.Find ("AimingModeSetting");
		FireAGUIObject = GameObject.Find ("FireAGUI");
		if (OnStartPlay == true) {	
			PlayerAnimationData AnimationData = GameObject.FindGameObjectWithTag ("AnimationData").GetComponent<PlayerAnimationData>();
			// Each cover type takes its shot clip from a per-weapon array indexed by
			// UseWhichWeapon; with no matching type the previous CoverShotAnimation stays.
			if (ActionScript.TypeOfCover == CoverType.CoverL)
				F2000Script.CoverShotAnimation = AnimationData.CoverL_Shot[F2000Script.UseWhichWeapon];
			else if (ActionScript.TypeOfCover == CoverType.CoverR)
				F2000Script.CoverShotAnimation = AnimationData.CoverR_Shot[F2000Script.UseWhichWeapon];
			else if (ActionScript.TypeOfCover == CoverType.CrouchCoverL)
				F2000Script.CoverShotAnimation = AnimationData.CrouchCoverL_Shot[F2000Script.UseWhichWeapon];
			else if (ActionScript.TypeOfCover == CoverType.CrouchCoverR)
				F2000Script.CoverShotAnimation = AnimationData.CrouchCoverR_Shot[F2000Script.UseWhichWeapon];
			F2000Script.Actor.GetComponent<Animation>()[F2000Script.CoverShotAnimation].layer = 3;
			StartCoroutine(Starting ());
		}
	}

public IEnumerator Starting () {
		
		PlayerAnimationData AnimationData = GameObject.FindGameObjectWithTag ("AnimationData").GetComponent<PlayerAnimationData>();
		if (ActionScript.TypeOfCover == CoverType.CoverL)
			F2000Script.CoverShotAnimation = AnimationData.CoverL_Shot[F2000Script.UseWhichWeapon];
		else if (ActionScript.TypeOfCover == CoverType.CoverR)
			F2000Script.CoverShotAnimation = AnimationData.CoverR_Shot[F2000Script.UseWhichWeapon];
		else if (ActionScript.TypeOfCover == CoverType.CrouchCoverL)
			F2000Script.CoverShotAnimation = AnimationData.CrouchCoverL_Shot[F2000Script.UseWhichWeapon];
		else if (ActionScript.TypeOfCover == CoverType.CrouchCoverR)
			F2000Script.CoverShotAnimation = AnimationData.CrouchCoverR_Shot[F2000Script.UseWhichWeapon];
		F2000Script.Actor.GetComponent<Animation>()[F2000Script.CoverShotAnimation].layer = 3;
		
		if (GameObject.Find ("AimingModeSetting")) {
			AimingModeObject = GameObject.Find ("AimingModeSetting");	
			StartCoroutine(AimingModeObject.GetComponent<AimingMode>().warming ());
		}     
		F=true;
		R=false;
		aimPoint = Sechit.point;
		// With F true and R false this call only casts the aim rays and stores screenPosA; no
		// bullet is fired.
		FireNow ();
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f,0));            
		// The viewport-centre ray gives the Aiming component its first target; RayHit keeps its
		// old value if nothing on BulletlayerMask is hit.
		Physics.Raycast(ray, out RayHit, Mathf.Infinity, BulletlayerMask); 
		          
		GameObject.Find ("Pritetix").GetComponentInChildren<Aiming>().TargetData (RayHit.point);

		if (GameObject.Find ("TargetGUI"))
			TargetCursor = GameObject.Find ("TargetGUI");
		screenPos = Camera.main.WorldToViewportPoint (Sechit.point);
		if (TargetCursor != null)
		TargetCursor.transform.position = screenPos;
		yield return new WaitForSeconds (0.6f); // this is here to make fire ballistic a bit more realistic
		WarmUp = false;
	}

	public void LateUpdate () {
		// Cover wins when both flags are set; with neither, Recoil and Cover keep their last
		// values.
		if (ActionScript.OnCover) {
			Recoil = 50.0f;
			F2000Script.Cover = true;
		} else if (ActionScript.OnAim) {
			Recoil = F2000Script.Recoil;
			F2000Script.Cover = false;
		}

		if (WarmUp == false) {

			// Objects are looked up again each frame so GUI objects created after Start are picked
			// up; a failed lookup keeps the old reference.
			if (GameObject.Find ("TargetGUI"))
				TargetCursor = GameObject.Find ("TargetGUI");
			if (GameObject.Find ("AimingModeSetting"))
				AimingModeObject = GameObject.Find ("AimingModeSetting");
			if (GameObject.Find ("FireAGUI"))
				FireAGUIObject = GameObject.Find ("FireAGUI");
			
			screenPos = Camera.main.WorldToViewportPoint (Sechit.point);
			if (TargetCursor != null)
				TargetCursor.transform.position = screenPos;

			if (ActionScript.safety == true) {
				if (PauseStatus.isPause == false) {
					if (F2000Script.ShootAlready == false && F2000Script.bulletsLeft != 0) {
						if (F2000Script.Semiauto == false) {
							// A held button first refreshes the aim, so screenPosA is current when
							// FiringData shoots below.
							if (Input.GetMouseButton(0)) {
								F=true;
								R=false;
								FireNow ();
							}

							if (Input.GetMouseButton(0) && AimingModeObject != null) {
								// Outside aiming mode a held button fires every frame, because F
								// false makes FireNow cast a bullet ray.
								if (AimingModeObject.GetComponent<AimingMode> ().AimStatus == false) {
									F=false;
									R=false;
									FiringData ();
								}
								// Outside aiming mode this block also runs and takes the else
								// branch, a second aim-only pass; in aiming mode a press over the
								// FireAGUI texture fires with R true, from the last aim rather
								// than the mouse.
								if (FireAGUIObject != null) {
									if (AimingModeObject.GetComponent<AimingMode> ().AimStatus == true &&FireAGUIObject.GetComponent<GUITexture>().HitTest(Input.mousePosition)){
										F=true;
										R=true;
										FiringData ();
									}
									else{
										F=true;
										R=false;
										FiringData ();
									}
								}
							}
						}                       
						else
							{ //semi
							if (Input.GetMouseButton (0)) {
								F=true;
								R=false;
								FireNow ();
							}

							// Semi-auto shoots only on the frame the button goes down, though the
							// aim above still follows a held button.
							if (AimingModeObject != null && Input.GetMouseButtonDown(0)) {
								if (AimingModeObject.GetComponent<AimingMode> ().AimStatus == false) {
									F=false;
									R=false;
									FiringData ();
								}
								if (FireAGUIObject != null) {
									if (AimingModeObject.GetComponent<AimingMode> ().AimStatus == true &&FireAGUIObject.GetComponent<GUITexture>().HitTest(Input.mousePosition)){
										F=true;
										R=true;
										FiringData ();
									}
									else{
										F=true;
										R=false;
										FiringData ();
									}
								}
							}
						}
					}
				}
			}
		}
	}

public void FiringData () {
		// In cover without CanCoverShoot the flags are forced to aim-only mode, so no bullet
		// leaves.
		if (F2000Script.Cover == true && F2000Script.CanCoverShoot == false){ //increasing fire delay
			F = true;
			R = false;
		}
	
				// Each of the five calls draws its own random offset, giving five pellets that
				// each run HitEffect on a hit.
				if (F2000Script.SpreadGun == true ) {
					for (int i = 0; i < 5; i++) {
						FireNow ();
					}
				} else
					FireNow ();


	}


public void FireNow () {
						


		// Repeated here so direct calls from LateUpdate and Starting also obey the cover rule.
		if (F2000Script.Cover == true && F2000Script.CanCoverShoot == false){ //increasing fire delay
			F = true;
			R = false;
		}

		// With R true the ray stays a default struct with zero origin and direction.
		Ray ray = new Ray();
		if (R == false) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		}

		RaycastHit hitSpot = new RaycastHit ();
		RaycastHit hitGo;
		if (Physics.Raycast (ray, out hitSpot, Mathf.Infinity, AllowableArealayerMask)) {

			if (R == false) {
				 rayB = Camera.main.ScreenPointToRay (Input.mousePosition);
			}

			hitGo = new RaycastHit ();
			if (Physics.Raycast (rayB, out hitGo, Mathf.Infinity, AllowableArealayerMask)) {				
				aimPoint = hitGo.point;
				// Sechit uses screenPosA from the previous call, since screenPosA is only
				// refreshed further down.
				Physics.Raycast(Camera.main.ScreenPointToRay(screenPosA), out Sechit, Mathf.Infinity, BulletlayerMask);
				GameObject.Find ("Pritetix").GetComponentInChildren<Aiming>().TargetData (Sechit.point);
						if (F == false) {	
							if (R == false) {
					            // Example: Recoil 50 in cover starts the ray at a random point
					            // within 50 pixels of screenPosA.
					            rayA = Camera.main.ScreenPointToRay (screenPosA + (Random.insideUnitSphere * Recoil));
								if (Physics.Raycast (rayA, out hit, Mathf.Infinity, BulletlayerMask)) {
	                                HitEffect (hit);
								}
									
							}


						}
				
			}
		}
		else if (F == false) {
			if (R ==false){
				F2000Script.ForceStopLaser ();
			}
		}

		// rayD keeps the previous screen position before screenPosA moves to the new aimPoint, and
		// the R-mode shot below is cast from rayD.
		if (Physics.Raycast (rayB, out hitGo, Mathf.Infinity, AllowableArealayerMask)) {

			rayD = screenPosA;
			screenPosA = Camera.main.WorldToScreenPoint(aimPoint);




			if (F == true && R == true) {
				Ray ray3 = Camera.main.ScreenPointToRay (rayD + (Random.insideUnitSphere * Recoil));
			if (Physics.Raycast (ray3,out hit, Mathf.Infinity, BulletlayerMask)) {
	                  HitEffect (hit);
					}
				}
		    }
		}

public void HitEffect (RaycastHit hit) {
					
				if ((hit.collider != null)) {
									// Both receivers are optional; a collider without these
									// methods is skipped.
									hit.collider.SendMessage ("EnemyHitboxApplyDamage", F2000Script.damage, SendMessageOptions.DontRequireReceiver);
									hit.collider.SendMessage ("HitMe", hit, SendMessageOptions.DontRequireReceiver);
				}

								// Not normalised, so force grows with distance: Force 100 at 20
								// units gives 100 × 20 × 0.01 = 20.
								Vector3 hitPoint = hit.point - Camera.main.transform.position;
								GameObject.Find ("RicochetManager").GetComponent<RicochetManager> ().Hitit (hit);

				                F2000Script.BulletDist = hit.distance * 0.5f;
								F2000Script.Fire ();
								F2000Script.SpawnBullet (hit);
								if (hit.rigidbody)
				                 	  hit.rigidbody.AddForceAtPosition (F2000Script.Force * hitPoint * 0.01f, hit.point);
				          }

					
/// <summary>
/// Setting WarmUp true halts LateUpdate's input handling; Enablewarmup clears it to resume.
/// </summary>
public void Disablewarmup () {
		WarmUp = true;
	}

public void Enablewarmup () {
		WarmUp = false;
	}
}
