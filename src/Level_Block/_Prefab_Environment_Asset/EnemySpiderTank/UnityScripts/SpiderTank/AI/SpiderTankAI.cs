/*
 * Runs the spider tank's attack loop, picking at random between a cannon shot and a drone launch.
 * Each attack is a coroutine that first waits its delay, then plays warning sound, warm-up, firing
 * and after-fire animations, timing every step by the named clip's length. It ends by calling
 * GoRandom to pick the next attack. The loop starts in Start when OnStartPlay is set, or whenever
 * GoRandom is called, and stops once both attacks are disallowed.
 */
using System;

[Serializable]
public class SpiderTankAI : UnityEngine.MonoBehaviour
{
	public bool OnStartPlay;
	public bool AllowCannon;
	public bool AllowDrohneBomb;

	[UnityEngine.HeaderAttribute("=====Cannon Setting=====")]
	public UnityEngine.Transform CannonSpawnPoint;
	public UnityEngine.GameObject CannonWarmingParticle;
	public UnityEngine.Transform CannonDisplacementPoint;
	public UnityEngine.GameObject CannonProjectile;
	public UnityEngine.GameObject CannonMuzzleFlash;
	public UnityEngine.GameObject CannonGroundDisplacement;
	public UnityEngine.AudioClip CannonWarningSound;
	public UnityEngine.AudioClip CannonFiringSound;
	public string CannonWarmUpAnimation;
	public string CannonFiringAnimation;
	public string CannonAfterFireAnimation;
	public float DelayAfterFireCannon = 10f;

	[UnityEngine.HeaderAttribute("=====DrohneBomb Setting=====")]
	public DronePortControllerSpiderTank[] DrohneLauncher;
	public UnityEngine.AudioClip DrohneWarningSound;
	public string DrohneWarmUpAnimation;
	public string DrohneFiringAnimation;
	public string DrohneAfterFireAnimation;
	public float DelayAfterFireDrohne = 10f;

	/// <summary>
	/// Candidate attacks that GoRandom picks from uniformly; built in the constructor because the
	/// delegates bind to this instance's methods.
	/// </summary>
	private Action[] RandomMode;

	public SpiderTankAI()
	{
		RandomMode = new Action[] { StartCannonFunction, StartDrohneFireFunction };
	}

	public virtual void AllowDrohne(bool allow)
	{
		AllowDrohneBomb = allow;
	}

	public virtual void Start()
	{
		if (OnStartPlay)
		{
			GoRandom();
		}
	}

	public virtual void Update()
	{
	}

	public virtual void GoRandom()
	{
		// With both attacks off, the loop ends here and restarts only if GoRandom is called again.
		if (!AllowCannon && !AllowDrohneBomb)
		{
			return;
		}
		// Range with int arguments excludes the upper bound, so the index is 0 or 1. If the pick
		// is disallowed, that function calls back here to re-roll, which ends because at least one
		// attack is allowed.
		RandomMode[UnityEngine.Random.Range(0, RandomMode.Length)]();
	}

	public virtual void StartCannonFunction()
	{
		if (AllowCannon)
		{
			StartCoroutine_Auto(StartCannonFire());
		}
		else
		{
			GoRandom();
		}
	}

	public virtual System.Collections.IEnumerator StartCannonFire()
	{
		// The delay comes before the attack, so it also holds off the first attack after Start.
		yield return new UnityEngine.WaitForSeconds(DelayAfterFireCannon);
		CannonWarmingParticle.SetActive(true);
		GetComponent<UnityEngine.AudioSource>().clip = CannonWarningSound;
		GetComponent<UnityEngine.AudioSource>().Play();
		GetComponent<UnityEngine.Animation>().CrossFade(CannonWarmUpAnimation);
		// Each wait uses a named clip's length, so the Animation component must hold clips under
		// all these names.
		yield return new UnityEngine.WaitForSeconds(GetComponent<UnityEngine.Animation>()[CannonWarmUpAnimation].length);
		CannonWarmingParticle.SetActive(false);
		UnityEngine.Object.Instantiate(CannonMuzzleFlash, CannonSpawnPoint.position, CannonSpawnPoint.rotation);
		UnityEngine.Object.Instantiate(CannonGroundDisplacement, CannonDisplacementPoint.position, CannonDisplacementPoint.rotation);
		UnityEngine.Object.Instantiate(CannonProjectile, CannonSpawnPoint.position, CannonSpawnPoint.rotation);
		GetComponent<UnityEngine.Animation>().Play(CannonFiringAnimation);
		GetComponent<UnityEngine.AudioSource>().clip = CannonFiringSound;
		GetComponent<UnityEngine.AudioSource>().Play();
		yield return new UnityEngine.WaitForSeconds(GetComponent<UnityEngine.Animation>()[CannonFiringAnimation].length);
		GetComponent<UnityEngine.Animation>().CrossFade(CannonAfterFireAnimation);
		yield return new UnityEngine.WaitForSeconds(GetComponent<UnityEngine.Animation>()[CannonAfterFireAnimation].length);
		// The next attack is scheduled before Idle plays; since it opens with its own delay, Idle
		// covers that wait.
		GoRandom();
		GetComponent<UnityEngine.Animation>().Play("Idle");
	}

	public virtual void StartDrohneFireFunction()
	{
		if (AllowDrohneBomb)
		{
			StartCoroutine_Auto(StartDrohneFire());
		}
		else
		{
			GoRandom();
		}
	}

	public virtual System.Collections.IEnumerator StartDrohneFire()
	{
		yield return new UnityEngine.WaitForSeconds(DelayAfterFireDrohne);
		GetComponent<UnityEngine.AudioSource>().clip = DrohneWarningSound;
		GetComponent<UnityEngine.AudioSource>().Play();
		GetComponent<UnityEngine.Animation>().CrossFade(DrohneWarmUpAnimation);
		yield return new UnityEngine.WaitForSeconds(GetComponent<UnityEngine.Animation>()[DrohneWarmUpAnimation].length);
		for (int i = 0, count = DrohneLauncher.Length; i < count; i++)
		{
			DronePortControllerSpiderTank launcher = DrohneLauncher[i];
			// Every launcher starts at once as a coroutine on this component, and the sequence
			// does not wait for them.
			StartCoroutine_Auto(launcher.LaunchDrohne());
		}
		GetComponent<UnityEngine.Animation>().Play(DrohneFiringAnimation);
		yield return new UnityEngine.WaitForSeconds(GetComponent<UnityEngine.Animation>()[DrohneFiringAnimation].length);
		GetComponent<UnityEngine.Animation>().CrossFade(DrohneAfterFireAnimation);
		yield return new UnityEngine.WaitForSeconds(GetComponent<UnityEngine.Animation>()[DrohneAfterFireAnimation].length);
		GoRandom();
		GetComponent<UnityEngine.Animation>().Play("Idle");
	}

	public virtual void DrohneNonStop()
	{
		// With drone attacks off, later cycles pick only the cannon, or stop if it is also off.
		AllowDrohneBomb = false;
		for (int i = 0, count = DrohneLauncher.Length; i < count; i++)
		{
			DronePortControllerSpiderTank launcher = DrohneLauncher[i];
			launcher.RespawnAllow(true);
		}
	}
}
