/*
 * Cycles a Light's color between two colors once StartStrobe is called, either from the inspector
 * flag at Start or from outside.
 */
using UnityEngine;

[System.Serializable]
public class LightStrobe : MonoBehaviour
{
	public bool OnStartPlay;
	public float duration = 5.0f;
	public Color color0 = Color.red;
	public Color color1 = Color.black;
	bool StrobeEnable = false;


	public virtual void Start()
	{
        GetComponent<Light>().color = Color.black;
		
		if (OnStartPlay == true)
		StartStrobe();
	}

	public virtual void StartStrobe()
	{
		StrobeEnable = true;		
	}
	
	public virtual void Update()
	{
		if (StrobeEnable == true)
		{
		// PingPong maps time to a 0→1→0 value, so with duration 5 one full round trip takes 10
		// seconds.
		float lerp = Mathf.PingPong(Time.time, duration) / duration;
		GetComponent<Light>().color = Color.Lerp(color0, color1, lerp);			
		}

	}

	public virtual void Main(){

	}
}
