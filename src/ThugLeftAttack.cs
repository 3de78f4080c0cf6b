/*
 * Plays a one-shot animation on its own FrameRenderer at 8 frames per second from Start, holds
 * frame 24, then removes this component.
 */
using UnityEngine;

[System.Serializable]
public class ThugLeftAttack : MonoBehaviour {
	
	private FrameRenderer frameRenderer;
	
	private float startTime;

	
	public virtual void Start (){
		this.frameRenderer = this.transform.GetComponent<FrameRenderer>();
		this.frameRenderer.SetFrame(0, 0);
		this.startTime = Time.timeSinceLevelLoad;
	}

	
	public virtual void Update (){
		var lapsed = Time.timeSinceLevelLoad - this.startTime;
		var frameNum = (int) (Mathf.Floor(lapsed * 8) % 32);
		
		if (frameNum > 24){
			frameNum = 24;
		}
		this.frameRenderer.SetFrame(frameNum, 0);
		
		// Reached at 3 s. Destroy(this) removes only the script and leaves the GameObject in
		// place.
		if (frameNum == 24){
			Object.Destroy(this);
		}
	}
}
