/*
 * Scrolls the main texture of every material on the renderer along x, y or both, at scrollSpeed
 * units per second.
 */
using UnityEngine;

[System.Serializable]
public class TextureScroll : MonoBehaviour {
	 
	public bool PanX;
	public bool PanY;
	public float scrollSpeed;
	private Material[] Materials;

	public TextureScroll()
	{
		scrollSpeed = 1.0f;
	}
	public virtual void Start () {
	
		Materials = GetComponent<Renderer>().materials;
	}
	
	public virtual void Update () 
	{
		float offsetX;
		// The offset is Time.time times scrollSpeed and is not accumulated, so at speed 0.5 and 4
		// s it is 2.
		if (PanX == true)
		offsetX = Time.time * scrollSpeed;
		else offsetX = 0;
		
		float offsetY;
		if (PanY == true)
		offsetY = Time.time * scrollSpeed;
		else offsetY = 0;
		
		foreach(var material in Materials)
		material.SetTextureOffset("_MainTex",new Vector2(offsetX,offsetY));
	}

	public virtual void Main(){}
}
