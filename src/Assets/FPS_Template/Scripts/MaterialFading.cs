/*
 * Pulses the alpha of one material slot on this object's renderer between 0 and 1.
 */
using UnityEngine;

[System.Serializable]
public class MaterialFading : MonoBehaviour {

	public int MaterialSlot;
	public float duration;

	public MaterialFading()
	{
		duration = 2.0f;
	}
	
	public virtual void Update () {
	
		// The alpha rises and falls once every 2 × duration seconds, which is 4 seconds at the
		// default.
		float lerp = Mathf.PingPong(Time.time, duration) / duration;
		Color color = GetComponent<Renderer>().materials[MaterialSlot].color;
		color.a = lerp;
		GetComponent<Renderer>().materials[MaterialSlot].color = color;
	}

	public virtual void Main(){}
}
