/*
 * Destroys its object once lifeTime seconds, 0.1 by default, have passed since it was last
 * enabled.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class MuzzleLifetime : MonoBehaviour
{
	public float lifeTime = 0.1f;
	private float spawnTime;

	public virtual void OnEnable()
	{
		spawnTime = Time.time;
	}

	public virtual void Update()
	{
		if (Time.time > spawnTime + lifeTime)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
