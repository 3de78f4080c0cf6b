/*
 * Animates a threat that is offered only on the Moscow backdrop. After 3.5 seconds of threatening
 * it marks tango killed and switches itself to activated. Spring spawns a MoscowCrushAttack at
 * tango and destroys tango. Activate plays a short strike and then lifts the object away. Spring
 * and BeginDefeat stamp ramp, which times the activation and defeat frames.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ThreatMoscowRight : Threat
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
		// Float division alternates idle frames in pairs: 7, 8, 9, 10 show 7, 6, 6, 7.
		if (frame > 6) frame = (frame / 2) % 2 + 6;
		frameRenderer.SetFrame((int)frame, 0);
	}

	public override void Spring() {
		ramp = Time.timeSinceLevelLoad;
		
		Instantiate(Resources.Load("MoscowCrushAttack"), tango.transform.position, Quaternion.identity);
		
		Destroy(tango.gameObject);
	}

	public override void Activate() {
		var sec = (Time.timeSinceLevelLoad - ramp) * 8;
		float frame = Mathf.Floor(sec);
		
		// Frames 0..2 on column 1 take 0.375 s. After that the pose holds frame 3 while the object
		// climbs eight units a second.
		if (frame < 3) {
			frameRenderer.SetFrame((int)frame, 1);
		} else {
			frameRenderer.SetFrame(3, 1);
			
			var position = transform.position;
			position.y += Time.deltaTime * 8;
			transform.position = position;
			
			// Destroy(this) removes only this component once y passes 4; the GameObject stays.
			if (transform.position.y > 4) {
				Destroy(this);
			}
		} 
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
		
		// At eight frames a second the defeat runs 0.75 s and reaches index 14 on the call that
		// switches to docile.
		frameRenderer.SetFrame((int)(frame + 8), 0);
		// Defeat frames start at index 8.
		if (frame >= 6) newState = Threat.STATE_DOCILE;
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
		return BackdropManager.isMoscow() ? base.isAvailableAsThreat() : false;
	}
}
