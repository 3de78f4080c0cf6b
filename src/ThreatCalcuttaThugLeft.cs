/*
 * Animates a thug threat that is offered only on the Calcutta backdrop and rests on frame 6 of
 * column 1 when docile. After 3.5 seconds of threatening it marks tango killed and switches itself
 * to activated. Spring spawns a GunAttackLeft at tango, plays the gunshot at most once and
 * destroys tango. The ramp stamp times Activate and Defeat.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ThreatCalcuttaThugLeft : Threat
{
	private float ramp;
	
	public override void BackToDocile() {
		frameRenderer.SetFrame(6, 1);
	}

	public override void Docile() {}
	
	private float whenBeganThreatening;
	
	public override void BeginThreatening() {
		whenBeganThreatening = Time.timeSinceLevelLoad;
	}

	public override void Threaten() {
		var frame = Mathf.Floor((Time.timeSinceLevelLoad - whenBeganThreatening) * 8);
		// Float division gives a paired idle loop: frames 7, 8, 9, 10 show 7, 6, 6, 7.
		if (frame > 6) frame = (frame / 2) % 2 + 6;
		frameRenderer.SetFrame((int)frame, 0);
	}
	
	public AudioClip gunshotSound;

	public override void Spring() {
		ramp = Time.timeSinceLevelLoad;
		
		Instantiate(Resources.Load("GunAttackLeft"), tango.transform.position, Quaternion.identity);
		
		if (gunshotSound != null) {
			audio.PlayOneShot(gunshotSound);
			gunshotSound = null;
		}
		
		Destroy(tango.gameObject);
	}

	public override void Activate() {
		var sec = (Time.timeSinceLevelLoad - ramp) * 8;
		float frame = Mathf.Floor(sec);
		
		var column = 1;
		// Frames 0..5 play straight through on column 1, since the % 8 leaves them unchanged. From
		// frame 6 the loop reads 7, 7, 6, 6 on column 0.
		if (frame <= 5) {
			frame = (frame % 8);
			column = 1;
		} else {
			frame = (frame / 2) % 2 + 6;
			column = 0;
		}
		
		frameRenderer.SetFrame((int)frame, column);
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
		
		frameRenderer.SetFrame((int)frame, 2);
		// Defeat plays column 2 and returns to docile at frame 7, 0.875 s after BeginDefeat.
		if (frame >= 7) newState = Threat.STATE_DOCILE;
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
