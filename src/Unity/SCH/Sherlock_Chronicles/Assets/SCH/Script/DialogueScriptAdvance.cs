/*
 * Plays a dialogue built from Talking entries, moving on by clicks on ChatBox while the game is
 * not paused. StartDialogue shows entry comboPointer: its subtitle, voice clip with optional
 * lipsync target, portrait, gesture animation and message trigger. TextSkipper moves to the next
 * entry, but in typewriter mode the first click only completes the text Update is revealing
 * character by character. After the last entry the UI is hidden, the object destroyed and
 * EndwhatToTrigger sent to EndobjectToTrigger.
 */
using UnityEngine;


/// <summary>
/// Settings for one dialogue line; each enable flag switches on one part of how StartDialogue
/// presents it.
/// </summary>
[System.Serializable]
public class Chatit
{

	public bool enableVoice;
	public bool enableSpeech;
	public bool enablePotrait;
	public bool enableAnimation;
	[Multiline(4)]public string subtitles;
	public Texture Potrait;

	public narator Narration;
	[System.Serializable]
	public class narator
	{
		public AudioClip voices;
		public bool AllowLipsync;
		public GameObject LipsyncModel;
		}
	public animator AnimationGesture;
	[System.Serializable]
	public class animator 
	{
		public GameObject Model;
		public string AnimationName;
		public bool SmoothAnimationTransition = true;
		public string IdleAnimationName = "Idle";
		public bool Loop;
		}
	public bool trigger;
	public GameObject objectToTrigger;
	public string whatToTrigger;
	}

[System.Serializable]

public class DialogueScriptAdvance : MonoBehaviour
{



	public bool PlayOnStart;
	public GUITexture ChatBox;
	public GUIText DialogText;
	public GUITexture PotraitBox;
	public SubtitleWriting TypeOfSubtitleWriting;
	public Chatit[] Talking;
	/// <summary>
	/// Seconds between revealed characters, measured against Time.time, so GameSpeed's
	/// Time.timeScale changes the typing rate too.
	/// </summary>
	float SpeedOfTypingSubtitle = 0.03f;
	public bool EndTrigger;
	public GameObject EndobjectToTrigger;
	public string EndwhatToTrigger;
	
	/// <summary>
	/// Index of the entry currently shown; StartDialogue does not advance it, TextSkipper does.
	/// </summary>
	public int comboPointer;
	bool safety;
	bool enableNext;
	PauseControl PauseStatus;
	/// <summary>
	/// x is the current subtitle's length and Xa how many of its characters are shown; typing is
	/// done when Xa reaches x.
	/// </summary>
	int x, Xa;
	float TypeTime;
	bool starttyping;
	public virtual void Start ()
	{
		PauseStatus =  (PauseControl) GameObject.Find("PauseControl").GetComponent (typeof(PauseControl));
		ChatBox.enabled = false;
		DialogText.enabled = false;
		if (PotraitBox != null)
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
					TextSkipper();
		}
		
		// Reveals at most one character per frame, waiting SpeedOfTypingSubtitle between them: a
		// 60-character line takes at least 1.8 seconds, longer if frames are slower than 0.03 s.
		if(TypeOfSubtitleWriting == SubtitleWriting.chicagotypewriter)
		if(starttyping == true)	
		if(Xa<x)
		if (Time.time > TypeTime) {
			Xa++;
		
			DialogText.GetComponent<GUIText> ().text = Talking [comboPointer].subtitles.Substring(0,Xa).ToString();
			TypeTime = Time.time + SpeedOfTypingSubtitle;
		}
		
		
	}




