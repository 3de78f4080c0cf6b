using UnityEngine;

[System.Serializable]
public class ThreatScarab : Threat {
	
	private bool ninjaFalling;
	
	private float ramp;
	
	private float whenBeganThreatening;

	public AudioClip squishSound;
	
	// Starts at the resting height, 3.5, that Docile returns to.
	private float descent = 3.5f;
	
	
	
	public override void descendTowards (float targetHeight){
		// descent is different for scarab, so override the base class version.
		
		// transititon to target
		if (this.descent < targetHeight){
			// Moves at most one unit per second toward the target, without overshooting it.
			this.descent = Mathf.Min(targetHeight, this.descent + Time.deltaTime);
		} else if (this.descent > targetHeight){
			this.descent = Mathf.Max(targetHeight, this.descent - Time.deltaTime);
		}

		// descend
		Vector3 pos = this.transform.position;
		// Bob is ±0.1 on a sine of level time, so it is applied on top of descent and does not
		// accumulate.
		pos.y = this.descent + (Mathf.Sin(Time.timeSinceLevelLoad) * 0.1f);
		this.transform.position = pos;
	}
	
	
	public override void BackToDocile (){
		// Restarts the clock used by the falling animation in Docile.
		this.ramp = Time.timeSinceLevelLoad;
	}
	
	
	public override void Docile (){
		// ninjaFalling is only ever cleared in this code, so this branch runs only if it is set
		// elsewhere.
		if (this.ninjaFalling){
			// descend to show ninja falling down pit
			this.descendTowards(1.5f);
			var duration = (Time.timeSinceLevelLoad - this.ramp) * 0.5f;
			// 16 frames per second from frame 1. After about 0.375 s, the frame passes 6 and the
			// animation ends.
			var frame = (int) (Mathf.Floor(duration * 32) + 1);
			if (frame > 6){
				this.frameRenderer.SetFrame(0, 0);
				this.ninjaFalling = false;
			} else {
				this.frameRenderer.SetFrame(frame, 1);
			}
		} else {
			this.descendTowards(3.5f);
		}
	}
	
	
	public override void BeginThreatening (){
		this.frameRenderer.SetFrame(0, 0);
		this.whenBeganThreatening = Time.timeSinceLevelLoad;
	}
	
	
	public override void Threaten (){
		this.descendTowards(1.5f);

	}
	
	
	public override void Spring (){
		this.ramp = Time.timeSinceLevelLoad;
		Object.Destroy(this.tango.gameObject);
	}
	
	
	public override void Activate (){
		Vector3 pos = this.transform.position;
		pos.y = 1.5f;
		this.transform.position = pos;
		var duration = Time.timeSinceLevelLoad - this.ramp;
		var frame = (int) Mathf.Floor(duration * 8);
		// Clip is cleared after one play because the frame stays at 3 for about an eighth of a
		// second.
		if (frame == 3 && this.squishSound != null)
		{
			this.audio.PlayOneShot(this.squishSound);
			this.squishSound = null;
		}

		if (frame > 7){
			frame = 7;
		}
		this.frameRenderer.SetFrame(frame, 1);
	}
	
	
	public override void TestForActivation (){
		// Unity's null test also catches a destroyed hero, such as one removed by Spring.
		if (!this.tango) return;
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
		Vector3 pos = this.transform.position;
		pos.y = 1.5f;
		this.transform.position = pos;
		var duration = Time.timeSinceLevelLoad - this.ramp;
		// Sixteen frames per second from 1. Past 7 (about 0.44 s) it resets to rest height and
		// goes docile.
		var frame = (int) Mathf.Floor(duration * 16) + 1;
		if (frame > 7){
			this.frameRenderer.SetFrame(0, 0);
			this.ninjaFalling = false;
			pos = this.transform.position;
			pos.y = 3.5f;
			this.transform.position = pos;
			// Resetting descent along with the position stops descendTowards from pulling it back
			// down.
			this.descent = 3.5f;
			this.newState = Threat.STATE_DOCILE;
		} else {
			this.frameRenderer.SetFrame(frame, 0);
		}
	}

	public override bool isAvailableAsThreat(){
		if ( !BackdropManager.isCairo() )
			return false;

		return base.isAvailableAsThreat();
	}
}
