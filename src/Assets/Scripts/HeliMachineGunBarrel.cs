/*
 * Drives an attack helicopter's animation, aiming and weapons. Start picks the rocket audio
 * source, builds three helper objects per aiming bone, puts a rotor-only animation on its own
 * layer and can begin the attack loop. LateUpdate turns each aiming bone toward Target and, while
 * the machine-gun flag is set, fires the child weapon at Target each frame. Attack modes are
 * coroutines that end by calling GoRandom, which picks the next mode at random. Runs therefore
 * chain without end as long as at least one mode is allowed.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Transforms used as animation mixing roots: the two rotor bones mask the rotor animation, and the
/// tail and fuselage mask the attack-mode animations.
/// </summary>
[System.Serializable]
public class bones
{
    public Transform BipRotorA;
    public Transform BipRotorB;
    public Transform BipTail;
    public Transform BipFuselage;
}
/// <summary>
/// Machine-gun timing. ResetAfterRoundA is a counter that RestMG changes at run time, so its
/// inspector value only sets where the first cycle starts.
/// </summary>
[System.Serializable]
public class MGSetup
{
    public GameObject MGFlare;
    public float DelayBeforeFire;
    public float LengthShooting;
    public float LengthRest;
    public int ResetAfterRounds;
    public int ResetAfterRoundA;
}
/// <summary>
/// Rocket salvo settings. RocketSpawnPos needs at least four entries, because both rocket modes
/// index 0 to 3.
/// </summary>
[System.Serializable]
public class RocketSetup
{
    public GameObject RocketFlare;
    public float DelayBeforeFire;
    public float EachRockDelay;
    public GameObject HellFireRocket;
    public Transform[] RocketSpawnPos;
    public AudioClip RocketLaunchSound;
}
[System.Serializable]
public class HeliMachineGunBarrel : MonoBehaviour
{
    public bool OnStartPlay = false;
    public bool AllowMG = false;
    public bool AllowRocket = false;
    public bool AllowCrazyRocket = false;
    public Transform Target;
    public bones MixedBone;

    public MGSetup MachineGunSetup;
    public RocketSetup RocketGunSetup;

    public RatoBone[] RotationBone;

    bool AllowShootingMG = false;

    delegate void HeliMachineGun();
    /// <summary>
    /// Indexed by GoRandom. The order here decides which index maps to machine gun (0), rockets (1)
    /// or mixed (2).
    /// </summary>
    HeliMachineGun[] RandomMode;

    public HeliMachineGunBarrel()
    {
        RandomMode = new HeliMachineGun[]{StartMGInitial,StartRocketInitial,StartCRRocketInitial};
    }
    AudioSource RocketSound;
    public virtual void Start()
    {
        Component[] allSound = GetComponents(typeof(AudioSource));
        // Index 1 is the second AudioSource on this object, so the object needs at least two; it
        // is reused by both rocket modes.
        RocketSound = (AudioSource)allSound[1];

        foreach(RatoBone bone in RotationBone)
        {
            // DumB sits at the bone under the root and carries the aim rotation. DumC, also under
            // the root, holds the target position in root space. DumA, a child of DumB, keeps the
            // bone's starting world rotation, so copying DumA back onto the bone applies the aim
            // on top of the bone's rest pose.
            bone.DumA = new GameObject("DummyA for" + bone.Bone.transform.name);
            bone.DumB = new GameObject("DummyB for" + bone.Bone.transform.name);
            bone.DumC = new GameObject("DummyC for" + bone.Bone.transform.name);
            bone.DumA.transform.position = bone.Bone.transform.position;

            bone.DumB.transform.position = bone.Bone.transform.position;
            bone.DumB.transform.localRotation = bone.Bone.transform.root.localRotation;
            bone.DumB.transform.parent = bone.Bone.transform.root.transform;
            bone.DumC.transform.parent = bone.Bone.transform.root.transform;

            bone.DumA.transform.position = bone.Bone.transform.position;
            bone.DumA.transform.parent = bone.DumB.transform;
            bone.DumA.transform.rotation = bone.Bone.transform.rotation;
            bone.ActivateTarget = true;
        }

        // The rotor clip plays at half weight on layer 5 and only affects the two rotor bones. It
        // blends over other clips instead of replacing the whole body's pose.
        GetComponent<Animation>()["rotoronly"].weight = 0.5f;
        GetComponent<Animation>()["rotoronly"].layer = 5;
        GetComponent<Animation>()["rotoronly"].blendMode = AnimationBlendMode.Blend;
        GetComponent<Animation>()["rotoronly"].AddMixingTransform(MixedBone.BipRotorA);
        GetComponent<Animation>()["rotoronly"].AddMixingTransform(MixedBone.BipRotorB);
        GetComponent<Animation>().CrossFade("rotoronly");

        if (OnStartPlay) GoRandom();
    }
    public virtual void LateUpdate()
    {
        // Uses the first GenericAIWeapon found on this object or its children. This repeats every
        // frame from StartShooting(true) until StartShooting(false) or until Target is cleared.
        if (AllowShootingMG && Target != null)((GenericAIWeapon)transform.GetComponentInChildren(typeof(GenericAIWeapon))).FireME(Target.position);

        // Runs in LateUpdate so the bone rotation written here comes after the animation pose for
        // the frame.
        foreach (RatoBone bone in RotationBone) if (Target != null)
            {
                bone.DumB.transform.position = bone.Bone.transform.position;
                bone.DumC.transform.position = Target.position;
                if (bone.ActivateTarget == true)
                {
                    bone.Bone.rotation = bone.DumA.transform.rotation;
                    // Both points are local to the root, so the look vector and the LookRotation
                    // result are in the root's space. That matches DumB.localRotation.
                    Vector3 look = bone.DumC.transform.localPosition - bone.DumB.transform.localPosition;
                    // Slerp by deltaTime * LookSpeed eases toward the target, so a larger
                    // LookSpeed turns faster. For example, 60 fps with LookSpeed 6 covers about a
                    // tenth of the remaining angle each frame.
                    bone.DumB.transform.localRotation = Quaternion.Slerp(bone.DumB.transform.localRotation, Quaternion.LookRotation(look), Time.deltaTime * bone.LookSpeed);
                    // For each axis: a disabled axis is forced to 0, an enabled axis with
                    // NoLimitAngle keeps its raw Euler value, and otherwise the value is clamped
                    // to ±LimitAngle.
                    if (bone.LimitAxisX) if (bone.NoLimitAngle)bone.x = bone.DumB.transform.localEulerAngles.x; else bone.x = ClampAngle(bone.DumB.transform.localEulerAngles.x, -bone.LimitAngle, bone.LimitAngle); else bone.x = 0;
                    if (bone.LimitAxisY) if (bone.NoLimitAngle)bone.y = bone.DumB.transform.localEulerAngles.y; else bone.y = ClampAngle(bone.DumB.transform.localEulerAngles.y, -bone.LimitAngle, bone.LimitAngle); else bone.y = 0;
                    if (bone.LimitAxisZ) if (bone.NoLimitAngle)bone.z = bone.DumB.transform.localEulerAngles.z; else bone.z = ClampAngle(bone.DumB.transform.localEulerAngles.z, -bone.LimitAngle, bone.LimitAngle); else bone.z = 0;
                    bone.DumB.transform.localEulerAngles = new Vector3(bone.x, bone.y, bone.z);

                }
            }
            else if (Target == null)
                bone.DumB.transform.localRotation = Quaternion.Slerp(bone.DumB.transform.localRotation, Quaternion.identity, (Time.deltaTime));
    }
    /// <summary>
    /// Works on Euler angles in the 0 to 360 range. For example, angle 350 with limits -30 to 30
    /// becomes -10, stays -10 after the clamp and is returned as 350. Angles from 90 to 270 are not
    /// shifted, so 200 clamps to 30.
    /// </summary>
    public virtual float ClampAngle(float angle, float min, float max)
    {
        if (angle < 90 || angle > 270)
        {
            if (angle > 180) angle -= 360;
            if (max > 180) max -= 360;
            if (min > 180) min -= 360;
        }
        angle = Mathf.Clamp(angle, min, max);
        // Maps negative results back into 0 to 360, matching what localEulerAngles returns.
        if (angle < 0) angle += 360;
        return angle;
    }

    public virtual void TargetTo(Transform target)
    {
        Target = target;
    }
    /// <summary>
    /// Clearing the target stops per-frame firing in LateUpdate and makes the aim dummies relax.
    /// </summary>
    public virtual void TargetToCancell()
    {
        Target = null;
    }
    /// <summary>
    /// Only sets the flag. It takes effect the next time GoRandom chooses a mode.
    /// </summary>
    public virtual void AllowingCrazy() {AllowCrazyRocket = true;}
    public virtual void GoRandom()
    {
        // This guard keeps the re-roll below from recursing forever. A disallowed mode calls
        // GoRandom again, so picks repeat until an allowed mode starts.
        if (!AllowMG && !AllowRocket && !AllowCrazyRocket) return;
        // Random.Range with ints excludes the upper bound, so this picks index 0, 1 or 2 with
        // equal odds.
        RandomMode[Random.Range(0,RandomMode.Length)]();
    }
    public virtual void StartMGInitial()
    {
        if (AllowMG) StartCoroutine(StartMGFire());else GoRandom();
    }
    /// <summary>
    /// One burst: the flare shows for DelayBeforeFire, shooting runs for LengthShooting, then
    /// RestMG stops it.
    /// </summary>
    public virtual IEnumerator StartMGFire()
    {

        MachineGunSetup.MGFlare.SetActive(true);
        yield return new WaitForSeconds(MachineGunSetup.DelayBeforeFire);
        MachineGunSetup.MGFlare.SetActive(false);


        
        StartShooting(true);
       

        yield return new WaitForSeconds(MachineGunSetup.LengthShooting);
        StartCoroutine(RestMG());
    }
    public virtual IEnumerator RestMG()
    {
        StartShooting(false);
        yield return new WaitForSeconds(MachineGunSetup.LengthRest);

        // For example, ResetAfterRounds 2 with the counter at 0 gives three bursts. After the
        // first two rests the counter goes 0 to 1 to 2 and MG restarts; the third rest sees 2 >=
        // 2, picks a new mode and resets to 0.
        if (MachineGunSetup.ResetAfterRoundA >= MachineGunSetup.ResetAfterRounds)
        {
            GoRandom();
            MachineGunSetup.ResetAfterRoundA = 0;
        }
        else if (MachineGunSetup.ResetAfterRoundA < MachineGunSetup.ResetAfterRounds)
        {
            // StartMGInitial starts the next coroutine, which runs up to its first wait at once.
            // The increment then follows within the same call.
            StartMGInitial();
            MachineGunSetup.ResetAfterRoundA += 1;
        }
    }
    /// <summary>
    /// Only sets the flag that LateUpdate checks. The actual firing happens there each frame.
    /// </summary>
    public virtual void StartShooting(bool Stat)
    {
        AllowShootingMG = Stat;
    }


    //---------Rocket

    public virtual void StartRocketInitial()
    {
        if (AllowRocket ) StartCoroutine(StartRocketFire());else GoRandom();
    }


    /// <summary>
    /// Retract runs on layer 3 and detract on layer 4, both masked to tail and fuselage. They are
    /// set up again on each run before retract is cross-faded in.
    /// </summary>
    public virtual IEnumerator StartRocketFire()
    {

        GetComponent<Animation>()["AttackModeRetract"].weight = 0.5f;
        GetComponent<Animation>()["AttackModeRetract"].layer = 3;
        GetComponent<Animation>()["AttackModeRetract"].blendMode = AnimationBlendMode.Blend;
        GetComponent<Animation>()["AttackModeRetract"].AddMixingTransform(MixedBone.BipTail);
        GetComponent<Animation>()["AttackModeRetract"].AddMixingTransform(MixedBone.BipFuselage);

        GetComponent<Animation>()["AttackModeDetract"].weight = 0.5f;
        GetComponent<Animation>()["AttackModeDetract"].layer = 4;
        GetComponent<Animation>()["AttackModeDetract"].blendMode = AnimationBlendMode.Blend;
        GetComponent<Animation>()["AttackModeDetract"].AddMixingTransform(MixedBone.BipTail);
        GetComponent<Animation>()["AttackModeDetract"].AddMixingTransform(MixedBone.BipFuselage);

        GetComponent<Animation>().CrossFade("AttackModeRetract");

        RocketSound.clip = RocketGunSetup.RocketLaunchSound;
        // Waiting 90% of the clip length lets the salvo start just before the retract animation
        // ends.
        yield return new WaitForSeconds(GetComponent<Animation>()["AttackModeRetract"].length * 0.9f);
        RocketGunSetup.RocketFlare.SetActive(true);
        yield return new WaitForSeconds(RocketGunSetup.DelayBeforeFire); 
        RocketGunSetup.RocketFlare.SetActive(false);
        // Eight rockets cycle spawn points 0 to 3 twice, with EachRockDelay between shots. For
        // example, a delay of 0.2 makes 1.4 seconds from the first to the last launch.
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[0].position, RocketGunSetup.RocketSpawnPos[0].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[1].position, RocketGunSetup.RocketSpawnPos[1].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[2].position, RocketGunSetup.RocketSpawnPos[2].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[3].position, RocketGunSetup.RocketSpawnPos[3].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[0].position, RocketGunSetup.RocketSpawnPos[0].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[1].position, RocketGunSetup.RocketSpawnPos[1].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[2].position, RocketGunSetup.RocketSpawnPos[2].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[3].position, RocketGunSetup.RocketSpawnPos[3].rotation);
        RocketSound.Play();
        // A fixed one-second pause after the last rocket, then detract plays. The next mode is
        // chosen once 90% of the detract clip has run.
        yield return new WaitForSeconds(1);
        GetComponent<Animation>().CrossFade("AttackModeDetract");
        yield return new WaitForSeconds(GetComponent<Animation>()["AttackModeDetract"].length * 0.9f);
        GoRandom();

    }


    public virtual void StartCRRocketInitial()
    {
        if (AllowCrazyRocket) StartCoroutine(StartRocketMGCraze());else GoRandom();
    }
    /// <summary>
    /// Same sequence as StartRocketFire, but both flares show together and the machine gun fires
    /// through the whole salvo.
    /// </summary>
    public virtual IEnumerator StartRocketMGCraze()
    {

        GetComponent<Animation>()["AttackModeRetract"].weight = 0.5f;
        GetComponent<Animation>()["AttackModeRetract"].layer = 3;
        GetComponent<Animation>()["AttackModeRetract"].blendMode = AnimationBlendMode.Blend;
        GetComponent<Animation>()["AttackModeRetract"].AddMixingTransform(MixedBone.BipTail);
        GetComponent<Animation>()["AttackModeRetract"].AddMixingTransform(MixedBone.BipFuselage);

        GetComponent<Animation>()["AttackModeDetract"].weight = 0.5f;
        GetComponent<Animation>()["AttackModeDetract"].layer = 4;
        GetComponent<Animation>()["AttackModeDetract"].blendMode = AnimationBlendMode.Blend;
        GetComponent<Animation>()["AttackModeDetract"].AddMixingTransform(MixedBone.BipTail);
        GetComponent<Animation>()["AttackModeDetract"].AddMixingTransform(MixedBone.BipFuselage);

        GetComponent<Animation>().CrossFade("AttackModeRetract");

        RocketSound.clip = RocketGunSetup.RocketLaunchSound;
        yield return new WaitForSeconds(GetComponent<Animation>()["AttackModeRetract"].length * 0.9f);
        RocketGunSetup.RocketFlare.SetActive(true);
        MachineGunSetup.MGFlare.SetActive(true);
        yield return new WaitForSeconds(RocketGunSetup.DelayBeforeFire); 


        // Shooting begins together with the first rocket and stays on until after the final
        // one-second pause.
        StartShooting(true);
        RocketGunSetup.RocketFlare.SetActive(false);
        MachineGunSetup.MGFlare.SetActive(false);

        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[0].position, RocketGunSetup.RocketSpawnPos[0].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[1].position, RocketGunSetup.RocketSpawnPos[1].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[2].position, RocketGunSetup.RocketSpawnPos[2].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[3].position, RocketGunSetup.RocketSpawnPos[3].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[0].position, RocketGunSetup.RocketSpawnPos[0].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[1].position, RocketGunSetup.RocketSpawnPos[1].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[2].position, RocketGunSetup.RocketSpawnPos[2].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(RocketGunSetup.EachRockDelay);
        Instantiate(RocketGunSetup.HellFireRocket, RocketGunSetup.RocketSpawnPos[3].position, RocketGunSetup.RocketSpawnPos[3].rotation);
        RocketSound.Play();
        yield return new WaitForSeconds(1);
        // Shooting is stopped before detract, so the gun does not keep firing through the next
        // mode's selection.
        StartShooting(false);
        GetComponent<Animation>().CrossFade("AttackModeDetract");
        yield return new WaitForSeconds(GetComponent<Animation>()["AttackModeDetract"].length * 0.9f);
        GoRandom();

    }

    void Main() {
    }
}
