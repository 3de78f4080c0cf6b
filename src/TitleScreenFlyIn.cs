/*
 * Once delay seconds have passed since the level loaded, moves the object vertically toward
 * targetY at speed units per second.
 */
using UnityEngine;

[System.Serializable]
public class TitleScreenFlyIn: MonoBehaviour 
{
	public float delay;
	public float speed;
	public float targetY;
	
	
	public virtual void Update()
	{
		
		if (Time.timeSinceLevelLoad >= delay)
		{
			if (this.transform.position.y < targetY)
			{
				Vector3 position = this.transform.position;
				// Min and Max stop the step at targetY, so the object never overshoots.
				position.y = Mathf.Min(targetY, this.transform.position.y + (Time.deltaTime * speed));
				this.transform.position = position;
			}
			else
			{
				Vector3 position = this.transform.position;
				position.y = Mathf.Max(targetY, this.transform.position.y - (Time.deltaTime * speed));
				this.transform.position = position;
			}
		}
		
	}
}
