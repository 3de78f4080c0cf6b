/*
 * Drives a knife-wielding thug threat that idles menacingly and, after 3.5 s of threatening, marks
 * the target killed and activates itself. Spring spawns a "KnifeAttack" prefab at the target and
 * removes the target. Activate animates the strike with two timed knife sounds, and Defeat spawns
 * hearts before returning to docile. It only offers itself on the Moscow backdrop.
 */
using UnityEngine;

[System.Serializable]
public class ThreatThugLeft : Threat {
	
	private float ramp;
	
	private float whenBeganThreatening;

	public AudioClip knifeSound1;

	public AudioClip knifeSound2;

	
	public override void BackToDocile (){
		this.frameRenderer.SetFrame(0, 0);
	}
	
	
	public override void Docile (){
		
	}
	
	
	public override void BeginThreatening (){
		this.whenBeganThreatening = Time.timeSinceLevelLoad;
	}
	
	
	public override void Threaten (){
		// stand around menacingly
		float frameNum = Mathf.Floor((Time.timeSinceLevelLoad - this.whenBeganThreatening) * 8);
		if (frameNum > 6){
			// frameNum is a float, so 7 gives 3.5 % 2 + 5 = 6.5, drawn as 6; 8 and 9 give 5; 10
			// and 11 give 6, flipping every two frames.
			frameNum = ((frameNum / 2) % 2) + 5;
		}
		this.frameRenderer.SetFrame((int) frameNum, 0);
	}
	
	
	public override void Spring (){
		this.ramp = Time.timeSinceLevelLoad;
		Object.Instantiate(Resources.Load("KnifeAttack"), this.tango.transform.position, Quaternion.identity);
		Object.Destroy(this.tango.gameObject);
	}
	
	
	public override void Activate (){
		// attack!
		var frameNum = Mathf.Floor((Time.timeSinceLevelLoad - this.ramp) * 8);
		var loopIndex = 1;
		// For the first 2 s, frames 0 to 7 of loop 1 play twice. From frameNum 16 the idle pair 5
		// and 6 on loop 0 alternates: 16 and 17 give 5, 18 gives 6.
		var frame = frameNum % 8;
		if (frameNum > 15){
			frame = ((frameNum / 2) % 2) + 5;
			loopIndex = 0;
		}
		
		// Sounds fire at 0.5 s and 1.5 s. Each clip is cleared after one play because its frame
		// number lasts several updates.
		if (frameNum == 4 && this.knifeSound1 != null)
		{
			this.audio.PlayOneShot( this.knifeSound1 );
			this.knifeSound1 = null;
		}
		
		if (frameNum == 12 && this.knifeSound2 != null)
		{
			this.audio.PlayOneShot( this.knifeSound2 );
			this.knifeSound2 = null;
		}
		
		this.frameRenderer.SetFrame((int) frame, loopIndex);
	}
	
	
	public override void BeginDefeat (){
		this.ramp = Time.timeSinceLevelLoad;
		for (var i = 1; i < 5; i++){
			Object.Instantiate(Resources.Load("Heart"), this.tango.transform.position + new Vector3(0, 0, -1), Quaternion.identity);
		}
	}
	
	
	public override void Defeat (){
		var frameNum = Mathf.Floor((Time.timeSinceLevelLoad - this.ramp) * 8);
		this.frameRenderer.SetFrame((int) frameNum, 2);
		// Loop 2 runs at 8 frames per second and returns to docile at frame 7, about 0.875 s in.
		if (frameNum >= 7){
			this.newState = Threat.STATE_DOCILE;
		}
	}
	
	
	public override void TestForActivation (){
		if (this.tango == null){
			// nothing to threaten, can't activate
			return;
		}
		
		if (this.tango.killed){
			// been run over, can't attack until new one shows up
			return;
		}
		
		if (this.state != STATE_THREATENING){
			// not threatening, won't activate
			return;
		}
		
		if (Time.timeSinceLevelLoad - this.whenBeganThreatening < 3.5f){
			// not yet
			return;
		}
		
		// passed all the checks!
		this.newState = STATE_ACTIVATED;
		this.tango.killed = true;
	}
	
	
	public override bool isAvailableAsThreat (){
		if (!BackdropManager.isMoscow()){
			return false;
		}
		return base.isAvailableAsThreat();
	}
}
