// A stand-in for the Unity engine: vectors, maths, time, randomness, logging, loading.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public static float Floor(float f) { return MathF.Floor(f); }
		public static int FloorToInt(float f) { return (int)MathF.Floor(f); }
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
		public static float Abs(float f) { return MathF.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
	}

	/// <summary>The stand-in runs 30 frames a second: level time is frames since load / 30.</summary>
	public static class Time {
		/// <summary>
		/// Fixed at 1/30 second here; Unity measures each frame's real length.
		/// </summary>
		public static float deltaTime => 1f / Engine.FramesPerSecond;
		public static float timeSinceLevelLoad => Engine.frame / (float)Engine.FramesPerSecond;
	}

	public static class Random {
		private static System.Random random = new System.Random();
		private static int seedValue;

		public static int seed {
			get { return seedValue; }
			set {
				seedValue = value;
				random = new System.Random(value);
			}
		}

		public static float value => (float)random.NextDouble();

		/// <summary>An int from min to max, max excluded.</summary>
		public static int Range(int min, int max) {
			return max <= min ? min : random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			return Engine.FindPrefab(path);
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}
	}
}
