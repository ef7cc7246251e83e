/*
 * Plays the AlarmGue clip on a loop through the attached AudioSource, either at start when
 * OnStartPlay is set or whenever Alarming is called.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AlarmSound : MonoBehaviour {
	public AudioClip AlarmGue;
	public bool OnStartPlay;
	
	void Start () {
		if(OnStartPlay)
			Alarming();
	}
	
	public void Alarming() {
		GetComponent<AudioSource>().clip = AlarmGue;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
	}
}
