/*
 * Drives a pit trap threat that picks its material by backdrop and quivers while threatening. It
 * falls back to docile after 10 s unless it activates. Once 2.5 s of threatening have passed,
 * activation is left to Threat's own test. Spring then removes the target and plays the opening
 * sound, and Activate runs the opening animation with one splat.
 */
using UnityEngine;

[System.Serializable]
public class ThreatPitTrap : Threat {
	
	public Material[] materials;
	
	private float ramp;

	private float whenBeganThreatening;

	public AudioClip openSound;

	public AudioClip splatSound;

	
	public override void Start (){
		base.Start();
		
		int backdropIndex = BackdropManager.backdrop;
		
		// materials must be non-empty; the backdrop index wraps around the array, so index 5 with
		// 3 materials picks element 2.
		this.renderer.material = this.materials[ backdropIndex % this.materials.Length];

		// Clearing the splat clip on the space station makes Activate's null check skip it.
		if ( BackdropManager.isSpaceStation() )
			splatSound = null;
	}
	
	
	public override void BackToDocile (){
		this.frameRenderer.SetFrame(0, 1);
	}
	
	
	public override void Docile (){
		
	}
	
	
	public override void BeginThreatening (){
		this.ramp = Time.timeSinceLevelLoad;
		this.frameRenderer.SetFrame(1, 2);
		this.whenBeganThreatening = Time.timeSinceLevelLoad;
	}
	
	
	public override void Threaten (){
		// vibrate
		if (Random.value < 0.05f){
			// About one update in twenty picks frame 1 or 2; Random.Range with ints excludes the
			// upper bound.
			this.frameRenderer.SetFrame(Random.Range(1, 3), 0);
		}

		var duration = Time.timeSinceLevelLoad - this.ramp;
		
		if (duration > 10) {
			this.newState = STATE_DOCILE;
		}
	}
	
	
	public override void Spring (){
		this.ramp = Time.timeSinceLevelLoad;
		// open!
		Object.Destroy(this.tango.gameObject);
		this.audio.PlayOneShot(this.openSound);
	}
	
	
	public override void Activate (){
		var duration = Time.timeSinceLevelLoad - this.ramp;
		duration *= 0.5f;

		// open
		var frame = (int) (Mathf.Floor(duration * 32) + 3);
		
		if (frame == 8 && this.splatSound != null)
		{
			this.audio.PlayOneShot(this.splatSound);
			this.splatSound = null;
		}
		
		if (frame > 15){
			frame = 15;
		}
		
		this.frameRenderer.SetFrame(frame, 1);
	}
	
	
	public override void TestForActivation (){
		if (this.tango == null || this.tango.killed){
			// been run over, can't attack until new one shows up
			return;
		}
		
		if (this.state != STATE_THREATENING){
			// not threatening, won't activate
			return;
		}
		
		if (Time.timeSinceLevelLoad - this.whenBeganThreatening < 2.5f){
			// not yet
			return;
		}
		
		// passed all the checks!
		base.TestForActivation();
	}
	
	
	public override bool isAvailableAsThreat (){
		return base.isAvailableAsThreat();
	}
}
