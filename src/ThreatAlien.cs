/*
 * Alien enemy that springs after 3.5 s of threatening rather than on distance, replacing the tango
 * with an attack scene; when defeated it releases hearts and goes back to docile.
 */
using UnityEngine;

public class ThreatAlien : Threat {
	public AudioClip attackSound;

	public override void BackToDocile() {
		frameRenderer.SetFrame(7, 2);
	}
	
	public override void Docile() {
		// Stop everything
	}
	
	private float ramp;
	
	private float whenBeganThreatening;
	public override void BeginThreatening() {
		whenBeganThreatening = Time.timeSinceLevelLoad;
	}
	
	public override void Threaten() {
		float frame = Mathf.Floor((Time.timeSinceLevelLoad - whenBeganThreatening) * 8);
		// Float division gives frame 7 → 7.5 → 7, 8 → 6, 9 → 6.5 → 6, 10 → 7, so frames 6 and 7
		// swap every two ticks.
		if (frame > 6) {
			frame = frame / 2 % 2 + 6;
		}
		
		frameRenderer.SetFrame((int)frame, 0);
	}
	
	public override void Spring() {
		ramp = Time.timeSinceLevelLoad;
		GameObject.Instantiate(Resources.Load ("AlienAttack"), tango.transform.position, Quaternion.identity);
		GameObject.Destroy (tango.gameObject);
		GameObject.Destroy (this.gameObject);
	}
	
	public override void Activate() {
		float elapsedFrames = Mathf.Floor((Time.timeSinceLevelLoad - ramp) * 8);
		int column = 1;
		float frame = elapsedFrames % 8;
		
		if (elapsedFrames > 15) {
			frame = elapsedFrames / 2 % 2 + 5;
			column = 0;
		}
		
		// Clearing the clip makes the sound play once, even if tick 4 spans several frames.
		if (elapsedFrames == 4 && attackSound != null) {
			audio.PlayOneShot(attackSound);
			attackSound = null;
		}
		
		frameRenderer.SetFrame((int)frame, column);
	}
	
	public override void BeginDefeat() {
		ramp = Time.timeSinceLevelLoad;
		// Runs for i = 1 to 4, so four hearts spawn just in front of the tango.
		for (int i = 1; i < 5; i ++) {	
			GameObject.Instantiate(Resources.Load("Heart"), tango.transform.position + new Vector3(0, 0, -1), Quaternion.identity);
		}
	}
	
	public override void Defeat() {
		float frame = Mathf.Floor((Time.timeSinceLevelLoad - ramp) * 8);
		frameRenderer.SetFrame((int)frame, 2);
		if (frame >= 7) {
			// Column 2 frame 7 is also what BackToDocile shows, so the return is seamless.
			newState = STATE_DOCILE;
		}
	}
	
	public override void TestForActivation() {
		if (tango == null) { return; }
		if (tango.killed) { return; }
		if (state != STATE_THREATENING) { return; }
		// Activation depends only on time spent threatening and on the tango not yet being killed
		// this stage.
		if ((Time.timeSinceLevelLoad - whenBeganThreatening) < 3.5f) { return; }
		newState = STATE_ACTIVATED;
		tango.killed = true;
	}
	
	public override bool isAvailableAsThreat() {
		if (BackdropManager.isSpaceStation() == false) { return false; }
		
		return base.isAvailableAsThreat();
	}
}
