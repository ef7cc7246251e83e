/*
 * Plays background music on the attached AudioSource and ramps its volume frame by frame. Start
 * saves the source's starting volume as the fade-in target and can start the first level clip.
 * fadeIn and fadeOut set flags that Update reads, and each clears the other. The play methods swap
 * the clip, first zeroing the volume when FadeInEveryMusic is set.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public partial class AudioController : MonoBehaviour
{
	public AudioClip[] levelBGM;
	public AudioClip scoreBGM;
	public bool PlayOnStart;
	public bool isFadeIn;
	public bool isFadeOut;
	public bool FadeInEveryMusic;
	public float FadeValue;
	float audio1Volume;
	float audio2Volume;
	public AudioController() {
		PlayOnStart = true;
		FadeValue = 0.5f;
	}

	public virtual  void Start()
	{
		// Read before any zeroing, so a fade-in climbs back to the starting volume, for example
		// 0.8.
		audio2Volume = GetComponent<AudioSource>().volume;
		if (PlayOnStart && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(levelBGM, null))
		{
			playLevelBGM(0);
			if (isFadeIn)
			{
				GetComponent<AudioSource>().volume = 0f;
			}
		}
	}

	public virtual  void Update()
	{
		if (isFadeIn)
		{
			if (GetComponent<AudioSource>().volume < audio2Volume)
			{
				// With FadeValue 0.5, rising from 0 to 0.8 takes about 1.6 seconds.
				GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume + FadeValue * UnityEngine.Time.deltaTime;
			}
			else
			{
				isFadeIn = false;
			}
		}
		if (isFadeOut)
		{
			// The fade-out ends once the volume is at or below 0.01.
			if (GetComponent<AudioSource>().volume > 0.01f)
			{
				GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume - FadeValue * UnityEngine.Time.deltaTime;
			}
			else
			{
				isFadeOut = false;
			}
		}
	}

	public virtual  void playScoreBGM()
	{
		if (FadeInEveryMusic)
		{
			GetComponent<AudioSource>().volume = 0f;
			fadeIn();
		}
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().clip = scoreBGM;
		GetComponent<AudioSource>().Play();
	}

	public virtual  void playLevelBGM(int i)
	{
		if (FadeInEveryMusic)
		{
			GetComponent<AudioSource>().volume = 0f;
			fadeIn();
		}
		GetComponent<AudioSource>().Stop();
		// i must be a valid index into levelBGM.
		GetComponent<AudioSource>().clip = levelBGM[i];
		GetComponent<AudioSource>().Play();
	}

	public virtual  void fadeIn()
	{
		isFadeIn = true;
		isFadeOut = false;
	}

	public virtual  void fadeOut()
	{
		isFadeOut = true;
		isFadeIn = false;
	}

	public virtual  void Main()
	{
	}
}
