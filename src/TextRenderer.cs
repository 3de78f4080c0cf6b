/*
 * Builds a mesh of textured quads that draws a string from a one-row bitmap font atlas. Awake
 * scales the object, fills the shared glyph tables once and renders defaultText; SetText can
 * rebuild the mesh later. Each character becomes a quad whose width in mesh units is its glyph
 * width in pixels, with UVs cut from that glyph's strip.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class TextRenderer : MonoBehaviour {
	private string text;
	private int lineHeight = 8;
	private float textureSize = 512;
	
	/// <summary>
	/// Shared by all instances and indexed by character code minus 32, so entry 0 is code 32 and
	/// entry 94 is code 126.
	/// </summary>
	static private int[] glyphWidths;
	static private int[] glyphOffsets;
	static private int across;
	
	private Vector3[] vertexList;
	private int[] faceList;
	private Vector2[] textureList;
	public int scaleReduction;
	
	public string defaultText = "";
	
	// Use this for initialization
	public void Awake () {
		// With scaleReduction 8, an 8-pixel line ends up one world unit tall.
		transform.localScale = new Vector3(1.0F / scaleReduction, 1.0F / scaleReduction, 1.0F / scaleReduction);
		SetUpMetrics ();
		string t = defaultText;
		// Turns a typed backslash-n in the inspector text into a real newline.
		t = t.Replace("\\n", "\n");
		SetText (t);
	}
	
	// Set up the glyph width and offset arrays
	public void SetUpMetrics() {
		// across is never reset, so this guard is what keeps a second fill from shifting every
		// offset.
		if (glyphWidths != null) { return; }
		glyphWidths = new int[95];
		glyphOffsets = new int[95];
		
		Glyph (32, 6);
		Glyph (33, 2);
		Glyph (34, 4);
		Glyph (35, 6);
		Glyph (36, 5);
		Glyph (37, 6);
		Glyph (38, 5);
		Glyph (39, 2);
		Glyph (40, 3);
		Glyph (41, 3);
		Glyph (42, 6);
		Glyph (43, 6);
		Glyph (44, 3);
		Glyph (45, 4);
		Glyph (46, 2);
		Glyph (47, 4);
		Glyph (48, 5);
		Glyph (49, 4);
		Glyph (50, 5);
		Glyph (51, 5);
		Glyph (52, 5);
		Glyph (53, 5);
		Glyph (54, 5);
		Glyph (55, 5);
		Glyph (56, 5);
		Glyph (57, 5);
		Glyph (58, 2);
		Glyph (59, 3);
		Glyph (60, 4);
		Glyph (61, 4);
		Glyph (62, 4);
		Glyph (63, 5);
		Glyph (64, 6);
		Glyph (65, 5);
		Glyph (66, 5);
		Glyph (67, 5);
		Glyph (68, 5);
		Glyph (69, 4);
		Glyph (70, 4);
		Glyph (71, 5);
		Glyph (72, 5);
		Glyph (73, 2);
		Glyph (74, 5);
		Glyph (75, 5);
		Glyph (76, 4);
		Glyph (77, 6);
		Glyph (78, 6);
		Glyph (79, 5);
		Glyph (80, 5);
		Glyph (81, 5);
		Glyph (82, 5);
		Glyph (83, 5);
		Glyph (84, 4);
		Glyph (85, 5);
		Glyph (86, 6);
		Glyph (87, 6);
		Glyph (88, 6);
		Glyph (89, 6);
		Glyph (90, 4);
		Glyph (91, 3);
		Glyph (92, 4);
		Glyph (93, 3);
		Glyph (94, 4);
		Glyph (95, 5);
		Glyph (96, 3);
		Glyph (97, 5);
		Glyph (98, 5);
		Glyph (99, 5);
		Glyph (100, 5);
		Glyph (101, 4);
		Glyph (102, 4);
		Glyph (103, 5);
		Glyph (104, 5);
		Glyph (105, 2);
		Glyph (106, 5);
		Glyph (107, 5);
		Glyph (108, 4);
		Glyph (109, 6);
		Glyph (110, 6);
		Glyph (111, 5);
		Glyph (112, 5);
		Glyph (113, 5);
		Glyph (114, 5);
		Glyph (115, 5);
		Glyph (116, 4);
		Glyph (117, 5);
		Glyph (118, 6);
		Glyph (119, 6);
		Glyph (120, 6);
		Glyph (121, 6);
		Glyph (122, 4);
		Glyph (123, 4);
		Glyph (124, 2);
		Glyph (125, 4);
		Glyph (126, 5);
	}
	
	// Register a glyph width and offset.
	void Glyph(int glyph, int width) {
		// Offsets are running sums of earlier widths: code 32 gets 0, 33 gets 6, 34 gets 8, 35
		// gets 12.
		int g = glyph - 32;
		glyphWidths[g] = width;
		glyphOffsets[g] = across;
		
		across += width;
	}
	
	// Set the text
	public void SetText(string toText) {
		text = toText;
		
		// Buffers hold one quad (4 vertices, 6 indices) per character, newlines and skipped
		// characters included.
		vertexList = new Vector3[text.Length * 4];
		faceList = new int[text.Length * 6];
		textureList = new Vector2[text.Length * 4];
		
		int horizontalOffset = 0;
		int verticalOffset = 0;
		int baseV = 0;
		int baseF = 0;
		
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		
		for (int i = 0; i < text.Length; i ++) {
			int glyph = text[i];
			
			Debug.Log (glyph);
			
			// A newline returns to the left edge and moves down lineHeight plus one pixel, drawing
			// nothing.
			if (glyph == 13 || glyph == 10) { // If we received a linefeed or carriage return.
				horizontalOffset = 0;
				verticalOffset -= lineHeight + 1;
				continue;
			}
			
			glyph -= 32;
			if (glyph < 0 || glyph >= glyphWidths.Length) {
				continue;
			}
			
			int width = glyphWidths[glyph];
			// Pixel width and offset become UV units of the 512-pixel atlas; a 5-pixel glyph spans
			// 5/512 of it.
			float textureWidth = width / textureSize;
			float textureOffset = glyphOffsets[glyph] / textureSize;
			if (width == 0) { continue; }
			
			baseV = 4 * i;
			
			// Corners run top-left, top-right, bottom-right, bottom-left, with the bottom
			// lineHeight below verticalOffset.
			vertexList[baseV + 0] = new Vector3(horizontalOffset, verticalOffset, 0);
			vertexList[baseV + 1] = new Vector3(horizontalOffset + width, verticalOffset, 0);
			vertexList[baseV + 2] = new Vector3(horizontalOffset + width, verticalOffset - lineHeight, 0);
			vertexList[baseV + 3] = new Vector3(horizontalOffset, verticalOffset - lineHeight, 0);
		
			// v runs from 1 to 0, so each glyph uses the full atlas height.
			textureList[baseV + 0] = new Vector2(textureOffset, 1);
			textureList[baseV + 1] = new Vector2(textureOffset + textureWidth, 1);
			textureList[baseV + 2] = new Vector2(textureOffset + textureWidth, 0);
			textureList[baseV + 3] = new Vector2(textureOffset, 0);
			
			faceList[baseF + 0] = baseV + 0;
			faceList[baseF + 1] = baseV + 1;
			faceList[baseF + 2] = baseV + 2;
			faceList[baseF + 3] = baseV + 0;
			faceList[baseF + 4] = baseV + 2;
			faceList[baseF + 5] = baseV + 3;
			
			horizontalOffset += width;
			baseV += 4;
			baseF += 6;
		}
		
		mesh.vertices = vertexList;
		mesh.triangles = faceList;
		mesh.uv = textureList;
		
		mesh.RecalculateNormals();
		
		GetComponent<MeshFilter>().mesh = mesh;
	}
}
