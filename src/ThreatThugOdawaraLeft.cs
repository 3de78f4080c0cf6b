/*
 * Drives an Odawara thug threat that idles and, after 3.5 s of threatening, marks the target
 * killed and activates itself. Spring spawns a "ShurikenAttack" prefab at the target and removes
 * the target. Activate plays the throw on loop 2 with two timed sounds, and Defeat spawns hearts
 * before returning to docile. It only offers itself on the Odawara backdrop.
 */
using UnityEngine;

[System.Serializable]
public class ThreatThugOdawaraLeft : Threat {
	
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
			// Float math: 7 gives 3.5 % 2 + 7 = 8.5, drawn as 8; 8 and 9 give 7; 10 and 11 give 8,
			// so poses 7 and 8 alternate every two frames.
			frameNum = ((frameNum / 2) % 2) + 7;
		}
		this.frameRenderer.SetFrame((int) frameNum, 0);
	}
	
	
	public override void Spring (){
		this.ramp = Time.timeSinceLevelLoad;
		Object.Instantiate(Resources.Load("ShurikenAttack"), this.tango.transform.position, Quaternion.identity);
		Object.Destroy(this.tango.gameObject);
	}
	
	
	public override void Activate (){
		// attack!
		var frameNum = Mathf.Floor((Time.timeSinceLevelLoad - this.ramp) * 8);
		var loopIndex = 1;
		
		// Up to frameNum 10 the % 16 leaves the value unchanged, so frames 0 to 10 play once over
		// 1.375 s.
		var frame = frameNum % 16;
		
        if (frameNum > 10){
			// After that, 11 gives 5.5 % 2 + 11 = 12.5, drawn as 12, while 12 and 13 give 11, so
			// frames 11 and 12 alternate.
			frame = ((frameNum / 2) % 2) + 11;
		}
		
		// Sounds fire at 0.25 s and 1 s. Each clip is cleared after one play because its frame
		// number lasts several updates.
		if (frameNum == 2 && this.knifeSound1 != null)
		{
			this.audio.PlayOneShot( this.knifeSound1 );
			this.knifeSound1 = null;
		}
		
		if (frameNum == 8 && this.knifeSound2 != null)
		{
			this.audio.PlayOneShot( this.knifeSound2 );
			this.knifeSound2 = null;
		}
		
		this.frameRenderer.SetFrame((int) frame, 2);
	}
	
	
	public override void BeginDefeat (){
		this.ramp = Time.timeSinceLevelLoad;
		for (var i = 1; i < 5; i++){
			Object.Instantiate(Resources.Load("Heart"), this.tango.transform.position + new Vector3(0, 0, -1), Quaternion.identity);
		}
	}
	
	
	public override void Defeat (){
		var frameNum = Mathf.Floor((Time.timeSinceLevelLoad - this.ramp) * 8);
		this.frameRenderer.SetFrame((int) frameNum, 1);
		// At 8 frames per second the defeat on loop 1 returns to docile at frame 6, 0.75 s in.
		if (frameNum >= 6){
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
		if (!BackdropManager.isOdawara()){
			return false;
		}
		return base.isAvailableAsThreat();
	}
}
