/*
 * Plays the alien attack scene in three stages picked in Update: the alien runs in from x = -2.5,
 * an attack effect plays with a single splat, then the alien poses on the couple's spot. ramp
 * times each stage and is reset to 0 at every stage change.
 */
using UnityEngine;

public class ThreatAlienAttack : MonoBehaviour {
	public AudioClip splatSound;
	
	public GameObject couple;
	private FrameRenderer coupleFrameRenderer;
	
	public GameObject alien;
	private FrameRenderer alienFrameRenderer;
	
	public GameObject attack;
	private FrameRenderer attackFrameRenderer;
	
	// 0 = running up to couple; 1 is attack; 2 is huddled black
	private int stage;
	private float ramp;
	
	// Use this for initialization
	void Start () {
		coupleFrameRenderer = couple.transform.GetComponent<FrameRenderer>();
		coupleFrameRenderer.SetFrame(4, 1);
		
		alienFrameRenderer = alien.transform.GetComponent<FrameRenderer>();
		alienFrameRenderer.SetFrame(0, 1);
		
		attackFrameRenderer = attack.transform.GetComponent<FrameRenderer>();
		attackFrameRenderer.SetFrame(5, 0);
		
		Vector3 p = alien.transform.position;	p.x = -2.5f;		alien.transform.position = p;
		stage = 0;
		ramp = 0;
		
		p = attack.transform.position;	p.x = couple.transform.position.x - 0.5f;		attack.transform.position = p;
	}
	
	// Update is called once per frame
	void Update () {
		if (stage == 0) {
			RunUpToCouple ();
		} else if (stage == 1) {
			DoAttack ();
		} else if (stage == 2) {
			DoPose ();
		}
	}
	
	public void RunUpToCouple () {
		ramp += Time.deltaTime * 4;
		// Run up to the couple, until we get close enough, then we attack.
		
		int coupleFrame = (int)Mathf.Floor(ramp);
		// The couple's reaction runs through frames 4–7 of column 1 at 4 per second, then holds on
		// 7.
		if (coupleFrame > 3) { coupleFrame = 3; }
		coupleFrameRenderer.SetFrame(coupleFrame + 4, 1);
		
		Vector3 p = alien.transform.position;	p.x += Time.deltaTime * 2;		alien.transform.position = p;
		// Adding 10.5 keeps the value positive so % gives no negative frame; the frame changes
		// every 0.25 units, which at 2 units/s is 8 frames per second.
		int runFrame = (int)(Mathf.Floor ((alien.transform.position.x + 10.5f) * 4) % 4);
		alienFrameRenderer.SetFrame(runFrame, 1);
		
		// The attack starts once the alien is within 1 unit left of the couple; from -2.5 with the
		// couple at 0, that takes 0.75 s.
		if (alien.transform.position.x > couple.transform.position.x - 1.0f) {
			alienFrameRenderer.SetFrame(7, 2);
			coupleFrameRenderer.SetFrame(7, 2);
			attackFrameRenderer.SetFrame(0, 3);
			stage = 1;
			ramp = 0;
		}
	}
	
	public void DoAttack () {
		ramp += Time.deltaTime * 8;
	
		// Perform the attack
		int attackFrame = (int)Mathf.Floor(ramp);
		
		if (attackFrame < 7) {
			attackFrameRenderer.SetFrame(attackFrame, 3);
			
			// Play the sound
			if (attackFrame == 4 && splatSound != null) {
				// Pans by x / 2.5 clamped to -1..1, so x = 1.25 gives 0.5.
				audio.pan = Mathf.Max (-1, Mathf.Min(1, transform.position.x / 2.5f));
				audio.PlayOneShot(splatSound);
				splatSound = null;
			}
		} else {
			Vector3 p = alien.transform.position;	p.x = couple.transform.position.x;		alien.transform.position = p;
			alienFrameRenderer.SetFrame(14, 3);
			attackFrameRenderer.SetFrame (5, 0);
			stage = 2;
			ramp = 0;
		}
	}
	
	public void DoPose () {
		ramp += Time.deltaTime;
		
		int fr = (int)Mathf.Floor(ramp);
		
		// Alternates frames 14 and 15 each second, and this stage never ends.
		alienFrameRenderer.SetFrame(14 + (fr % 2), 3);
	}
}
