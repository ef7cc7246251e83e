/*
 * Flies straight along its forward axis at MissileSpeed units per second. It detonates on its
 * first collision with anything not tagged BulletTagging, or after TimeOut seconds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class HellFireMissile : MonoBehaviour
{
	public GameObject Explosion;
	public GameObject AParticle;
	public float TimeOut = 20f;
	public float MissileSpeed = 10f;

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(TimeOut);
		Detonate();
	}

	public virtual void LateUpdate()
	{
		base.transform.position = base.transform.position + base.transform.forward * MissileSpeed * Time.deltaTime;
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag != "BulletTagging")
		{
			Detonate();
		}
	}

	public virtual void Detonate()
	{
		UnityEngine.Object.Instantiate(Explosion, base.transform.position, base.transform.rotation);
		// The trail stops looping and is unparented, so it fades out over 3 s instead of vanishing
		// with the missile.
		ParticleSystem loop = (ParticleSystem)AParticle.GetComponent(typeof(ParticleSystem));
		loop.loop = false;
		AParticle.transform.parent = null;
		UnityEngine.Object.Destroy(AParticle.gameObject, 3f);
		Kill();
	}

	public virtual void Kill()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public virtual void Main()
	{
	}
}
