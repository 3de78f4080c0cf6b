/*
 * Runs a Moscow-only threat whose GameObject is destroyed at Start on any other backdrop. A single
 * ramp timestamp serves every state: BackToDocile, BeginThreatening, Spring and BeginDefeat each
 * restart it. TestForActivation therefore measures 3.5 seconds from the start of threatening
 * before handing off to the base class.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ThreatMoscowTop : Threat
{
	private float ramp;
	
	public override void Start() {
		base.Start();
		if (!BackdropManager.isMoscow()) Destroy(gameObject);
	}
	
	public override void BackToDocile() {
		frameRenderer.SetFrame(0, 0);
		ramp = Time.timeSinceLevelLoad;
	}

	public override void Docile() {}
	
	
	public override void BeginThreatening() {
		ramp = Time.timeSinceLevelLoad;
	}

	public override void Threaten() {
		var frame = Mathf.FloorToInt((Time.timeSinceLevelLoad - ramp) * 8);
		// Integer division here: frames 4, 5, 6, 7, 8 map to 3, 3, 4, 4, 3, alternating in pairs.
		if (frame > 3) frame = (frame / 2) % 2 + 3;
		
		frameRenderer.SetFrame(frame, 0);
	}
	
	public AudioClip fireSound;
	
	public override void Spring() {
		ramp = Time.timeSinceLevelLoad;
		frameRenderer.SetFrame(0, 1);
		
		Destroy(tango.gameObject);
	}

	public override void Activate() {
		var sec = (Time.timeSinceLevelLoad - ramp) * 8;
		int frame = Mathf.FloorToInt(sec); // 0..12
		// 4..8 then 9..11
		if (frame > 8) frame = frame % 3 + 9;
		// Frame 5 arrives 0.625 s after Spring. Clearing the clip limits the fire sound to one
		// play for this component.
		if (frame == 5 && fireSound != null) {
			audio.PlayOneShot(fireSound);
			fireSound = null;
		}
		
		frameRenderer.SetFrame(frame, 1);
	}
	
	public override void TestForActivation() {
		if (!tango) return;
		if (tango.killed) return;
		if (state != Threat.STATE_THREATENING) return;
		if (Time.timeSinceLevelLoad - ramp < 3.5f) return;
		
		base.TestForActivation();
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
		int frame = Mathf.FloorToInt(sec);
		
		// Frames 0..8 show indices 5..13 on column 0. Once past 8, after 1.125 s, it resets to
		// frame 0 and goes docile.
		if (frame > 8) {
			frameRenderer.SetFrame(0, 0);
			newState = Threat.STATE_DOCILE;
		} else {
			frameRenderer.SetFrame(frame + 5, 0);
		}
	}
	
	public override bool isAvailableAsThreat() {
		return BackdropManager.isMoscow() ? base.isAvailableAsThreat() : false;
	}
}
