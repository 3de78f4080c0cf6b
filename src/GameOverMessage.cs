using UnityEngine;

public class GameOverMessage : MonoBehaviour {
	/// <summary>
	/// Update polls for the destroyed mover, since Unity's null check is true for a destroyed
	/// object.
	/// </summary>
	public TangoMover tango;		// Reference to the tango mover object; once it is gone, this message animates in.
	private bool animatingIn = false;
	public ContinueButton continueButton;
	private float pause = 2f;
	
	// Update is called once per frame
	void Update () {
		if (tango == null) {
			animatingIn = true;
		}
		
		if (animatingIn == false) { return; }
		
		// Waits 2 seconds after the pair is lost before offering continue; continuing resets the
		// shared score.
		if (pause <= 0) {
			continueButton.showButton();
			// Eases y toward 1, closing 5% of the gap each frame.
			Vector3 p = transform.position;	p.y = (p.y - 1) * 0.95f + 1;		transform.position = p;
			if (continueButton.hasContinued == true) {
				HeartCounter.globalScore = 0;
				Application.LoadLevel("TitleScreen");
			}
		} else {
			pause -= Time.deltaTime;
		}
	}
}
