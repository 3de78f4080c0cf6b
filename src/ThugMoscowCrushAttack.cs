/*
 * Runs a three-stage sequence. The couple animates while the thug pauses for two seconds. The thug
 * then drops at sixteen units per second until it is below y 0.75, at which point thug and couple
 * are destroyed and a crush animation starts with a sound. Each stage change resets startTime so
 * the next stage times from zero, and the component never removes itself, so the last stage keeps
 * running.
 */
using UnityEngine;

[System.Serializable]
public class ThugMoscowCrushAttack: MonoBehaviour 
{
	public AudioClip crushAudioClip;
	public GameObject couple;
	private FrameRenderer coupleFrameRenderer;
	public GameObject crush;
	private FrameRenderer crushFrameRenderer;
	public GameObject thug;
	private FrameRenderer thugFrameRenderer;
	private float startTime;
	private int stage;
	
	
	public virtual void Start()
	{
		coupleFrameRenderer = couple.transform.GetComponent<FrameRenderer>();
		coupleFrameRenderer.SetFrame(4,1);
		crushFrameRenderer = crush.transform.GetComponent<FrameRenderer>();
		crushFrameRenderer.SetFrame(13,1);
		thugFrameRenderer = thug.transform.GetComponent<FrameRenderer>();
		thugFrameRenderer.SetFrame(3,1);
		startTime = Time.timeSinceLevelLoad;
	}
	
	
	public virtual void Update()
	{
		
		switch (stage)
		{
			case 0:
				PauseThug();
				break;
			case 1:
				ThugFall();
				break;
			case 2:
				ThugCrush();
				break;
		}
		
	}
	
	
	public virtual void PauseThug()
	{
		float elapsed = Time.timeSinceLevelLoad - startTime;
		int frame = (int) Mathf.Floor(elapsed * 8);
		if (frame > 3)
		{
			frame = 3;
		}
		coupleFrameRenderer.SetFrame((frame + 4),1);
		if (elapsed > 2)
		{
			startTime = Time.timeSinceLevelLoad;
			stage = 1;
		}
	}
	
	
	public virtual void ThugFall()
	{
		Vector3 thugPosition = thug.transform.position;
		thugPosition.y -= Time.deltaTime * 16;
		thug.transform.position = thugPosition;
		if (thug.transform.position.y < 0.75f)
		{
			Destroy(thug);
			Destroy(couple);
			crushFrameRenderer.SetFrame(0,1);
			startTime = Time.timeSinceLevelLoad;
			stage = 2;
			audio.PlayOneShot(crushAudioClip);
		}
	}
	
	
	public virtual void ThugCrush()
	{
		float elapsed = Time.timeSinceLevelLoad - startTime;
		int frame = (int) Mathf.Floor(elapsed * 32);
		if (frame > 11)
		{
			// After its first 12 frames the crush alternates between frames 11 and 12, switching
			// every 32 ticks (one second); at 1.5 s the frame is 48, 48/32 is 1, so frame 12 is
			// shown.
			frame = (frame / 32) % 2 + 11;
		}
		crushFrameRenderer.SetFrame(frame,1);
	}
}
