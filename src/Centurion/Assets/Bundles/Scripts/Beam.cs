/*
 * Plays the beam sound, damages colliders in its trigger for the clip's length, then swaps the
 * wave for an after-effect and removes itself three seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Beam : MonoBehaviour {
    public AudioClip BeamSound;
    public GameObject BeamWaveEffect;

    public ParticleSystem BeamAfterEffect;

    private bool Hurting;

    public virtual IEnumerator Start() {
        Hurting = true;

        GetComponent<AudioSource>().clip = BeamSound;
        GetComponent<AudioSource>().Play();
        
        yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
        Destroy(BeamWaveEffect);

        Hurting = false;
        BeamAfterEffect.Play();

        Destroy(gameObject, 3);
    }

    public virtual void Update() {

    }

    public virtual void OnTriggerStay(Collider other) {
        if (Hurting) {
            // Both messages go to each collider; missing receivers are ignored, and damage repeats
            // every physics step.
            other.SendMessage("EnemyHitboxApplyDamage", 0.3f, SendMessageOptions.DontRequireReceiver);
            other.SendMessage("FriendHitboxApplyDamage", 0.3f, SendMessageOptions.DontRequireReceiver);
        }
    }
}
