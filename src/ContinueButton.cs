using UnityEngine;

public class ContinueButton : MonoBehaviour {
	// Set once the shown button is tapped; its owners poll it.
	public bool hasContinued = false;
	private bool shown = false;
	
	public void showButton() {
		shown = true;
	}
	
	void OnGUI() {
		if (shown == false) { return; }
		Rect r = new Rect(Screen.width / 2 - 96, Screen.height / 2, 192, 96);
		if (GUI.Button(r, "Continue")) {
			hasContinued = true;
		}
	}
}
