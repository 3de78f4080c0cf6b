/*
 * Plays its object's animation at eight frames per second and removes this component when frame 12
 * is reached, 1.5 seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class ThugShurikenAttack: MonoBehaviour 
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
		int frame = (int) (Mathf.Floor(elapsed * 8) % 32);
		if (frame > 12)
		{
			frame = 12;
		}
		frameRenderer.SetFrame(frame,3);
		if (frame == 12)
		{
			Destroy(this);
		}
	}
}
