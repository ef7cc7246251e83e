/*
 * Plays the player's animations on the Actor's Animation component, picking each clip name from a
 * per-weapon array indexed by WeaponData.UseWhichWeapon. Cover, idle and run loops are cross-faded
 * on layer 2. The walk methods put a walk loop on layer 1 under an upper-body clip mixed only from
 * UpperBone. The four cover methods leave exactly one cover flag set, and the stop methods do not
 * change those flags.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAnimationData : MonoBehaviour {

// This script will store variables defined by other scripts in the player object, also contains animation 
public string[] CoverR_Animation;
public string[] CoverL_Animation;
public string[] CrouchCoverR_Animation;
public string[] CrouchCoverL_Animation;
public string[] CoverR_Shot;
public string[] CoverL_Shot;
public string[] CrouchCoverR_Shot;
public string[] CrouchCoverL_Shot;
/// <summary>
/// Like the cover arrays, indexed by TypeWeapon, so each needs an entry for every value
/// UseWhichWeapon can take or the lookup throws IndexOutOfRangeException.
/// </summary>
public string[] IdleAnimation;
public string[] RunAnimation;
public string Walkrelax = "WalkRelax";
public string Walkaim = "WalkAim";
/// <summary>
/// When set, Start plays the idle loop for the current weapon.
/// </summary>
public bool ActivateIdleOnStart;
public GameObject Actor;
public F2000Weapon WeaponData;
[HideInInspector]
public bool OnCoverR;
[HideInInspector]
public bool OnCoverL;
[HideInInspector]
public bool OnCrouchCoverR;
[HideInInspector]
public bool OnCrouchCoverL;
/// <summary>
/// Copy of WeaponData.UseWhichWeapon, refreshed by each play method before it indexes a clip array;
/// Walk_Aim does not refresh it.
/// </summary>
[HideInInspector]
public int TypeWeapon;

public void Start () {
	if(ActivateIdleOnStart)
	Idle();
}

public void CoverR () {
TypeWeapon = WeaponData.UseWhichWeapon;
// Layer 2 sits above the layer-1 walk loops, and Loop keeps the pose playing until another clip
// replaces it; CrossFade fades out the other clips on the same layer.
Actor.GetComponent<Animation>()[CoverR_Animation[TypeWeapon]].layer = 2;
		Actor.GetComponent<Animation>()[CoverR_Animation[TypeWeapon]].wrapMode = WrapMode.Loop;
		Actor.GetComponent<Animation>().CrossFade (CoverR_Animation[TypeWeapon]);
		// After any of the four cover methods, exactly one cover flag is true.
		OnCoverR=true;
		OnCoverL=false;
		OnCrouchCoverR=false;
		OnCrouchCoverL=false;
}
public void CoverL () {
TypeWeapon = WeaponData.UseWhichWeapon;
Actor.GetComponent<Animation>()[CoverL_Animation[TypeWeapon]].layer = 2;
		Actor.GetComponent<Animation>()[CoverL_Animation[TypeWeapon]].wrapMode = WrapMode.Loop;
		Actor.GetComponent<Animation>().CrossFade (CoverL_Animation[TypeWeapon]);
		OnCoverR=false;
		OnCoverL=true;
		OnCrouchCoverR=false;
		OnCrouchCoverL=false;
}
public void CrouchCoverR () {
TypeWeapon = WeaponData.UseWhichWeapon;
Actor.GetComponent<Animation>()[CrouchCoverR_Animation[TypeWeapon]].layer = 2;
		Actor.GetComponent<Animation>()[CrouchCoverR_Animation[TypeWeapon]].wrapMode = WrapMode.Loop;
		Actor.GetComponent<Animation>().CrossFade (CrouchCoverR_Animation[TypeWeapon]);
		OnCoverR=false;
		OnCoverL=false;
		OnCrouchCoverR=true;
		OnCrouchCoverL=false;
}
public void CrouchCoverL () {
TypeWeapon = WeaponData.UseWhichWeapon;
Actor.GetComponent<Animation>()[CrouchCoverL_Animation[TypeWeapon]].layer = 2;
		Actor.GetComponent<Animation>()[CrouchCoverL_Animation[TypeWeapon]].wrapMode = WrapMode.Loop;
		Actor.GetComponent<Animation>().CrossFade (CrouchCoverL_Animation[TypeWeapon]);
		OnCoverR=false;
		OnCoverL=false;
		OnCrouchCoverR=false;
		OnCrouchCoverL=true;
}
/// <summary>
/// Stops every clip name in all four cover arrays, for every weapon, whichever one is actually
/// playing; the On flags stay as they were.
/// </summary>
public void StopCoverAnimation (){
foreach(string item in CrouchCoverL_Animation)
 	{
 	Actor.GetComponent<Animation>().Stop (item);
 	}
 	foreach(string item in CrouchCoverR_Animation)
 	{
 	Actor.GetComponent<Animation>().Stop (item);
 	}
 	foreach(string item in CoverL_Animation)
 	{
 	Actor.GetComponent<Animation>().Stop (item);
 	}
 	foreach(string item in CoverR_Animation)
 	{
 	Actor.GetComponent<Animation>().Stop (item);
 	}
}

/// <summary>
/// Same approach as StopCoverAnimation, applied to the shooting clips; Stop is immediate, with no
/// fade.
/// </summary>
public void StopCoverShootingAnimation (){
foreach(string item in CrouchCoverL_Shot)
 	{
 	Actor.GetComponent<Animation>().Stop (item);
 	}
 	foreach(string item in CrouchCoverR_Shot)
 	{
 	Actor.GetComponent<Animation>().Stop (item);
 	}
 	foreach(string item in CoverL_Shot)
 	{
 	Actor.GetComponent<Animation>().Stop (item);
 	}
 	foreach(string item in CoverR_Shot)
 	{
 	Actor.GetComponent<Animation>().Stop (item);
 	}
}
public void Idle () {
TypeWeapon = WeaponData.UseWhichWeapon;
	Actor.GetComponent<Animation>()[IdleAnimation[TypeWeapon]].layer = 2;
		Actor.GetComponent<Animation>()[IdleAnimation[TypeWeapon]].wrapMode = WrapMode.Loop;
		Actor.GetComponent<Animation>().CrossFade (IdleAnimation[TypeWeapon]);
}
public void Run () {
TypeWeapon = WeaponData.UseWhichWeapon;
	Actor.GetComponent<Animation>()[RunAnimation[TypeWeapon]].layer = 2;
		Actor.GetComponent<Animation>()[RunAnimation[TypeWeapon]].wrapMode = WrapMode.Loop;
		Actor.GetComponent<Animation>().CrossFade (RunAnimation[TypeWeapon]);
}

/// <summary>
/// Reuses the current weapon's idle clip as an upper-body overlay: AddMixingTransform limits it to
/// UpperBone and its children, so the layer-1 Walkrelax loop still drives the rest of the body.
/// </summary>
public void Walk_Relax () {
TypeWeapon = WeaponData.UseWhichWeapon;
		Actor.GetComponent<Animation>()[IdleAnimation[TypeWeapon]].weight = 200.0f;
		Actor.GetComponent<Animation>()[IdleAnimation[TypeWeapon]].wrapMode = WrapMode.Loop;
		Actor.GetComponent<Animation>()[IdleAnimation[TypeWeapon]].layer = 2;
		Actor.GetComponent<Animation>()[IdleAnimation[TypeWeapon]].blendMode = AnimationBlendMode.Blend;
		Actor.GetComponent<Animation>()[IdleAnimation[TypeWeapon]].AddMixingTransform(WeaponData.UpperBone);
		
		Actor.GetComponent<Animation>().CrossFade (IdleAnimation[TypeWeapon]);
		Actor.GetComponent<Animation>()[Walkrelax].layer = 1;
     	Actor.GetComponent<Animation>()[Walkrelax].wrapMode = WrapMode.Loop;
     	Actor.GetComponent<Animation>().CrossFade(Walkrelax);
}
/// <summary>
/// Same layering as Walk_Relax, but the overlay is WeaponData.AimingAnimation, a single clip name
/// rather than a per-weapon array, so TypeWeapon is not read.
/// </summary>
public void Walk_Aim () {
		Actor.GetComponent<Animation>()[WeaponData.AimingAnimation].weight = 200.0f;
		Actor.GetComponent<Animation>()[WeaponData.AimingAnimation].wrapMode = WrapMode.Loop;
		Actor.GetComponent<Animation>()[WeaponData.AimingAnimation].layer = 2;
		Actor.GetComponent<Animation>()[WeaponData.AimingAnimation].blendMode = AnimationBlendMode.Blend;
		Actor.GetComponent<Animation>()[WeaponData.AimingAnimation].AddMixingTransform(WeaponData.UpperBone);
		
		Actor.GetComponent<Animation>().CrossFade (WeaponData.AimingAnimation);
		Actor.GetComponent<Animation>()[Walkaim].layer = 1;
     	Actor.GetComponent<Animation>()[Walkaim].wrapMode = WrapMode.Loop;
     	Actor.GetComponent<Animation>().CrossFade(Walkaim);
}
/// <summary>
/// Reads the weapon again, so it stops the run clip for the weapon selected now.
/// </summary>
public void StopRun () {
TypeWeapon = WeaponData.UseWhichWeapon;
Actor.GetComponent<Animation>().Stop (RunAnimation[TypeWeapon]);
}
}
