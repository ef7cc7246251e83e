/*
 * Shows the skip button only when a scene is loaded again: the first load saves a PlayerPrefs
 * entry for that scene, and later loads show the button after two seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SkipEvent : MonoBehaviour {

	public GameObject SkipEvenButton;

public void Start () {
		// For example, scene 3 checks the key "Level3", and a missing key reads as empty.
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("Level" + Application.loadedLevel))) {
			PlayerPrefs.SetString("Level" + Application.loadedLevel, "Level" + Application.loadedLevel); //ID for skip enable button
			print ("Skip data not found. Creating one");
			PlayerPrefs.Save ();
	} else
		StartCoroutine (ActivateSkipButton ());
	}
	
public IEnumerator ActivateSkipButton () {
		yield return new WaitForSeconds (2);
		SkipEvenButton.SetActive (true);
	}
}
