/*
 * Drives a damageable part's health, its glowing eye tint and jitter, and its death. Start records
 * the starting health and shake. If StartVulnerable is set, it runs a two-second warm-up during
 * which Update fades the eye tint, and damage counts only after that. Each EnemyApplyDamage call
 * starts a coroutine that lowers health, retints the eyes through HealthGUIUpdate and fires the
 * half and quarter health events once each. At zero health it spawns the explosion and destroys
 * the object, and OnHitTrigger fires at most once per DelayEachHit seconds.
 */
using System;

[Serializable]
public class ShieldDamage : UnityEngine.MonoBehaviour
{
	[UnityEngine.HeaderAttribute("Health Settings")]
	public float hitPoints = 100f;

	public UnityEngine.Transform[] GlowEyes;

	public UnityEngine.Transform Explosion;

	[UnityEngine.HeaderAttribute("Start on play?")]
	public bool StartVulnerable;

	[UnityEngine.HeaderAttribute("What to call after death?")]
	public Triggeringa Trigger;

	[UnityEngine.HeaderAttribute("Health Condition Triggering")]
	public hptriga HealthCondition;

	[UnityEngine.HeaderAttribute("On Hit Triggering Setting")]
	public float DelayEachHit = 1;
	public UnityEngine.Events.UnityEvent OnHitTrigger;
	/// <summary>
	/// Set while the OnHitTrigger cooldown runs; hits landing then still deal damage but do not
	/// invoke the event again.
	/// </summary>
	private bool hitting;

	/// <summary>
	/// Starting health copied in Start; the tint ratio and the 50% and 25% thresholds are all
	/// measured against it.
	/// </summary>
	private float PrivatehitPoints;
	private float PrivateShake;
	private float damagetaken;

	private float alpha = 0.5f;

	/// <summary>
	/// Holds the first eye's starting local scale; Update jitters the scale around it.
	/// </summary>
	private UnityEngine.Vector3 originPosition;

	private float[] ColoringWhite = new float[] {0.43f,0.43f,0.43f,0.5f};
	/// <summary>
	/// Tint at full health; ColoringSakit below is the tint at zero health, and HealthGUIUpdate
	/// blends between the two.
	/// </summary>
	private float[] ColoringSihat = new float[] {0f,0.137f,0.275f, 0.5f};
	private float[] ColoringSakit = new float[] {1f,0.275f,0f,0.5f};

	public float Shake = 0.05f;
	public float MaxShake = 0.2f;

	private bool Vulnerable;
	private bool WarmUp;

	private float ColorRM = 0.43f;
	private float ColorGM = 0.43f;
	private float ColorBM = 0.43f;

	private float fireRate = 0.1f;
	private float nextFire = 0.0f;

	/// <summary>
	/// One-shot latches so each health event fires at most once per life.
	/// </summary>
	private bool sw50 = true;
	private bool sw25 = true;

	public float TestDamagePoint = 50f;

	[UnityEngine.ContextMenu("TEST DAMAGE!")]
	public virtual void DoSomething()
	{
		EnemyApplyDamage(TestDamagePoint);
	}

	public virtual void Start()
	{
		PrivatehitPoints = hitPoints;
		PrivateShake = Shake;
		// GlowEyes needs at least one entry here, and only that first eye's scale is shaken.
		originPosition = GlowEyes[0].localScale;
		if (StartVulnerable)
		{
			// Without this, Vulnerable stays false until something else starts WarmupCore, and
			// hits leave hitPoints unchanged.
			StartCoroutine_Auto(WarmupCore());
		}
	}

