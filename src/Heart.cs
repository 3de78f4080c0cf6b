/*
 * Floats a spawned heart upward at 0.25 units per second plus a random drift that decays each
 * frame, wobbles it sideways on a sine of amplitude 0.1, registers it with the HeartCounter
 * object, and destroys it above y = 2.
 */
using UnityEngine;

public class Heart : MonoBehaviour {
	private bool initialized = false;
	private float x;
	private float vx;
	private float vy;
	
	void Start () {
		initialized = false;
		
		vx = Random.value * 2 - 1;
		vy = Random.value * 2 - 1;
		
		GameObject.Find ("HeartCounter").SendMessage ("AddHeart");
	}
	
	void Update () {
		if (initialized == false) {
			initialized = true;
			x = transform.position.x;
		}
	
		vx *= (1 - Time.deltaTime);
		x += vx * Time.deltaTime;
		
		vy *= (1 - Time.deltaTime);
		Vector3 p = transform.position;		p.y += (Time.deltaTime * 0.25f + vy * Time.deltaTime);		transform.position = p;
		p = transform.position;		p.x = x + Mathf.Sin (Time.timeSinceLevelLoad * 2 + x) * 0.1f;		transform.position = p;
		
		if (transform.position.y > 2) {
			Destroy (this.gameObject);
		}
	}
}
