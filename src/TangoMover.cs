using UnityEngine;
public class TangoMover : MonoBehaviour {
	public DanceMove currentDanceMove;
	
	public DanceMove[] danceMoves;
	public DanceMove defaultDanceMove;
	public float ballroomPosition = -3;
	public float ballroomAreaWidth = 1;
	
	private int danceMoveBegan;
	
	// Whether we should listen to the button presses, or should clams just do their thing
	public bool shouldLetPlayerControl = false;
	
	// Get reference to the button manager
	public ButtonManager buttonManager;
	
	// True iff the player has "killed" us this stage. We can only be killed once per stage.
	public bool killed = false;
	
	// Use this for initialization
	void Start () {
		// Every DanceMove on this object is a candidate, including the default one.
		danceMoves = gameObject.GetComponents<DanceMove>();
		currentDanceMove = defaultDanceMove;
	}
	
	// Update is called once per frame
	void Update () {
		if (shouldLetPlayerControl == false) { return; }

		// Do an action:
		float t = Time.timeSinceLevelLoad;
		
		float beat = Mathf.Floor(t);
		// A new move is picked only on a whole beat after the current move's duration, so a button
		// press waits for the move in progress to finish.
		if (beat >= danceMoveBegan + currentDanceMove.duration) {
			currentDanceMove.EndDanceMove ();
			danceMoveBegan = (int)beat;
			currentDanceMove = defaultDanceMove;
			
			// Get what, if any, button has been hit
			string hitButton = buttonManager.ConsumeButtonHit();
			
			// Later matches in component order win; moves with an empty key are never chosen by
			// button.
			foreach (DanceMove dm in danceMoves) {
				if (dm.keyToActivate != string.Empty && dm.keyToActivate == hitButton && dm.CanSelect()) {
					currentDanceMove = dm;
				}
			}
			
			currentDanceMove.BeginDanceMove();
		}
		// Progress runs 0 to 1 across the move's duration in beats.
		currentDanceMove.Dance((t - danceMoveBegan) / currentDanceMove.duration);
	}
	
	// Position manipulation methods. Must be one method for "ballroom position," which is an abstract rhythm-game style position
	// another position for world position is computed from it.
	
	
	// Get and set the horizontal position of the object.
	public float GetBallroomPosition() {
		return ballroomPosition;
	}
	public void SetBallroomPosition(float newPosition) {
		ballroomPosition = newPosition;
		
		// Compute the fractional portion of the position, so we can position sinusoidally between ticks
		float ballroomFraction = newPosition - Mathf.Floor (newPosition);
		
		// Compute the angle that's cos of to get the fractional distance
		float ballroomTheta = ballroomFraction * Mathf.PI;
		
		// Compute the distance in tiles based on the angle we computed
		float tileDistance = (1 - Mathf.Cos (ballroomTheta)) * 0.5f;
		// Eases between tiles: at position 2.5, fraction 0.5 gives tileDistance 0.5, so x = 2.5 *
		// width; whole positions land exactly on tiles.
		float ballroomOffset = (Mathf.Floor (newPosition) + tileDistance) * ballroomAreaWidth;
	
		Vector3 p = transform.position;	p.x = ballroomOffset;		transform.position = p;
	}
}
