/*
 * Shows a linear dialogue one line per call. StartDialogue displays the subtitle, voice and
 * Potrait at comboPointer and then advances it. A left click on ChatBox calls it again through
 * RestartDialogue while the game is not paused, but only once safety has been set by PlayOnStart
 * or RestartDialogue. The call after the last line hides the UI, destroys the object and can send
 * whatToTrigger to objectToTrigger.
 */
using UnityEngine;

[System.Serializable]
public class DialogueScript : MonoBehaviour
{
	public bool PlayOnStart;
	public GUITexture ChatBox;
	public GUIText DialogText;
	public GUITexture PotraitBox;
	public bool enableVoice;

	public AudioClip[] voices;
	public bool enableSpeech;
	public string[] subtitles;
	public bool enablePotrait;

	public Texture[] Potrait;
	int comboPointer;
	bool safety;
	
	public bool trigger;
	public GameObject objectToTrigger;
	public string whatToTrigger;
	
	
	
		private bool enableNext;
		PauseControl PauseStatus;
		public virtual void Start ()
		{
		PauseStatus = (PauseControl) GameObject.Find("PauseControl").GetComponent (typeof(PauseControl));
				ChatBox.enabled = false;
				DialogText.enabled = false;
				if (PotraitBox)
					PotraitBox.enabled = false;
				if (PlayOnStart){
				safety = true;
				StartDialogue ();
				}
		}
	
		public virtual void Update ()
		{
		if (Input.GetMouseButtonDown (0)) {
				if (ChatBox.HitTest (Input.mousePosition)
						&& safety == true && PauseStatus.isPause == false)
					RestartDialogue ();
				
		
			}
		}

		public virtual void StartDialogue ()
		{
				ChatBox.enabled = true;
				DialogText.enabled = true;
				if (PotraitBox)
					PotraitBox.enabled = true;
		
				// With three subtitles, calls show indices 0, 1 and 2, and the fourth call finds 3
				// == Length and ends the dialogue.
				if (comboPointer == subtitles.Length) {
						enableSpeech = false;
						enableVoice = false;
						voices = null;
						subtitles = null;
						comboPointer = 0;
						ChatBox.enabled = false;
						DialogText.enabled = false;
						// Destroy takes effect at the end of the frame, so the steps below still
						// run.
						Destroy (this.gameObject);
						if (enableVoice)GetComponent<AudioSource>().Stop();
						if (PotraitBox != null)
						PotraitBox.enabled = false;
						
						if (trigger)
						objectToTrigger.SendMessage(whatToTrigger);
				} else 
				{
			
						if (enableSpeech) 
						DialogText.GetComponent<GUIText> ().text = subtitles [comboPointer];
		
						if (enableVoice) {
						GetComponent<AudioSource>().Stop();
						// voices and Potrait are indexed like subtitles, so when enabled they need
						// at least as many entries.
						GetComponent<AudioSource>().clip = voices [comboPointer];
						GetComponent<AudioSource>().Play ();
							}									
		
						if (enablePotrait && PotraitBox) 
						PotraitBox.GetComponent<GUITexture> ().texture = Potrait [comboPointer];
					
			comboPointer++;
				
				}

		}
	public virtual void RestartDialogue ()
	{
	safety = true;
	StartDialogue ();
		}
}
