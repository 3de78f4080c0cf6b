// A stand-in for the Unity engine: the immediate-mode GUI, the screen and the camera. A button is
// drawn by being listed for the host, and answers true when the host's tap falls inside it.
namespace UnityEngine {
	public static class GUI {
		public static GUISkin skin;
		public static Color color = new Color(1, 1, 1, 1);

		public static bool Button(Rect position, string text) {
			return Engine.Button(position, text);
		}
	}

	public class GUISkin : Object {
	}

	public static class Screen {
		public static int width => 1024;
		public static int height => 768;
	}

	/// <summary>An orthographic camera showing 8 world units from bottom to top of the screen.</summary>
	public class Camera : Component {
		private const float PixelsPerUnit = 768 / 8f;

		public static Camera main {
			get {
				foreach (GameObject o in Engine.objects) {
					Camera camera = o.GetComponent<Camera>();
					if (camera != null) { return camera; }
				}
				return null;
			}
		}

		/// <summary>Screen pixels, measured from the bottom left.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3(
				(position.x - c.x) * PixelsPerUnit + Screen.width / 2,
				(position.y - c.y) * PixelsPerUnit + Screen.height / 2,
				position.z - c.z);
		}
	}
}
