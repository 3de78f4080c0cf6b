/*
 * Drives a space station threat whose height is 1.5 plus position, with position 1 fully raised
 * and 0 fully lowered. Threaten lowers it over one second, then plays lightning frames. After 3.5
 * s of threatening, Threat's own test decides activation, Spring removes the target and Activate
 * zaps. Defeat plays a short animation and raises it again, and Docile keeps raising it to
 * position 1 and restores frame 1. It only offers itself on the space station backdrop.
 */
using UnityEngine;

[System.Serializable]
public class ThreatSpaceStationTop : Threat {
	
	private bool broken;
	
	/// <summary>
	/// 1 is the raised rest height; Docile clamps it there and Defeat's climb ends once it passes
	/// 0.99.
	/// </summary>
	private float position = 1.0f;
	
	/// <summary>
	/// Start time for Threaten, Activate, Defeat and the 3.5 s activation check. Starting at 100,
	/// that check fails for the first 103.5 s of a level until BeginThreatening sets it.
	/// </summary>
	private float ramp = 100;

	public AudioClip zapSound;
	
	
	public override void BackToDocile (){
		this.ramp = Time.timeSinceLevelLoad;
	}
	
	
	public override void Docile (){
		this.position = Mathf.Min(1, this.position + Time.deltaTime);
		
		Vector3 pos = this.transform.position;
		pos.y = 1.5f + this.position;
		this.transform.position = pos;
		
		if (this.position > 0.99f){
			this.broken = false;
			this.frameRenderer.SetFrame(1, 0);
		}
	}
	
	
	public override void BeginThreatening (){
		this.frameRenderer.SetFrame(1, 0);
		this.position = 1.0f;
		this.ramp = Time.timeSinceLevelLoad;
	}
	
	
	public override void Threaten (){
		// rise steadily for a second
		var duration = Time.timeSinceLevelLoad - this.ramp;
		if (duration <= 1){
			// Over the first second position falls from 1 to 0, moving y from 2.5 down to 1.5.
			this.position = 1.0f - duration;
			Vector3 pos = this.transform.position;
			pos.y = 1.5f + this.position;
			this.transform.position = pos;
		} else {
			// animate zigzag lightning
			int frameIndex = (int) ((duration - 1) * 4);
			if (frameIndex > 5){
				frameIndex = 5;
			}
			this.frameRenderer.SetFrame(frameIndex + 1, 0);
		}    
	}
	
	
	public override void Spring (){
		this.ramp = Time.timeSinceLevelLoad;
		// destroy the ninza
		Object.Destroy(this.tango.gameObject);
	}
	
	
	public override void Activate (){
		// zap!
		Vector3 pos = this.transform.position;
		pos.y = 1.5f;
		this.transform.position = pos;
		
		// Counts quarter seconds: the first shows frame 0 and plays the zap once, the next two
		// flicker between frames 1 and 2, and from 0.75 s frame 6 on loop 0 holds.
		var lapsed = Mathf.Floor((Time.timeSinceLevelLoad - this.ramp) * 4);
		
		if (lapsed == 0){
			this.frameRenderer.SetFrame(0, 1);
			
			if (this.zapSound != null)
			{
				this.audio.PlayOneShot(this.zapSound);
				this.zapSound = null;
			}
		} else if (lapsed < 3){
			this.frameRenderer.SetFrame(Random.Range(1,3), 1);
		} else {
			this.frameRenderer.SetFrame(6, 0);
		}
	}
	
	
	public override void TestForActivation (){
		if (!this.tango) return;

		if (this.tango.killed){
			// been run over, can't attack until new one shows up
			return;
		}
		
		if (this.state != STATE_THREATENING){
			// not threatening, won't activate
			return;
		}
		
		if (Time.timeSinceLevelLoad - this.ramp < 3.5f){
			// not yet
			return;
		}
		
		// passed all the checks!
		base.TestForActivation();
		
		
	}
	
	
	public override void BeginDefeat (){
		Vector3 pos = this.transform.position;
		pos.y = 1.5f;
		this.transform.position = pos;
		this.ramp = Time.timeSinceLevelLoad;
		for (var i = 1; i < 5; i++){
			Object.Instantiate(Resources.Load("Heart"), this.tango.transform.position + new Vector3(0, 0, -1), Quaternion.identity);
		}
	}
	
	
	public override void Defeat (){
		var duration = Time.timeSinceLevelLoad - this.ramp;
		var frame = (int) Mathf.Floor(duration * 8);
		
		// The first five eighths of a second play frames 3 to 7 of loop 1; after that the sprite
		// climbs at one unit per second.
		if (frame < 5){
			this.frameRenderer.SetFrame(3 + frame, 1);
		} else {
			// drop
			this.frameRenderer.SetFrame(7, 0);
			this.position += Time.deltaTime;
			Vector3 pos = this.transform.position;
			pos.y = 1.5f + this.position;
			this.transform.position = pos;
			// Position can overshoot 1 by one update's step here; Docile's Min clamps it back to
			// 1.
			if (this.position > 0.99f){
				this.frameRenderer.SetFrame(1, 0);
				this.newState = Threat.STATE_DOCILE;
			}
		}
	}
	
	
	public override bool isAvailableAsThreat (){
		if (!BackdropManager.isSpaceStation()){
			return false;
		}
		return base.isAvailableAsThreat();
	}
}
