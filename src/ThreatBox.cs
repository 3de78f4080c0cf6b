/*
 * Moves and animates one hovering threat that is offered only on the Calcutta backdrop. A private
 * descent height eases toward 1.5 while threatening and toward 3.5 otherwise, with a small sine
 * bob on top. The transition hooks stamp ramp and whenBeganThreatening, and the per-state methods
 * read them to pick frames. Once threatening has lasted 3.5 seconds, activation is handed to the
 * base class.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ThreatBox : Threat
{
	private bool ninjaFalling;
	
	private float descent = 3.5f;
	
	public override void descendTowards(float targetHeight) {
		// Descent moves at most one unit per second toward the target and stops exactly on it, so
		// going from 3.5 to 1.5 takes two seconds.
		if (descent < targetHeight) descent = Mathf.Min(targetHeight, descent + Time.deltaTime);
		if (descent > targetHeight) descent = Mathf.Max(targetHeight, descent - Time.deltaTime);
		
		var y = descent + (Mathf.Sin(Time.timeSinceLevelLoad) * 0.1f);
		var position = transform.position;
		position.y = y;
		transform.position = position;
	}
	
	private float ramp;
	
	public override void BackToDocile() {
		ramp = Time.timeSinceLevelLoad;
	}

	public override void Docile() {
		if (ninjaFalling) {
			descendTowards(1.5f);
			
			var sec = (Time.timeSinceLevelLoad - ramp) * 0.5f;
			// The 0.5 and 32 factors give 16 frames a second: after 0.2 s, floor(3.2)+1 = 4. Past
			// frame 6 (from 0.375 s) the falling pose ends.
			var frame = Mathf.FloorToInt(sec * 32) + 1;
			if (frame > 6) {
				frameRenderer.SetFrame(0, 0);
				ninjaFalling = false;
			} else {
				frameRenderer.SetFrame(frame, 1);
			}
		} else {
			descendTowards(3.5f);
		}
	}
	
	private float whenBeganThreatening;
	
	public override void BeginThreatening() {
		frameRenderer.SetFrame(0, 0);
		whenBeganThreatening = Time.timeSinceLevelLoad;
	}

	public override void Threaten() {
		descendTowards(1.5f);
	}
	
	public AudioClip squishSound;

	public override void Spring() {
		ramp = Time.timeSinceLevelLoad;
		
		Destroy(tango.gameObject);
	}

	public override void Activate() {
		var t = transform.position;
		t.y = 1.5f;
		transform.position = t;
		
		
		var sec = Time.timeSinceLevelLoad - ramp;
		// This runs at eight frames a second. The squish plays once at frame 3 (0.375 s) and then
		// the clip is cleared, so it never plays again for this component. The pose holds at frame
		// 7 from 0.875 s.
		var frame = Mathf.FloorToInt(sec * 8);
		
		if (frame == 3 && squishSound != null) {
			audio.PlayOneShot(squishSound);
			squishSound = null;
		}
		
		if (frame > 7) frame = 7;
		
		frameRenderer.SetFrame(frame, 1);
	}
	
	public override void TestForActivation() {
		if (!tango) return;
		if (tango.killed) return;
		if (state != Threat.STATE_THREATENING) return;
		
		if (Time.timeSinceLevelLoad - whenBeganThreatening < 3.5f) return;
		
		base.TestForActivation();
	}
	
	public override void BeginDefeat() {
		var t2 = transform.position;
		t2.y = 1.5f;
		transform.position = t2;
		
		
		ramp = Time.timeSinceLevelLoad;
		// The loop runs for i = 1..4, so four Heart prefabs appear at tango's position shifted by
		// -1 on z.
		for (var i = 1; i < 5; i++) {
			Instantiate(
				Resources.Load("Heart"),
				tango.transform.position + new Vector3(0, 0, -1),
				Quaternion.identity
			);
		}
	}
	
	public override void Defeat() {
		var t = transform.position;
		t.y = 1.5f;
		transform.position = t;
		
		
		var sec = Time.timeSinceLevelLoad - ramp;
		// Frames run at sixteen a second starting from 1. Once past 7 (after 0.4375 s) the box
		// returns to the high docile height, and descent is reset too so the next descendTowards
		// starts from 3.5.
		var frame = Mathf.FloorToInt(sec * 16) + 1;
		if (frame > 7) {
			frameRenderer.SetFrame(0, 0);
			ninjaFalling = false;
			var t2 = transform.position;
			t2.y = 3.5f;
			transform.position = t2;
			descent = 3.5f;
			newState = Threat.STATE_DOCILE;
		} else {
			frameRenderer.SetFrame(frame, 0);
		}
	}
	
	public override bool isAvailableAsThreat() {
		return BackdropManager.isCalcutta() ? base.isAvailableAsThreat() : false;
	}
}
