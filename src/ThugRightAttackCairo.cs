/*
 * Steps its object's animation from frame 0 to 7 at four frames per second, reaching 7 after 1.75
 * seconds, when this component removes itself.
 */
using UnityEngine;

[System.Serializable]
public class ThugRightAttackCairo: MonoBehaviour 
{
	private FrameRenderer frameRenderer;
	private float startTime;
	
	
	public virtual void Start()
	{
		frameRenderer = this.transform.GetComponent<FrameRenderer>();
		frameRenderer.SetFrame(0,0);
		startTime = Time.timeSinceLevelLoad;
	}
	
	
	public virtual void Update()
	{
		float elapsed = Time.timeSinceLevelLoad - startTime;
		int frame = (int) Mathf.Floor(elapsed * 4);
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
