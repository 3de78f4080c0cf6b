/*
 * Drives a tank threat that creeps left from x = 3.5 toward x = 2.5 while threatening. After 3.5 s
 * it marks the target killed and activates itself. Spring spawns a "TankAttack" prefab at the
 * target, removes the target and plays the firing sound. Activate then cycles firing frames and
 * shows the separate tankBlast object for one frame of each cycle. Defeat spawns hearts and
 * returns to docile. It only offers itself on the space station backdrop.
 */
using UnityEngine;

[System.Serializable]
public class ThreatTank : Threat {
	
	private float ramp;
	
	private float whenBeganThreatening;

	public AudioClip fireSound;
	
	public GameObject tankBlast;

	
	public override void Start (){
		base.Start();
		// The blast object is parked at y = -1000 and brought to the origin only while it should
		// show.
		this.tankBlast.transform.position = new Vector3(0, -1000, -2);
	}
	
	
	public override void BackToDocile (){
		Vector3 pos = this.transform.position;
		pos.x = 3.5f;
		this.transform.position = pos;
		this.frameRenderer.SetFrame(0, 0);
	}
	
	
	public override void Docile (){
		
	}
	
	
	public override void BeginThreatening (){
		this.whenBeganThreatening = Time.timeSinceLevelLoad;
	}
	
	
	public override void Threaten (){
		// Once the Max below has pinned x at 2.5, the tank stops quivering and moving; the small
		// margin absorbs float error at the clamp.
		if (this.transform.position.x < 2.500001f) {
			return;
		}

		// quiver as it edges towards the hero
		var frameIndex = Mathf.Floor((Time.timeSinceLevelLoad - this.whenBeganThreatening) * 16);
		// Float math at 16 ticks per second: ticks 0 and 1 give frame 1, ticks 2 and 3 give frame
		// 2, so the two frames alternate every eighth of a second.
		frameIndex = (frameIndex / 2) % 2 + 1;
		
		this.frameRenderer.SetFrame((int)frameIndex, 0);
		
		// edge towards ninja
		Vector3 pos = this.transform.position;
		// Half a unit per second, so moving from 3.5 to 2.5 takes 2 s.
		pos.x = Mathf.Max(2.5f, this.transform.position.x - Time.deltaTime * 0.5f);
		this.transform.position = pos;
	}
	
	
	public override void Spring (){
		this.ramp = Time.timeSinceLevelLoad;
		Object.Instantiate(Resources.Load("TankAttack"), this.tango.transform.position, Quaternion.identity);
		Object.Destroy(this.tango.gameObject);
		this.audio.PlayOneShot(this.fireSound);
	}
	
	
	public override void Activate (){
		// kaboom!
		var lapsed = Mathf.Floor((Time.timeSinceLevelLoad - this.ramp) * 8);
		// Eighths of a second map to frames 3 to 7 in a repeating cycle, and frame 3 covers the
		// first 1/8 s of each cycle.
		lapsed = lapsed % 5 + 3;
		this.frameRenderer.SetFrame((int)lapsed, 0);
		if (lapsed == 3){
			this.tankBlast.transform.position = new Vector3(0, 0, -2);
		} else {
			this.tankBlast.transform.position = new Vector3(0, -1000, -2);
		}
		if (lapsed == 7){
			// At 0.5 s this removes only this component, not the tank's GameObject, so Activate
			// stops running.
			Object.Destroy(this);
		}
	}
	
	
	public override void BeginDefeat (){
		this.ramp = Time.timeSinceLevelLoad;
		for (var i = 1; i < 5; i++){
			Object.Instantiate(Resources.Load("Heart"), this.tango.transform.position + new Vector3(0, 0, -1), Quaternion.identity);
		}
	}
	
	
	public override void Defeat (){
		// At 16 frames per second, frame 7 is reached after 7/16 s, when the tank returns to
		// docile.
		var lapsed = Mathf.Floor((Time.timeSinceLevelLoad - this.ramp) * 16);
		this.frameRenderer.SetFrame((int) lapsed, 1);
		
		if (lapsed >= 7){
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
		if (!BackdropManager.isSpaceStation()){
			return false;
		}
		return base.isAvailableAsThreat();
	}
}
