/*
 * Cycles a GUITexture through the textures in GUItap.GUI2d while activated, and hides it
 * otherwise. Start activates it when OnStartPlay is set. frameIndex grows by speedchange per
 * second, and its whole part picks the texture.
 */
using UnityEngine;

[System.Serializable]
public class GUItextureEFF {
	public GUITexture GUItaptexture;
	public Texture2D[] GUI2d;
	[Range(0,10)]
	public float speedchange;

	public GUItextureEFF()
	{
		speedchange = 1.0f;
	}
		
}

[System.Serializable]
public class GUITextureChanger : MonoBehaviour {

	public bool OnStartPlay;
	public GUItextureEFF GUItap;
	bool Activated = false;
	float frameIndex;

	public virtual void Start () {
	
	if (OnStartPlay == true)
		Activate(true);		
	}
	
	public virtual void LateUpdate () {
	
	if (Activated == true)
		{
		GUItap.GUItaptexture.GetComponent<GUITexture>().enabled = true;		
		if (GUItap.GUItaptexture.GetComponent<GUITexture>().enabled)
		{
				// This wraps at Length - 0.9, so the last texture shows only briefly. With 4
				// textures and speed 1, slot 3 lasts about 0.1 s, while each other slot lasts 1 s.
				if (frameIndex < GUItap.GUI2d.Length - 0.9f)
				frameIndex += GUItap.speedchange * Time.deltaTime;
			
				else
				if (frameIndex >= GUItap.GUI2d.Length - 0.9f)
				frameIndex = 0;	
		
				GUItap.GUItaptexture.GetComponent<GUITexture>().texture = GUItap.GUI2d[(int)frameIndex];
		}
			
		}
		
		else 
		GUItap.GUItaptexture.GetComponent<GUITexture>().enabled = false;
	}

	public virtual void Activate (bool active) {
	
	Activated = active;
	}

	public virtual void Main(){}
}
