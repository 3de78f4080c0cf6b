/*
 * Plays a short scripted sequence in three stages chosen by the stage field. First a swarm object
 * slides right from five units left of a couple until it reaches the couple's x. Then both play a
 * brief animation. Finally the swarm's animation runs backwards and the swarm is removed. Each
 * stage times itself from startTime, which the previous stage resets as it hands over, and frames
 * advance at eight per second.
 */
using UnityEngine;

[System.Serializable]
public class ThugLeftAttackCairo: MonoBehaviour 
{
	public GameObject swarm;
	private FrameRenderer swarmFrameRenderer;
	public GameObject couple;
	private FrameRenderer coupleFrameRenderer;
	private int stage;
	private float startTime;
	public AudioClip swarmNoise;
	
	
	public virtual void Start()
	{
		swarmFrameRenderer = swarm.transform.GetComponent<FrameRenderer>();
		coupleFrameRenderer = couple.transform.GetComponent<FrameRenderer>();
		swarmFrameRenderer.SetFrame(3,1);
		coupleFrameRenderer.SetFrame(0,3);
		startTime = Time.timeSinceLevelLoad;
		Vector3 swarmPosition = swarm.transform.position;
		// Starting five units left and moving at two units per second, the swarm reaches the
		// couple after about 2.5 seconds.
		swarmPosition.x = couple.transform.position.x - 5;
		swarm.transform.position = swarmPosition;
		audio.PlayOneShot(swarmNoise);
	}
	
	
	public virtual void Update()
	{
		
		switch (stage)
		{
			case 0:
				MoveSwarmTowardCouple();
				break;
			case 1:
				SwarmCouple();
				break;
			case 2:
				UnswarmCouple();
				break;
		}
		
	}
	
	
	public virtual void MoveSwarmTowardCouple()
	{
		Vector3 swarmPosition = swarm.transform.position;
		swarmPosition.x += Time.deltaTime * 2;
		swarm.transform.position = swarmPosition;
		int frame = (int) Mathf.Floor((Time.timeSinceLevelLoad - startTime) * 8);
		swarmFrameRenderer.SetFrame(((frame % 2) + 3),1);
		// The couple's frame stops at 3 after 0.5 seconds while the swarm keeps moving.
		if (frame > 3)
		{
			frame = 3;
		}
		coupleFrameRenderer.SetFrame(frame,3);
		if (swarm.transform.position.x > couple.transform.position.x)
		{
			Vector3 snappedPosition = swarm.transform.position;
			snappedPosition.x = couple.transform.position.x;
			swarm.transform.position = snappedPosition;
			stage = 1;
			startTime = Time.timeSinceLevelLoad;
		}
		audio.pan = Mathf.Max(-1, Mathf.Min(1, this.transform.position.x / 2.5f));
	}
	
	
	public virtual void SwarmCouple()
	{
		int frame = (int) (Mathf.Floor((Time.timeSinceLevelLoad - startTime) * 8));
		swarmFrameRenderer.SetFrame((frame + 5),1);
		coupleFrameRenderer.SetFrame((frame + 4),3);
		if (frame >= 2)
		{
			startTime = Time.timeSinceLevelLoad;
			stage = 2;
		}
	}
	
	
	public virtual void UnswarmCouple()
	{
		int frame = (int) (Mathf.Floor((Time.timeSinceLevelLoad - startTime) * 8));
		swarmFrameRenderer.SetFrame(7 - frame,1);
		if (frame >= 4)
		{
			Destroy(swarm);
			// Removes only this component; the couple object stays in the scene.
			Destroy(this);
		}
	}
}
