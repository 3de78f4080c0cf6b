/*
 * Base class for an enemy driven by a four-state machine. Other code sets newState; Update tests
 * for activation once per whole second, calls the new state's entry hook once when the state
 * changes, then calls the current state's per-frame hook. Subclasses override the empty hooks.
 */
using UnityEngine;

public class Threat : MonoBehaviour {
	public virtual void BackToDocile() {}
	public virtual void Docile() {}
	public virtual void BeginThreatening() {}
	public virtual void Threaten() {}
	public virtual void Spring() {}
	public virtual void Activate() {}
	public virtual void BeginDefeat() {}
	public virtual void Defeat() {}
	public virtual void descendTowards(float targetHeight) {}
	public virtual void PoseForPosition() {}
	public virtual bool isAvailableAsThreat() {
		return state == STATE_DOCILE;
	}
	
	protected FrameRenderer frameRenderer;
	
	protected TangoMover tango;
	
	// The various states our bad guy may be in at any given time.
	public static int STATE_DOCILE = 0;
	public static int STATE_THREATENING = 1;
	public static int STATE_ACTIVATED = 2;
	public static int STATE_DEFEATED = 3;
	
	// The state the bad guy is currently in.
	public int state = -1;
	/// <summary>
	/// state starts at -1 while newState is docile, so the first Update fires BackToDocile.
	/// </summary>
	public int newState = STATE_DOCILE;
	
	public virtual void Start () {
		tango = GameObject.Find ("Tango").GetComponent<TangoMover>();
		frameRenderer = gameObject.GetComponent<FrameRenderer>();
	}
	
	private int beat = -1;
	
	public virtual void TestForActivation() {
		if (state != STATE_THREATENING) { return; }
		if (tango == null) { return; }
		
		float dx = Mathf.Abs(tango.gameObject.transform.position.x - transform.position.x);
		// Activation needs the tango within 0.01 units horizontally while threatening, and marks
		// it killed.
		if (dx < 0.01f) {
			newState = STATE_ACTIVATED;
			tango.killed = true;
		}
	}
	
	public void Update () {
		float t = Mathf.Floor(Time.timeSinceLevelLoad);
		if (t > beat) {
			beat = (int)t;
			TestForActivation();
		}

		// The entry hook runs before the per-frame hook; a newState set by either is applied next
		// frame.
		if (state != newState) {
			state = newState;
			if (state == STATE_DOCILE) {
				BackToDocile();
			} else if (state == STATE_THREATENING) {
				BeginThreatening();
			} else if (state == STATE_ACTIVATED) {
				Spring ();
			} else if (state == STATE_DEFEATED) {
				BeginDefeat ();
			}
		}
	
		if (state == STATE_DOCILE) {
			Docile();
		} else if (state == STATE_THREATENING) {
			Threaten();
		} else if (state == STATE_ACTIVATED) {
			Activate();
		} else if (state == STATE_DEFEATED) {
			Defeat();
		}
	}
}
