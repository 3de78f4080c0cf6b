/*
 * Runs a stage as a phase machine, calling one phase handler from Update each frame. For three
 * seconds the couple spins on each whole second; then the player gets control and threats start.
 * Past 50 hearts, with the field empty, the couple kisses and the continue button shows.
 * Continuing raises the static difficulty and backdrop counters and reloads the play scene.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	private int gameState;
	private int WALTZ_IN = 0;
	private int FIGHTING = 1;
	private int KISSING = 2;
	private int GAMEOVER = 3;
	
	public ThreatManager threatManager;
	public TangoMover tangoMover;
	public HeartCounter heartCounter;
	public DanceMoveSpinRight danceMoveSpinRight;
	public DanceMoveKiss danceMoveKiss;
	public StageClearMessage stageClearMessage;
	
	private float secondsWithNoEnemies = 0;
	private float secondsKissing = 0;
	
	/// <summary>
	/// Last whole second at which a dance move was restarted; -1 makes beat 0 trigger the first
	/// start. It still holds 2 when fighting begins, and doKissing reuses it.
	/// </summary>
	private int waltzIn = -1;
	
	public ContinueButton continueButton;
	
	// Initialization
	void Start () {
		gameState = WALTZ_IN;
		
		Vector3 p = tangoMover.transform.position;	p.x = -3;	tangoMover.transform.position = p;
	}
	
	// Keep track of what the player is doing
	void Update () {
		if (gameState == WALTZ_IN) {
			doWaltzIn ();
		} else if (gameState == FIGHTING) {
			doFighting ();
		} else if (gameState == KISSING) {
			doKissing ();
		} else if (gameState == GAMEOVER) {
			doGameOver ();
		}
	}
	
	void doWaltzIn() {
		float waltzIn_t = Time.timeSinceLevelLoad;
		
		float waltzIn_beat = Mathf.Floor(waltzIn_t);
		float waltzIn_fractionalBeat = waltzIn_t - waltzIn_beat;
		
		// Runs once per new whole second: t = 0.3, 1.0 and 2.0 restart the spin, and reaching beat
		// 3 ends it and starts the fight.
		if (waltzIn_beat > waltzIn) {
			if (waltzIn_beat == 3) { 
				danceMoveSpinRight.EndDanceMove ();
				tangoMover.shouldLetPlayerControl = true;
				threatManager.shouldEmitThreats = true;
				gameState = FIGHTING;
			} else {
				danceMoveSpinRight.EndDanceMove ();
				danceMoveSpinRight.BeginDanceMove ();
				waltzIn = (int)waltzIn_beat;
			}
		}
	
		danceMoveSpinRight.Dance (waltzIn_fractionalBeat);
	}
	
	void doFighting() {
		if (heartCounter.hearts > 50) {
			threatManager.shouldEmitThreats = false;
			// Any active threat resets the timer, so the field must stay empty for 2 continuous
			// seconds.
			if (threatManager.ActiveCount() == 0) {
				secondsWithNoEnemies += Time.deltaTime;
			} else {
				secondsWithNoEnemies = 0;
			}
			
			if (secondsWithNoEnemies > 2) {
				tangoMover.shouldLetPlayerControl = false;
				gameState = KISSING;
				continueButton.showButton();
			}
		}
	}
	
	void doKissing() {
		stageClearMessage.animatingIn = true;
	
		secondsKissing += Time.deltaTime;
		
		// Do an action:
		float waltzIn_t = Time.timeSinceLevelLoad;
		
		float waltzIn_beat = Mathf.Floor(waltzIn_t);
		float waltzIn_fractionalBeat = waltzIn_t - waltzIn_beat;
		
		if (waltzIn_beat > waltzIn) {
			danceMoveKiss.EndDanceMove ();
			danceMoveKiss.BeginDanceMove ();
			waltzIn = (int)waltzIn_beat;
		}
	
		danceMoveKiss.Dance (waltzIn_fractionalBeat);
		
		
		// See if we're done
		if (continueButton.hasContinued == true) {
			ThreatManager.difficulty ++;
			// Difficulty is capped at 4; the backdrop counter has no cap here.
			if (ThreatManager.difficulty > 4) { ThreatManager.difficulty = 4; }
			BackdropManager.backdrop ++;
			// Reloading resets this component's fields, while the static counters keep their new
			// values.
			Application.LoadLevel ("PlayScene");
		}
	}
	
	void doGameOver() {
	}
}
