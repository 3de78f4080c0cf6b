/*
 * Drives a threat that idles menacingly and, after 3.5 s of threatening, marks the target killed
 * and activates itself. Spring spawns a "Naginata-Attack" prefab in the target's place and
 * destroys both the target and this object. Each override is one of Threat's state hooks:
 * BeginThreatening, Spring and BeginDefeat stamp the times that Threaten, Activate and Defeat
 * animate from. It only offers itself on the Odawara backdrop.
 */
using UnityEngine;

[System.Serializable]
public class ThreatOdawaraThugRight : Threat {
	
	private float ramp;
	
	private float whenBeganThreatening;

	
	public override void BackToDocile (){
		this.frameRenderer.SetFrame(7, 1);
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
			// frameNum is a float, so the division and % are not integer: 7 gives 3.5 % 2 + 6 =
			// 7.5, drawn as 7; 8 and 9 give 6; 10 and 11 give 7, so the pose flips every two
			// frames.
			frameNum = ((frameNum / 2) % 2) + 6;
		}
		this.frameRenderer.SetFrame((int) frameNum, 0);
	}
	
	
	public override void Spring (){
		this.ramp = Time.timeSinceLevelLoad;
		Object.Instantiate(Resources.Load("Naginata-Attack"), this.tango.transform.position, Quaternion.identity);
		Object.Destroy(this.tango.gameObject);
		Object.Destroy(this.gameObject);
	}
	
	
	public override void Activate (){
		// attack!
		float frameNum = Mathf.Floor((Time.timeSinceLevelLoad - this.ramp) * 8);
		int loopIndex = 1;
		float frame = frameNum % 8;
		// The first eighth of a second shows frame 0. Frames 1 to 3 then cycle until 2 s, after
		// which poses 6 and 7 on loop 0 alternate every half second (16 gives 6, 20 gives 7).
		if (frameNum == 0){
			frame = frameNum;
			loopIndex = 1;
		} else if (frameNum < 16){
			frame = (frameNum % 3) + 1;
			loopIndex = 1;
		} else {
			frame = ((frameNum / 4) % 2) + 6;
			loopIndex = 0;
		}
		this.frameRenderer.SetFrame((int) frame, loopIndex);
	}
	
	
	public override void BeginDefeat (){
		this.ramp = Time.timeSinceLevelLoad;
		// Runs for i = 1 to 4, so four hearts, each offset by -1 on z from the target.
		for (int i = 1; i < 5; i++){
			Object.Instantiate(Resources.Load("Heart"), this.tango.transform.position + new Vector3(0, 0, -1), Quaternion.identity);
		}
	}
	
	
	public override void Defeat (){
		float frameNum = Mathf.Floor((Time.timeSinceLevelLoad - this.ramp) * 8);
		this.frameRenderer.SetFrame((int) frameNum, 2);
		// Loop 2 plays at 8 frames per second and hands back to docile at frame 7, about 0.875 s
		// in.
		if (frameNum >= 7){
			this.newState = STATE_DOCILE;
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
		// Marking the target killed makes the killed check above return early on later calls.
		this.tango.killed = true;
	}
	
	public override bool isAvailableAsThreat (){
		if (!BackdropManager.isOdawara()){
			return false;
		}
		return base.isAvailableAsThreat();
	}
}
