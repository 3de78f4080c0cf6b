/*
 * Steps its own object's animation from frame 0 to 7 at eight frames per second, then removes this
 * component once frame 7 is reached, about 0.875 seconds in.
 */
using UnityEngine;

[System.Serializable]
public class ThugLeftAttackCalcutta: MonoBehaviour 
{
	private FrameRenderer frameRenderer;
	private float startTime;
	
	
	public virtual void Start()
	{
		frameRenderer = this.transform.GetComponent<FrameRenderer>();
		frameRenderer.SetFrame(0,3);
		startTime = Time.timeSinceLevelLoad;
	}
	
	
	public virtual void Update()
	{
		float elapsed = Time.timeSinceLevelLoad - startTime;
		int frame = (int) Mathf.Floor(elapsed * 8);
		if (frame > 7)
		{
			frame = 7;
		}
		frameRenderer.SetFrame(frame,3);
		if (frame == 7)
		{
			Destroy(this);
		}
	}
}