	public virtual System.Collections.IEnumerator WarmupCore()
	{
		WarmUp = true;
		yield return new UnityEngine.WaitForSeconds(2f);
		WarmUp = false;
		HealthGUIUpdate();
		Vulnerable = true;
		if (Trigger.WarmupTrigger)
		{
			Trigger.WarmupAffectedGameObject.SendMessage(Trigger.WarmupFunctionToCall, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void HealthGUIUpdate()
	{
		// Fraction of starting health left, floored at 0. With 100 starting HP at 50 and default
		// shake values, the ratio is 0.5 and Shake = 0.2 - 0.5*(0.2-0.05) = 0.125. The tint is
		// (0.5, 0.206, 0.1375), halfway between the two colors; at full health it is exactly
		// ColoringSihat with the starting shake.
		damagetaken = hitPoints / PrivatehitPoints;
		if  (!(damagetaken > 0))
		{
			damagetaken = 0;
		}
		float shakeDelta = (damagetaken * (MaxShake - PrivateShake));
		float newShake = (MaxShake - shakeDelta);
		Shake = newShake;
		float redDelta = (damagetaken * (ColoringSakit[0] - ColoringSihat[0]));
		float red = (ColoringSakit[0] - redDelta);
		float greenDelta = (damagetaken * (ColoringSakit[1] - ColoringSihat[1]));
		float green = (ColoringSakit[1] - greenDelta);
		float blueDelta = (damagetaken * (ColoringSakit[2] - ColoringSihat[2]));
		float blue = (ColoringSakit[2] - blueDelta);
		for (int i = 0, count = GlowEyes.Length; i < count; i++)
		{
			UnityEngine.Transform eye = GlowEyes[i];
			eye.GetComponent<UnityEngine.Renderer>().material.SetColor("_TintColor", new UnityEngine.Color(red,green,blue,0.5f));
		}
	}

	public virtual void EnemyApplyDamage(float damage)
	{
		// Runs as a coroutine so the OnHitTrigger cooldown can wait without blocking the caller.
		StartCoroutine_Auto(EnemyHitboxApplyDamage(damage));
		return;
	}

	public virtual System.Collections.IEnumerator EnemyHitboxApplyDamage(float damage)
	{
		// Once dead, further hits do nothing, so Detonate runs only once.
		if (!(hitPoints > 0))
		{
			yield break;
		}
		if (Vulnerable)
		{
			hitPoints = (hitPoints - damage);
			HealthGUIUpdate();
		}
		// The thresholds use not-greater-than, so landing exactly on 50 of 100 fires the event.
		// One large hit can fire both events and detonate in the same call.
		if (!(hitPoints > PrivatehitPoints * 0.5f)) 
		{
			if (sw50)
			{
				HealthCondition.Health50Less.Invoke();
				sw50 = false;
			}
		}
		if (!(hitPoints > PrivatehitPoints * 0.25f)) 
		{
			if (sw25)
			{
				HealthCondition.Health25Less.Invoke();
				sw25 = false;
			}
		}
		if (!(hitPoints > 0))
		{
			Detonate();
		}
		if (Vulnerable && !hitting)
		{
			OnHitTrigger.Invoke();
			hitting = true;
			yield return new UnityEngine.WaitForSeconds(DelayEachHit);
			hitting = false;
		}
	}

	public virtual void Detonate()
	{
		// Parented to this object's parent so the explosion outlives the Destroy below.
		UnityEngine.Transform explosion = ((UnityEngine.Transform) UnityEngine.Object.Instantiate(Explosion, transform.position, transform.rotation));
		explosion.parent = transform.parent;
		if (Trigger.DestroyedTrigger)
		{
			Trigger.DestroyedAffectedGameObject.SendMessage(Trigger.DestroyedFunctionToCall, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Update()
	{
		if (Vulnerable)
		{
			// insideUnitSphere has length at most 1, so the offset is at most Shake; rebuilding
			// from the stored scale each frame keeps it from drifting.
			GlowEyes[0].localScale = originPosition + (UnityEngine.Random.insideUnitSphere * Shake);
		}
		if (!WarmUp)
		{
			return;
		}
		// Every 0.1 s of warm-up, red drops by 0.025, so about 20 steps over 2 s take it from 0.43
		// down to 0. Green and blue are taken from the red value, floored at 0.137 and 0.275.
		if (!(UnityEngine.Time.time <= nextFire))
		{
			nextFire = UnityEngine.Time.time + fireRate;
			ColorRM -= 0.025f;
			ColorGM -= 0.025f;
			ColorBM -= 0.025f;
			ColorRM = UnityEngine.Mathf.Clamp(ColorRM, 0, 0.43f);
			ColorGM = UnityEngine.Mathf.Clamp(ColorRM, 0.137f, 0.43f);
			ColorBM = UnityEngine.Mathf.Clamp(ColorRM, 0.275f, 0.43f);
		}
		// Rewritten every warm-up frame; HealthGUIUpdate replaces this tint when the warm-up ends.
		for (int i = 0, count = GlowEyes.Length; i < count; i++)
		{
			UnityEngine.Transform eye = GlowEyes[i];
			eye.GetComponent<UnityEngine.Renderer>().material.SetColor("_TintColor", new UnityEngine.Color(ColorRM,ColorGM,ColorBM,0.5f));
		}
	}
}
