/*
 * When OnStartPlay is set, a countdown flashes the light and beeps, slowly then faster, and
 * finally calls ExplodeNow, which spawns the explosion, optionally messages the object named in
 * C4Trigger, and destroys the bomb.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class C4Trigger {
	public bool TriggerAfterExplode;
	public GameObject AffectedGameObject;
	public string ScriptToTrigger;
}

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class C4TimerBomb : MonoBehaviour {
	public bool OnStartPlay;
	public float StartDelay = 1;

	public Light C4Light;
	public AudioClip BeepSound;

	public float DelayBeforeExplode = 10;
	public GameObject Explosion;

	public C4Trigger Trigger;

	private float Rate = 2;

	public virtual IEnumerator Start() {
		C4Light.range = 0;
        if (OnStartPlay) {
            InvokeRepeating("InvokeTimer", StartDelay, Rate);
            // With the default 10 seconds, beeps come every 2 seconds until second 7, then every
            // 0.5 seconds until second 10; StartDelay shifts only the first beep, not the
            // explosion.
            yield return new WaitForSeconds(DelayBeforeExplode * 0.7f);

            // Stops the slow repeat before the faster one starts, or both would keep beeping.
            CancelInvoke();
            Rate = 0.5f;
            InvokeRepeating("InvokeTimer", 0, Rate);

            yield return new WaitForSeconds(DelayBeforeExplode * 0.3f);
            ExplodeNow();
        }	
    }

    public virtual void InvokeTimer() {
		StartCoroutine(InvokeTimerA());
	}

	public virtual IEnumerator InvokeTimerA() {
		GetComponent<AudioSource>().PlayOneShot(BeepSound, AudioListener.volume);
		C4Light.range = 1.72f;

		yield return new WaitForSeconds(0.2f);

		C4Light.range = 0;
	}

	public virtual void ExplodeNow() {
		Instantiate(Explosion, transform.position, transform.rotation);
		if (Trigger.TriggerAfterExplode) Trigger.AffectedGameObject.SendMessage(Trigger.ScriptToTrigger, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
