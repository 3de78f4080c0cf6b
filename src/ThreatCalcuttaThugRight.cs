/*
 * Moves and animates a gun thug that is offered only on the Calcutta backdrop. It rests at x 3.5
 * and slides in to 2.5 during the first second of threatening, posing by position. After 3.5
 * seconds it marks tango killed and activates. Spring spawns a GunAttackRight and plays the gun
 * sound on each spring. Defeat plays its frames, waits, then walks back out to 3.5 before going
 * docile.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ThreatCalcuttaThugRight : Threat
{
	private float ramp;
	
	public override void BackToDocile() {
		var position = transform.position;
		position.x = 3.5f;
		transform.position = position;
		frameRenderer.SetFrame(0, 0);
	}

	public override void Docile() {}
	
	private float whenBeganThreatening;
	
	public override void BeginThreatening() {
		whenBeganThreatening = Time.timeSinceLevelLoad;
	}

	public override void Threaten() {
		var t = Time.timeSinceLevelLoad - whenBeganThreatening;
		// For the first second x falls one unit a second from 3.5 to 2.5, and the pose follows the
		// position.
		if (t < 1) {
			var x = 3.5f - t;
			var position = transform.position;
			position.x = x;
			transform.position = position;
			PoseForPosition();
		} else {
			t = t - 1;
			var position = transform.position;
			position.x = 2.5f;
			transform.position = position;
			
			// Sixteen frames a second after arriving: frames 0..2 show 5..7. Float division then
			// turns frames 3..8 into 6, 7, 7, 7, 7, 6.
			var frame = Mathf.Floor(t * 16);
			if (frame < 3) {
				frameRenderer.SetFrame((int)(frame + 5), 0);
			} else {
				frame = (frame / 4) % 2;
				frameRenderer.SetFrame((int)(frame + 6), 0);
			}
		}
	}
	
	public AudioClip gunSound;

	public override void Spring() {
		ramp = Time.timeSinceLevelLoad;
		
		Instantiate(Resources.Load("GunAttackRight"), tango.transform.position, Quaternion.identity);
		
		Destroy(tango.gameObject);
		
		audio.PlayOneShot(gunSound);
	}

	public override void Activate() {
		var sec = (Time.timeSinceLevelLoad - ramp) * 8;
		float frame = Mathf.Floor(sec);
		
		if (frame < 6) {
			frameRenderer.SetFrame((int)frame, 1);
		} else {
			// From frame 6, float division gives 7 for frames 6 and 7, then 6 for frames 8 through
			// 11.
			frame = (frame / 4) % 2;
			frameRenderer.SetFrame((int)(frame + 6), 0);
		}
	}
	
	public override void PoseForPosition() {
		var x = transform.position.x - 2.5f; // -1 to +1;
		
		// For example, x at 3.2 gives 0.7, and floor(7) % 5 = 2.
		x = Mathf.Floor(x * 10) % 5; // 5 frames facing right
		frameRenderer.SetFrame((int)x, 0);
	}
	
	public override void BeginDefeat() {
		ramp = Time.timeSinceLevelLoad;
		for (var i = 1; i < 5; i++) {
			Instantiate(
				Resources.Load("Heart"),
				tango.transform.position + new Vector3(0, 0, -1),
				Quaternion.identity
			);
		}
	}
	
	public override void Defeat() {
		var sec = (Time.timeSinceLevelLoad - ramp) * 8;
		float frame = Mathf.Floor(sec);
		
		// Frames 0..7 play on column 2 during the first second. The thug then waits until frame 16
		// (two seconds) before walking right at one unit a second.
		if (frame < 8) {
			frameRenderer.SetFrame((int)frame, 2);
			return;
		}
		
		if (frame < 16) return;
		
		var position = transform.position;
		position.x += Time.deltaTime;
		transform.position = position;
		PoseForPosition();
		
		// Snapping back to 3.5 keeps the rest position exact, matching where BackToDocile and the
		// start of Threaten put it.
		if (transform.position.x > 3.5f) {
			position = transform.position;
			position.x = 3.5f;
			transform.position = position;
			newState = Threat.STATE_DOCILE;
		}
	}
	
	public override void TestForActivation() {
		if (!tango) return;
		if (tango.killed) return;
		if (state != Threat.STATE_THREATENING) return;
		
		if (Time.timeSinceLevelLoad - whenBeganThreatening < 3.5f) return;
		
		newState = Threat.STATE_ACTIVATED;
		tango.killed = true;
	}
	
	public override bool isAvailableAsThreat() {
		return BackdropManager.isCalcutta() ? base.isAvailableAsThreat() : false;
	}
}
