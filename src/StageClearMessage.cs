using UnityEngine;

public class StageClearMessage : MonoBehaviour {
	public bool animatingIn = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Eases y toward 1, closing 5% of the gap each frame.
		if (animatingIn == false) { return; }
		// Scoot toward the center
		Vector3 p = transform.position;	p.y = (p.y - 1) * 0.95f + 1;		transform.position = p;
	}
}
