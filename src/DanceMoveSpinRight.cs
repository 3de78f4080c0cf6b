using UnityEngine;

/// <summary>
/// Spins the couple from its tile to the next one right over one beat. A spin that ends beside a
/// threatening enemy beats it.
/// </summary>
public class DanceMoveSpinRight : DanceMove {
	// 1 spins right, -1 left.
	protected int direction = 1;
	private bool spinning = false;
	private float start;
	
	public DanceMoveSpinRight() {
		keyToActivate = "right";
	}
	
	// No spin past the outer tiles, -2 and 2.
	public override bool CanSelect() {
		return Mathf.Abs(tangoMover.GetBallroomPosition() + direction) <= 2;
	}
	
	public override void BeginDanceMove() {
		start = tangoMover.GetBallroomPosition();
		spinning = true;
	}
	
	public override void Dance(float progress) {
		base.Dance(progress);
		if (spinning) {
			tangoMover.SetBallroomPosition(start + progress * direction);
		}
	}
	
	// Leaves the couple on the tile it was heading for; before any BeginDanceMove it does nothing.
	public override void EndDanceMove() {
		if (spinning == false) { return; }
		spinning = false;
		tangoMover.SetBallroomPosition(start + direction);
		
		// A pit trap has no defeat.
		ThreatManager threatManager = GameObject.Find ("ThreatManager").GetComponent<ThreatManager>();
		foreach (Threat threat in threatManager.threats) {
			if (threat.state == Threat.STATE_THREATENING && !(threat is ThreatPitTrap)
					&& Mathf.Abs(threat.transform.position.x - transform.position.x) <= 0.5f) {
				threat.newState = Threat.STATE_DEFEATED;
			}
		}
	}
}
