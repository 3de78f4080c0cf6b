/*
 * Shows one digit through a FrameRenderer: frames 0–9 are digits, and frame 10 is used at start
 * and on hide.
 */
using UnityEngine;

public class NumberDisplay : MonoBehaviour {
	private FrameRenderer frameRenderer;
	// Use this for initialization

	void Start () {
		frameRenderer = gameObject.GetComponent<FrameRenderer>();
		frameRenderer.SetFrame(10, 0);
	}
	
	public void SetDigit (int d) {
		frameRenderer.SetFrame(d % 10, 0);
	}
	
	public void HideDigit () {
		frameRenderer.SetFrame (10, 0);
	}
}
