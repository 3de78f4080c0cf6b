using UnityEngine;

public class ScrollingPicture : MonoBehaviour {
	private float oSet;
	public float flowSpeed;
	
	// Use this for initialization
	void Start () {
		// A random start offset keeps copies of this picture from scrolling in step.
		oSet = Random.value;
		transform.renderer.material.mainTextureOffset = new Vector2(oSet, 0);
	}
	
	void Update () {
		// At flowSpeed 1 the texture moves one full width every 8 seconds.
		oSet += Time.deltaTime * 0.125f * flowSpeed;
		transform.renderer.material.mainTextureOffset = new Vector2(oSet, 0);
	}
}
