/*
 * Runs a repeating charge-and-fire cycle for a beam weapon. Starting launches WarmingUpFunc, which
 * chains into FiringFunc, which calls Starting again after DelayForFiringAgain. The Warming and
 * Firing flags tell Update whether to shrink or pulse the muzzle, and a null Parent halts the loop
 * at its next check.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BeamFire : MonoBehaviour {
    public GameObject Parent;
    
    public float DelayForFiringAgain = 5;

    public AudioClip WarmingUpSound;
    public AudioClip MachineMoveSound;

    public GameObject Beam;
    public Transform BeamSpawnPos;

    public GameObject LaserMuzzle;

    public bool StartAtEarly;

    /// <summary>
    /// Muzzle scale captured in Start before any animation; both the warm-up shrink and the firing
    /// pulse are measured against it.
    /// </summary>
    private Vector3 VoriginalLaserMuzzle;

    private bool Warming;
    private bool Firing;

    public virtual void Start() {
        VoriginalLaserMuzzle = LaserMuzzle.transform.localScale;
        LaserMuzzle.SetActive(false);
        if (StartAtEarly) Starting();
    }

    public virtual void Starting() {
        if (Parent != null) StartCoroutine(WarmingUpFunc());
    }

    public virtual IEnumerator WarmingUpFunc() {
        if (Parent != null) {
            // Reset so the shrink in Update starts from full scale on every cycle.
            _WarmingUp = 0;
            LaserMuzzle.transform.localScale = VoriginalLaserMuzzle;
            LaserMuzzle.SetActive(true);
            Warming = true;

            GetComponent<AudioSource>().clip = WarmingUpSound;
            GetComponent<AudioSource>().Play();
        }

        // Aiming on the parent Centurion turns off 20% into the clip; with a 2 s clip that is 0.4
        // s, and firing begins 1.6 s later.
        if (Parent != null) yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length * 0.2f);
        ((Centurion)GetComponentInParent(typeof(Centurion))).Aiming = false;

        if (Parent == null) LaserMuzzle.SetActive(false);
        if (Parent != null) yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length * 0.8f);

        if (Parent != null) {
            Warming = false;
            StartCoroutine(FiringFunc());
        }
        if (Parent == null) LaserMuzzle.SetActive(false);
    }

    public virtual IEnumerator FiringFunc() {
        if (Parent != null) {
            Firing = true;

            GameObject CreateBeam = (GameObject)Instantiate(Beam, BeamSpawnPos.position, BeamSpawnPos.rotation);
            // Parenting keeps the spawned beam attached to the spawn point as it moves.
            CreateBeam.transform.parent = BeamSpawnPos;
        }

        if (Parent != null) yield return new WaitForSeconds(5);
        Firing = false;

        // Hides the muzzle during the 1 s pause before aiming resumes and the move sound plays.
        LaserMuzzle.transform.localScale = Vector3.zero;

        if (Parent != null) yield return new WaitForSeconds(1);
        ((Centurion)GetComponentInParent(typeof(Centurion))).Aiming = true;

        GetComponent<AudioSource>().clip = MachineMoveSound;
        GetComponent<AudioSource>().Play();

        if (Parent != null) yield return new WaitForSeconds(DelayForFiringAgain);
        if (Parent != null) Starting();
    }

    private float _WarmingUp;

    public virtual void Update() {
        if (Parent != null) {
            if (Warming) {
                _WarmingUp = _WarmingUp + Time.deltaTime;
                // n runs from 0 to 1 over the clip length, so the scale falls linearly from the
                // original to zero; halfway through a 2 s clip it is half size.
                float n = (_WarmingUp / GetComponent<AudioSource>().clip.length);
                Vector3 Ypos = n * VoriginalLaserMuzzle;
                Vector3 Xpos = VoriginalLaserMuzzle - Ypos;
                LaserMuzzle.transform.localScale = Xpos;
            }

            if (Firing) {
                // Grows the muzzle 0.1 per frame until x reaches the original, then snaps every
                // axis to 0.1, giving a repeating pulse while Firing is set.
                if (LaserMuzzle.transform.localScale.x >= VoriginalLaserMuzzle.x) {
                } else {
                    LaserMuzzle.transform.localScale = LaserMuzzle.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f);
                }

                if (LaserMuzzle.transform.localScale.x >= VoriginalLaserMuzzle.x) {
                    Vector3 Xscale = LaserMuzzle.transform.localScale;
                    Xscale.x = 0.1f;
                    LaserMuzzle.transform.localScale = Xscale;

                    Vector3 Yscale = LaserMuzzle.transform.localScale;
                    Yscale.y = 0.1f;
                    LaserMuzzle.transform.localScale = Yscale;

                    Vector3 Zscale = LaserMuzzle.transform.localScale;
                    Zscale.z = 0.1f;
                    LaserMuzzle.transform.localScale = Zscale;
                }
            }
        }
    }
}
