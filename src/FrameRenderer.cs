using UnityEngine;

/// <summary>
/// Shows one cell of the object's sprite sheet: frame is the column, loop the row, counted from the
/// top left. The sheet's size in cells is set per object.
/// </summary>
public class FrameRenderer : MonoBehaviour {
	public int columns = 16;
	public int rows = 4;
	
	public void SetFrame(int frame, int loop) {
		Material m = renderer.material;
		m.mainTextureScale = new Vector2(1.0f / columns, 1.0f / rows);
		// Texture v runs up from the bottom, so row 0 is the top strip.
		m.mainTextureOffset = new Vector2((float)frame / columns, 1 - (float)(loop + 1) / rows);
	}
}
