using UnityEngine;

[System.Serializable]
public class TitleScreenFlyIn: MonoBehaviour 
{
	public float delay;
	public float speed;
	public float targetY;
	
	
	public virtual void Update()
	{
		
		// Moves toward targetY by speed per second from either side. Min/Max stop it exactly on
		// target, so it doesn't oscillate.
		if (Time.timeSinceLevelLoad >= delay)
		{
			if (this.transform.position.y < targetY)
			{
				float f = Mathf.Min(targetY, this.transform.position.y + (Time.deltaTime * speed));
				Vector3 position = this.transform.position;
				position.y = f;
				this.transform.position = position;
			}
			else
			{
				float f2 = Mathf.Max(targetY, this.transform.position.y - (Time.deltaTime * speed));
				Vector3 position2 = this.transform.position;
				position2.y = f2;
				this.transform.position = position2;
			}
		}
		
	}
}
