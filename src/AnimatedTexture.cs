using UnityEngine;

public class AnimatedTexture : MonoBehaviour {
    public int colCount = 4;
    public int rowCount = 4;

    public int rowNumber = 0; //Zero Indexed						
    public int colNumber = 0; //Zero Indexed						
    public int totalCells = 4;
    public int fps = 25;

    public Vector2 offset;

    void Update() {
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
    }
	
    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps) {

        // Calculate index
        int index = (int)(Time.time * fps);

        // Repeat when exhausting all cells
        index = index % totalCells;

        // Size of every cell
        float sizeX = 1.0f / colCount;
        float sizeY = 1.0f / rowCount;
        Vector2 size = new Vector2(sizeX, sizeY);

        // split into horizontal and vertical index
        int uIndex = index % colCount;
        int vIndex = index / colCount;

        // build offset
        // v coordinate is the bottom of the image in opengl so we need to invert.

        offset = new Vector2((uIndex + colNumber) * size.x, 1.0f - size.y - (vIndex + rowNumber) * size.y);

        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);
    }
}
