/*
 * Moves and animates a hovering ninja threat that is offered only on the Odawara backdrop. Its
 * private descent height drifts toward 3.5 while docile and 1.5 while threatening, with a slight
 * sine bob. Transition hooks stamp ramp and whenBeganThreatening for the frame timing. After 3.5
 * seconds of threatening, the base class decides activation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ThreatNinja : Threat
{
	private bool ninjaFalling;
	
	private float descent = 3.5f;
	
	public override void descendTowards(float targetHeight) {
		// Each call moves descent by at most deltaTime, one unit per second, clamped so it lands
		// on the target rather than overshooting it.
		if (descent < targetHeight) descent = Mathf.Min(targetHeight, descent + Time.deltaTime);
		if (descent > targetHeight) descent = Mathf.Max(targetHeight, descent - Time.deltaTime);
		
		// The sine term adds a bob of plus or minus 0.1 on top of the eased height.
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
			// This amounts to sixteen frames a second from 1: after 0.25 s, floor(4)+1 = 5. Frame
			// 7 ends the falling pose and restores frame 0.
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
	
	public AudioClip swordSound;

	public override void Spring() {
		ramp = Time.timeSinceLevelLoad;
		
		Destroy(tango.gameObject);
	}

	public override void Activate() {
		var t = transform.position;
		t.y = 1.5f;
		transform.position = t;
		
		
		var sec = Time.timeSinceLevelLoad - ramp;
		// At eight frames a second the sword sounds at frame 3 (0.375 s). Clearing the clip stops
		// any replay for this component, and frames stop at 7.
		var frame = Mathf.FloorToInt(sec * 8);
		
		if (frame == 3 && swordSound != null) {
			audio.PlayOneShot(swordSound);
			swordSound = null;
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
		// Sixteen frames a second from 1. After frame 7 the ninja is reset high, with descent
		// reset too, so it starts docile at 3.5 instead of easing up from 1.5.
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
		return BackdropManager.isOdawara() ? base.isAvailableAsThreat() : false;
	}
}
