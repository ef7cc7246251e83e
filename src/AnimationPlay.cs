/*
 * Plays the attached Animation component's default clip when PlayAnim is called.
 */
using UnityEngine;

public class AnimationPlay : MonoBehaviour {
	public void PlayAnim () {
		GetComponent<Animation>().Play();
	}
}
