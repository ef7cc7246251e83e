/*
 * Each frame, averages the spectrum of this object's audio over a frequency band, scales it to
 * 0–100 and passes it to whichever faceposer on DialogueScript TypeOfFaceposer selects. Start must
 * allocate freqData before BandVol runs.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class facialmouth : MonoBehaviour
{
	public GameObject DialogueScript;
	private float[] freqData;
	private int nSamples = 1024;
	private int fMax = 24000;
	private bool talkingnow = false;
	public int volume = 40;
	public int frqLow = 200;
	public int frqHigh = 800;
	public float DATAREAD = 0;
	public FaceposerType TypeOfFaceposer;
	
	public virtual float BandVol(float fLow, float fHigh)
	{
		fLow = Mathf.Clamp(fLow, 20, fMax);
		fHigh = Mathf.Clamp(fHigh, fLow, fMax);
		GetComponent<AudioSource>().GetSpectrumData(freqData, 0, FFTWindow.BlackmanHarris);
		// A bin index is f*1024/24000, so the default 200 and 800 Hz give bins 8 and 34, and 27
		// bins are averaged.
		int n1 = (int)Mathf.Floor(fLow * nSamples / fMax);
		int n2 = (int)Mathf.Floor(fHigh * nSamples / fMax);
		float sum = 0;
		int n = n1;
		while (n <= n2)
		{
			sum += freqData[n];
			n += 1;
		}
		return sum / (n2 - n1 + 1);
	}
	
	public virtual void Start()
	{
		freqData = new float[nSamples];
	}
	
	public virtual void Update()
	{
		if (DialogueScript)
		{
			float DATACALL = Mathf.Clamp(BandVol(frqLow, frqHigh) * volume * 2, 0, 100);
			// Mathf.Lerp caps its factor at 1, so the output ramps up over the first 10 s of game
			// time, reaching half strength at 5 s.
			DATAREAD = Mathf.Lerp(0, DATACALL, Time.time * 0.1f);
			if (TypeOfFaceposer == FaceposerType.UsePritetixFaceposer)
			{
				((PritetixFaceposer)DialogueScript.GetComponent(typeof(PritetixFaceposer))).FaceTalking(DATAREAD);
			}
			if (TypeOfFaceposer == FaceposerType.UseGenericFaceposer)
			{
				((GenericFaceposer)DialogueScript.GetComponent(typeof(GenericFaceposer))).FaceTalking(DATAREAD);
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
