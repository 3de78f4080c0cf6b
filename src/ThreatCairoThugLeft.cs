/*
 * Animates a thug threat that is offered only on the Cairo backdrop. After 3.5 seconds of
 * threatening it marks tango killed and switches itself to activated. Spring spawns a SwarmAttack
 * at tango, plays the magic sound at most once and destroys tango. Spring and BeginDefeat stamp
 * ramp, which times the Activate and Defeat frames.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ThreatCairoThugLeft : Threat
{
	private float ramp;
	
	public override void BackToDocile() {
		frameRenderer.SetFrame(0, 0);
	}

	public override void Docile() {}
	
	private float whenBeganThreatening;
	
	public override void BeginThreatening() {
		whenBeganThreatening = Time.timeSinceLevelLoad;
	}

	public override void Threaten() {
		var frame = Mathf.Floor((Time.timeSinceLevelLoad - whenBeganThreatening) * 8);
		// Float division makes the idle loop alternate in pairs: frames 7, 8, 9, 10 become 7, 6,
		// 6, 7 after the int cast.
		if (frame > 6) frame = (frame / 2) % 2 + 6;
		frameRenderer.SetFrame((int)frame, 0);
	}
	
	public AudioClip magicSound;

	public override void Spring() {
		ramp = Time.timeSinceLevelLoad;
		
		Instantiate(Resources.Load("SwarmAttack"), tango.transform.position, Quaternion.identity);
		
		if (magicSound != null) {
			audio.PlayOneShot(magicSound);
			magicSound = null;
		}
		
		Destroy(tango.gameObject);
	}

	public override void Activate() {
		var sec = (Time.timeSinceLevelLoad - ramp) * 8;
		float frame = Mathf.Floor(sec);
		
		var column = 1;
		// For the first two seconds (sixteen steps at eight a second) frames 0..2 cycle on column
		// 1. After that the loop alternates 6 and 7 every half second on column 0.
		if (frame <= 15) {
			frame = frame % 3;
			column = 1;
		} else {
			frame = (frame / 4) % 2 + 6;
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
		// Column 2 plays from frame 0, and the threat returns to docile at frame 7, 0.875 s after
		// BeginDefeat.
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
		return BackdropManager.isCairo() ? base.isAvailableAsThreat() : false;
	}
}
