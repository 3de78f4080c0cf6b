// A stand-in for the Unity engine: sound and rendering as plain data. Nothing is drawn or heard;
// a clip played is recorded for the host to print.
namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public float pan;
		public float time;

		public void PlayOneShot(AudioClip clip) {
			if (clip != null) { Engine.sounds.Add(clip.name); }
		}
	}

	public class Texture2D : Object {
	}

	public class Material : Object {
		public Texture2D mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}
	}

	/// <summary>Each renderer has a material of its own: a material set on it is copied.</summary>
	public class Renderer : Component {
		private Material own;

		public Material material {
			get { return own ??= new Material(); }
			set { own = new Material(value); }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class Mesh : Object {
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;

		public void RecalculateNormals() {
		}
	}

	public class MeshFilter : Component {
		private Mesh own;

		public Mesh mesh {
			get { return own ??= new Mesh(); }
			set { own = value; }
		}
	}
}
