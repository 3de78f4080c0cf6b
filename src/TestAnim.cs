/*
 * Cycles the material texture through the array at 10 frames per second as a ping-pong loop:
 * forward first, then backward with the texture mirrored horizontally.
 */
using UnityEngine;

public class TestAnim : MonoBehaviour {
	public Texture2D[] textures;
	private bool flip = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Update () {
		int framei = (int)((Time.timeSinceLevelLoad * 10) % (textures.Length * 2));
		if (framei >= textures.Length) {
			// Maps the back half to a reversed index; with 4 textures, framei 4, 5, 6, 7 becomes
			// 3, 2, 1, 0.
			framei = textures.Length - (framei - textures.Length) - 1;
			flip = true;
			// Scale -1 with offset 1 maps the UV range 0..1 onto 1..0, which flips the image.
			gameObject.transform.renderer.material.mainTextureScale = new Vector2(-1, 1);
			gameObject.transform.renderer.material.mainTextureOffset = new Vector2(1, 0);
		} else {
			flip = false;
			gameObject.transform.renderer.material.mainTextureScale = new Vector2(1, 1);
			gameObject.transform.renderer.material.mainTextureOffset = new Vector2(0, 0);
		}
		
		gameObject.transform.renderer.material.mainTexture = textures[framei];
	}
	
	void SetFrame(object i) {

	}
}
