using UnityEngine;

/// <summary>
/// The on-screen dance buttons, one a name along the bottom of the screen. A tap is kept until
/// TangoMover consumes it on the next beat.
/// </summary>
public class ButtonManager : MonoBehaviour {
	public string[] buttonNames;
	private string buttonHit = string.Empty;
	
	void OnGUI() {
		float width = Screen.width / buttonNames.Length;
		for (int i = 0; i < buttonNames.Length; i ++) {
			if (GUI.Button(new Rect(i * width, Screen.height - 96, width, 96), buttonNames[i])) {
				buttonHit = buttonNames[i];
			}
		}
	}
	
	// Returns the name tapped since the last call, or string.Empty, and forgets it.
	public string ConsumeButtonHit() {
		string hit = buttonHit;
		buttonHit = string.Empty;
		return hit;
	}
}
