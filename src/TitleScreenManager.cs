/*
 * After delay seconds, draws an unlabelled button at the screen position of drawRelativeTo and
 * fades it in over one second. Clicking it resets the score, difficulty and backdrop statics and
 * loads PlayScene.
 */
using UnityEngine;

[System.Serializable]
public class TitleScreenManager: MonoBehaviour 
{
	public float delay = 2.0f;
	public GUISkin continueSkin;
	public GameObject drawRelativeTo;
	public GUISkin gameCenterSkin;
	
	
	public virtual void Update()
	{
	}
	
	
	public virtual void OnGUI()
	{
		float scale = Screen.width / 1024.0f;
		if (Time.timeSinceLevelLoad >= delay)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(drawRelativeTo.transform.position);
			GUI.skin = continueSkin;
			Color c = GUI.color;
			c.a = Mathf.Min(1.0f, Time.timeSinceLevelLoad - delay);
			GUI.color = c;
			// GUI y runs downward, so the camera's screen y is flipped; the button is 192 by 96 at
			// 1024 pixels wide and scales with screen width.
			Rect r = new Rect(p.x, Screen.height - p.y, 64 * scale * 3, 32 * scale * 3);
			if (GUI.Button(r, string.Empty))
			{
				HeartCounter.globalScore = 0;
				ThreatManager.difficulty = 1;
				BackdropManager.backdrop = 0;
				Application.LoadLevel("PlayScene");
			}
		}
	}
}
