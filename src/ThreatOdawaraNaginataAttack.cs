/*
 * Scripts a two-stage cutscene: a ninja sprite runs left toward a couple sprite, then a separate
 * attack sprite plays a timed animation with one sword sound. Start caches the three
 * FrameRenderers and places the ninja and attack sprites. Update dispatches on stage.
 * RunUpToCouple switches stage to 1 and clears ramp, which DoAttack then reuses as its own clock.
 */
using UnityEngine;

[System.Serializable]
public class ThreatOdawaraNaginataAttack : MonoBehaviour {

	public AudioClip swordSound;
	
	public GameObject couple;
	
	private FrameRenderer coupleFrameRenderer;
	
	public GameObject ninja;
	
	private FrameRenderer ninjaFrameRenderer;
	
	public GameObject attack;
	
	private FrameRenderer attackFrameRenderer;

	/// <summary>
	/// 0 while the ninja runs in, 1 once the attack plays; any other value makes Update do nothing.
	/// </summary>
	private int stage;
	
	/// <summary>
	/// Elapsed time scaled by the current stage's frame rate; reset to 0 when the stage changes.
	/// </summary>
	private float ramp;
	
	
	public virtual void Start (){
		this.coupleFrameRenderer = this.couple.transform.GetComponent<FrameRenderer>();
		this.coupleFrameRenderer.SetFrame(0,3);
		
		this.ninjaFrameRenderer = this.ninja.transform.GetComponent<FrameRenderer>();
		this.ninjaFrameRenderer.SetFrame(0,1);
		
		this.attackFrameRenderer = this.attack.transform.GetComponent<FrameRenderer>();
		this.attackFrameRenderer.SetFrame(0,0);
		
		Vector3 ninjaPosition = this.ninja.transform.position;
		ninjaPosition.x = 2.5f;
		this.ninja.transform.position = ninjaPosition;
		
		this.stage = 0;
		
		this.ramp = 0;
		
		
		
		Vector3 attackPosition = this.attack.transform.position;
		attackPosition.x = couple.transform.position.x + 0.5f;
		this.attack.transform.position = attackPosition;
	}

	
	public virtual void Update (){
		switch (this.stage){
		case 0:
			this.RunUpToCouple();
			break;
		case 1:
			this.DoAttack();
			break;
		}
	}
	
	
	public virtual void RunUpToCouple (){
		// At 4 frames per second the couple reaches its last frame, 3, after 0.75 s and holds it.
		this.ramp += (Time.deltaTime * 4);
		int coupleFrame = (int) Mathf.Floor(ramp);
		if (coupleFrame > 3){
			coupleFrame = 3;
		}
		this.coupleFrameRenderer.SetFrame(coupleFrame, 3);
		
		Vector3 ninjaPosition = this.ninja.transform.position;
		ninjaPosition.x -= Time.deltaTime * 2;
		this.ninja.transform.position = ninjaPosition;
		
		// Ties the run cycle to distance, one 6-frame cycle per unit travelled: x = 2.5 gives
		// floor(78) % 6 = 0, x = 2.4 gives floor(77.4) % 6 = 5. The 10.5 offset keeps the value
		// positive for x above -10.5, since C# % of a negative number is negative.
		int runFrame = (int) (Mathf.Floor((this.ninja.transform.position.x + 10.5f) * 6) % 6);
		
		this.ninjaFrameRenderer.SetFrame(runFrame, 1);
		
		
		
		if (ninja.transform.position.x < couple.transform.position.x + 1.0f){
			// time to stop at the front of the couple.
			ninjaFrameRenderer.SetFrame(7, 1); 
			coupleFrameRenderer.SetFrame(7, 1);
			attackFrameRenderer.SetFrame(0, 15);
			this.stage = 1;
			this.ramp = 0;
		}
	}
	
	
	public virtual void DoAttack (){
		this.ramp += (Time.deltaTime * 8);
		int attackFrame = (int) Mathf.Floor(ramp);
		if (attackFrame >= 12){
			// Integer division makes the held pose alternate every 4 frames (half a second): 12
			// gives 3 % 2 + 12 = 13, 16 gives 4 % 2 + 12 = 12.
			attackFrame = ((attackFrame / 4) % 2) + 12;
		}
		
		this.attackFrameRenderer.SetFrame(0, 15 - attackFrame);
		
		if (attackFrame == 4 && this.swordSound != null){
			// Pan scales this object's x so that ±2.5 maps to full left or right, clamped to [-1,
			// 1].
			this.audio.pan = Mathf.Max (-1, Mathf.Min (1, this.transform.position.x / 2.5f));
			this.audio.PlayOneShot(this.swordSound);
			// Frame 4 lasts about an eighth of a second across several updates; clearing the clip
			// keeps it from replaying.
			this.swordSound = null;
		}
	}
}
