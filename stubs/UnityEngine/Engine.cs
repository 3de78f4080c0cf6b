// A stand-in for the Unity engine: the host's side of it. The host registers scenes and prefabs by
// name, loads a scene, runs the frame loop, taps the buttons drawn on screen and reads the sounds played.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const int FramesPerSecond = 30;

		/// <summary>Frames run since the level was loaded.</summary>
		public static int frame { get; private set; }
		public static string loadedLevel { get; private set; }
		/// <summary>The names of the clips played since the host last cleared it.</summary>
		public static readonly List<string> sounds = new List<string>();
		/// <summary>The buttons drawn in the last frame, that the host may tap.</summary>
		public static IReadOnlyList<(Rect rect, string text)> buttons => drawn;
		public static IEnumerable<GameObject> gameObjects => objects;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string pendingLevel;
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
		private static readonly List<Object> dying = new List<Object>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<string, Prefab> prefabs = new Dictionary<string, Prefab>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static List<(Rect rect, string text)> drawn = new List<(Rect rect, string text)>();
		private static List<(Rect rect, string text)> drawing = new List<(Rect rect, string text)>();
		private static Vector2? tap;

		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		public static void RegisterPrefab(string name, Func<Vector3, GameObject> build) {
			prefabs[name] = new Prefab { name = name, build = build };
		}

		internal static Object FindPrefab(string name) {
			return prefabs.TryGetValue(name, out Prefab prefab) ? prefab : null;
		}

		/// <summary>Destroys every object, builds the named scene and starts level time at 0.</summary>
		public static void Load(string level) {
			foreach (GameObject o in objects) { Kill(o); }
			objects.Clear();
			behaviours.Clear();
			unstarted.Clear();
			dying.Clear();
			drawn.Clear();
			frame = 0;
			loadedLevel = level;
			scenes[level]();
		}

		/// <summary>Taps the button drawn in the last frame with this text, in the next frame; false when none is on screen.</summary>
		public static bool Tap(string text) {
			foreach ((Rect rect, string t) in drawn) {
				if (t == text) {
					tap = new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2);
					return true;
				}
			}
			return false;
		}

		public static void Frame() {
			while (unstarted.Count > 0) {
				MonoBehaviour[] batch = unstarted.ToArray();
				unstarted.Clear();
				foreach (MonoBehaviour b in batch) { if (!b.destroyed) { Call(b, "Awake"); } }
				foreach (MonoBehaviour b in batch) {
					if (!b.destroyed) {
						Call(b, "Start");
						b.started = true;
					}
				}
			}
			CallAll("Update");
			drawing.Clear();
			CallAll("OnGUI");
			(drawn, drawing) = (drawing, drawn);
			tap = null;
			foreach (Object o in dying) { Kill(o); }
			dying.Clear();
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			frame++;
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		internal static void Added(Component component) {
			if (component is MonoBehaviour b) {
				behaviours.Add(b);
				unstarted.Add(b);
			}
		}

		internal static void Destroy(Object obj) {
			if (obj) { dying.Add(obj); }
		}

		private static void Kill(Object obj) {
			obj.destroyed = true;
			if (obj is GameObject o) {
				foreach (Component c in o.components) { c.destroyed = true; }
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
			}
		}

		internal static bool Button(Rect rect, string text) {
			drawing.Add((rect, text));
			return tap.HasValue && rect.Contains(tap.Value);
		}

		private static void CallAll(string method) {
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started && !b.destroyed) { Call(b, method); }
			}
		}

		/// <summary>Calls the script's method of that name, public or private, declared on its class or a base; an exception is logged, as Unity does.</summary>
		internal static void Call(MonoBehaviour b, string name) {
			(Type, string) key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method)) {
				for (Type t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = method;
			}
			try {
				method?.Invoke(b, null);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
