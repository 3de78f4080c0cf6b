/*
 * Scrolls the material texture sideways from a random start at 0.125 × flowSpeed widths per
 * second, so flowSpeed 1 covers one width in 8 seconds.
 */
using UnityEngine;

public class ScrollingPicture : MonoBehaviour {
	private float offset;
	public float flowSpeed;
	
	// Use this for initialization
	void Start () {
		offset = Random.value;
		transform.renderer.material.mainTextureOffset = new Vector2(offset, 0);
	}
	
	void Update () {
		offset += Time.deltaTime * 0.125f * flowSpeed;
		transform.renderer.material.mainTextureOffset = new Vector2(offset, 0);
	}
}
