using UnityEngine;

public class StartMusicSooner : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Skips the first 3 seconds of the clip so the music lines up with the 3-beat waltz in.
		audio.time = 3;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