public virtual void TextSkipper ()
{
	if(TypeOfSubtitleWriting == SubtitleWriting.chicagotypewriter)
	{		
		// A click during typing shows the whole line at once; only a click after it is complete
		// advances to the next entry.
		if(Xa < x)
		{
					Xa = x;
				DialogText.GetComponent<GUIText> ().text = Talking[comboPointer].subtitles.Substring(0,x).ToString();
			
		}else{
		
			comboPointer++;
			RestartDialogue ();
			}
		}
		
		// FlashAppear lines are shown whole, so every click advances.
		if(TypeOfSubtitleWriting == SubtitleWriting.FlashAppear)
		{
			
			comboPointer++;
			RestartDialogue ();
		
		
		}
	}








	public virtual void StartDialogue ()
	{
		ChatBox.enabled = true;
		DialogText.enabled = true;
		if (PotraitBox != null)
		PotraitBox.enabled = true;
		
		// Past the last entry: clears every entry's text and voice, stops gesture animations,
		// hides the UI and resets comboPointer before destroying the object.
		if (comboPointer == Talking.Length) {
			foreach(Chatit CurTalk in Talking) {
				starttyping = false;
						CurTalk.enableSpeech = false;
						CurTalk.enableVoice = false;
						CurTalk.Narration.voices = null;
						CurTalk.subtitles = null;
						if (CurTalk.enableVoice)GetComponent<AudioSource>().Stop();
						if (CurTalk.enableAnimation){
							GameObject thisOne = CurTalk.AnimationGesture.Model;
							thisOne.GetComponent<Animation>().Stop(CurTalk.AnimationGesture.AnimationName);
							}
						
						}
						ChatBox.enabled = false;
						DialogText.enabled = false;
						if (PotraitBox != null)
						PotraitBox.enabled = false;
						comboPointer = 0;
						Destroy (this.gameObject);
						if (EndTrigger)
						EndobjectToTrigger.SendMessage(EndwhatToTrigger);
				} else 
				{
			
						// The full text is set here; in typewriter mode Xa = 0 makes Update
						// replace it with a growing prefix.
						if (Talking [comboPointer].enableSpeech) {
								DialogText.GetComponent<GUIText> ().text = Talking [comboPointer].subtitles;
								x = Talking [comboPointer].subtitles.Length;
								if(TypeOfSubtitleWriting == SubtitleWriting.chicagotypewriter)
								Xa = 0;
								if(TypeOfSubtitleWriting == SubtitleWriting.FlashAppear)
								Xa = x;
								starttyping = true;
			}
		
						if (Talking [comboPointer].enableVoice) {
						GetComponent<AudioSource>().Stop();
						GetComponent<AudioSource>().clip = Talking [comboPointer].Narration.voices;
						GetComponent<AudioSource>().Play ();
						// The facialmouth component on this object gets LipsyncModel, or null when
						// lipsync is off for this entry.
						if(Talking [comboPointer].Narration.AllowLipsync)
						{
						facialmouth myobject = (facialmouth) GetComponent(typeof(facialmouth));
						myobject.DialogueScript = Talking [comboPointer].Narration.LipsyncModel;
						}else if(!Talking [comboPointer].Narration.AllowLipsync)
						{
						facialmouth myobject = (facialmouth) GetComponent(typeof(facialmouth));
						myobject.DialogueScript = null;

						}
						}									
		
						if (Talking [comboPointer].enablePotrait) {
						if (PotraitBox)
						PotraitBox.enabled = true;
						if (PotraitBox)PotraitBox.GetComponent<GUITexture> ().texture = Talking [comboPointer].Potrait;
							}else{
							if (PotraitBox)PotraitBox.enabled = false;
							}
							
						if (Talking [comboPointer].enableAnimation) {
						GameObject thisOne = Talking [comboPointer].AnimationGesture.Model;
						// The gesture sits on a higher layer than the idle clip, so it overrides
						// idle while playing, and when a non-looping gesture ends the idle clip
						// remains.
						thisOne.GetComponent<Animation>()[Talking [comboPointer].AnimationGesture.IdleAnimationName].layer = 2;
						thisOne.GetComponent<Animation>()[Talking [comboPointer].AnimationGesture.AnimationName].layer = 3;
						if(!Talking [comboPointer].AnimationGesture.SmoothAnimationTransition)
						thisOne.GetComponent<Animation>().Stop();
						thisOne.GetComponent<Animation>().CrossFade(Talking [comboPointer].AnimationGesture.IdleAnimationName);
						if (Talking [comboPointer].AnimationGesture.Loop)
						thisOne.GetComponent<Animation>()[Talking [comboPointer].AnimationGesture.AnimationName].wrapMode = WrapMode.Loop;
						else
						thisOne.GetComponent<Animation>()[Talking [comboPointer].AnimationGesture.AnimationName].wrapMode = WrapMode.Default;
						thisOne.GetComponent<Animation>().CrossFade(Talking [comboPointer].AnimationGesture.AnimationName);
						}
						
						if (Talking [comboPointer].trigger)
						Talking [comboPointer].objectToTrigger.SendMessage(Talking [comboPointer].whatToTrigger);

				}

		}
	public virtual void RestartDialogue ()
	{
	safety = true;
	StartDialogue ();
		}
}
