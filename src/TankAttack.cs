/*
 * Plays frames 0–7 of column 2 at 8 per second, then at frame 7 (about 0.875 s) removes this
 * component, not its object.
 */
using UnityEngine;

public class TankAttack : MonoBehaviour {
	private FrameRenderer frameRenderer;
	private float startTime;
	void Start () {
		frameRenderer = transform.GetComponent<FrameRenderer>();
		frameRenderer.SetFrame(0, 0);
		startTime = Time.timeSinceLevelLoad;
	}
	
	void Update () {
		float ofs = Time.timeSinceLevelLoad - startTime;
		
		int frame = (int)(Mathf.Floor(ofs * 8) % 8);
		frameRenderer.SetFrame(frame, 2);
		
		if (frame == 7) {
			Destroy (this);
		}
	}
}
