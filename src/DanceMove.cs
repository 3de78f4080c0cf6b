using UnityEngine;

/// <summary>
/// A move of the couple, and the plain dance in place. It lasts duration beats, and Dance shows its
/// frames, a row of the couple's sprite sheet of its own, as progress runs from 0 to 1.
/// </summary>
public class DanceMove : MonoBehaviour {
	public float duration = 1;
	// The button that picks this move; empty, no button picks it.
	public string keyToActivate = string.Empty;
	public int row = 0;
	public int frames = 8;
	
	protected TangoMover tangoMover;
	private FrameRenderer frameRenderer;
	
	void Awake () {
		tangoMover = gameObject.GetComponent<TangoMover>();
		frameRenderer = gameObject.GetComponent<FrameRenderer>();
	}
	
	public virtual bool CanSelect() {
		return true;
	}
	
	public virtual void BeginDanceMove() {}
	
	public virtual void EndDanceMove() {}
	
	public virtual void Dance(float progress) {
		frameRenderer.SetFrame(Mathf.FloorToInt(progress * frames), row);
	}
}
