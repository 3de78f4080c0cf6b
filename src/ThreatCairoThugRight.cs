/*
 * Animates a thug threat that is offered only on the Cairo backdrop. After 3.5 seconds of
 * threatening it marks tango killed and switches itself to activated. Spring spawns an
 * EngulfInFlamesAttack at tango, plays the fire sound at most once and destroys tango. The ramp
 * stamp from Spring or BeginDefeat times the later frames.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ThreatCairoThugRight : Threat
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
		// Past frame 6 the float division alternates frames in pairs, e.g. 7, 8, 9, 10 give 7, 6,
		// 6, 7.
		if (frame > 6) frame = (frame / 2) % 2 + 6;
		frameRenderer.SetFrame((int)frame, 0);
	}
	
	public AudioClip fireSound;

	public override void Spring() {
		ramp = Time.timeSinceLevelLoad;
		
		Instantiate(Resources.Load("EngulfInFlamesAttack"), tango.transform.position, Quaternion.identity);
		
		if (fireSound != null) {
			audio.PlayOneShot(fireSound);
			fireSound = null;
		}
		
		Destroy(tango.gameObject);
	}

	public override void Activate() {
		var sec = (Time.timeSinceLevelLoad - ramp) * 8;
		float frame = Mathf.Floor(sec);
		
		var column = 1;
		// During the first eighth of a second frame holds the fraction sec, which the int cast
		// turns into 0.
		if (frame == 0) {
			frame = sec;
			column = 1;
		} else if (frame <= 15) {
			// Frames 1..15 map to 2, 3, 1, 2, 3 and onward, cycling 1..3 on column 1 until two
			// seconds have passed.
			frame = (frame % 3) + 1;
			column = 1;
		} else {
			// From frame 16 the float division switches between 6 and 7 every four steps: 16..19
			// give 6 and 20..23 give 7.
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
