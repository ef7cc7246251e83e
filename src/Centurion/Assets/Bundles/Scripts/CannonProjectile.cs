/*
 * Flies a projectile straight ahead and explodes it on timeout or on hitting anything not tagged
 * BulletTagging.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CannonProjectile : MonoBehaviour {

    public GameObject Explosion;
    public float TimeOut = 20;
    public float MissileSpeed = 60;

    public virtual IEnumerator Start() {
        yield return new WaitForSeconds(TimeOut);
        Detonate();
    }

    public virtual void LateUpdate() {
        // Moves MissileSpeed units per second along its own forward axis, without using physics
        // velocity.
        transform.position = transform.position + transform.forward * MissileSpeed * Time.deltaTime;
    }

    public virtual void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag != "BulletTagging") Detonate();
    }
    
    public virtual void Detonate() {
        Instantiate(Explosion, transform.position, transform.rotation);
        Kill();
    }

    /// <summary>
    /// Destroying the object also ends the pending timeout coroutine in Start.
    /// </summary>
    public virtual void Kill() {
        Destroy(gameObject);
    }
}
