/*
 * Makes a shield flicker by setting random transparency on its renderers every 0.15 seconds.
 * Flickering starts on its own only when OnStartPlay is set. DestroyShield spawns an explosion,
 * optionally sends a named message to another object, then destroys this object.
 */
using UnityEngine;

[System.Serializable]
public class TriggeringShield
{
	public bool DestroyedTrigger;
	public GameObject DestroyedAffectedGameObject;
	public string DestroyedFunctionToCall;

	public TriggeringShield()
	{
		return;
	}
}

[System.Serializable]
public class CenturionShieldStatus : MonoBehaviour
{

	public bool OnStartPlay;
	public Renderer[] Affectedmaterial;
	public GameObject ShieldExplosionEffect;
	public Transform ShieldExplosionPos;
	public TriggeringShield Trigger = new TriggeringShield();

	public virtual void  Start()
	{
		if (OnStartPlay)
		{
			InvokeFlickering();
		}
		return;
	}

	public virtual void  InvokeFlickering()
	{
		InvokeRepeating("StartFlickering", 0, 0.15f);
		return;
	}

	public virtual void  StartFlickering()
	{
		// One alpha between 0.25 and 0.8 is drawn per tick and shared by every renderer, so all
		// parts flicker together.
		float randomalpha = Random.Range(0.25f, 0.8f);
		foreach (Renderer rm  in  Affectedmaterial)
		{
			Color NewColorMaterial = rm.material.color;
			NewColorMaterial.a = randomalpha;
			rm.material.color = NewColorMaterial;
		}
	}

	public virtual void  DestroyShield()
	{
		Instantiate(ShieldExplosionEffect, ShieldExplosionPos.position, ShieldExplosionPos.rotation);
		if (Trigger.DestroyedTrigger)
		{
			// DontRequireReceiver means no error is raised if the target has no method by that
			// name.
			Trigger.DestroyedAffectedGameObject.SendMessage(Trigger.DestroyedFunctionToCall, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(this.gameObject);
		return;
	}

	public virtual void  Main()
	{
		return;
	}
}
