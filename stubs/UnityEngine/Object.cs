// A stand-in for the Unity engine: objects, game objects and their components.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		// Set when a Destroy takes effect, at the end of the frame; from then on the object counts as null.
		internal bool destroyed;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a prefab from Resources.Load can be instantiated in this stub, and the rotation
			// is ignored; Unity also clones scene objects and components and applies the rotation.
			if (original is not Prefab prefab) { throw new ArgumentException("The Object you want to instantiate is null."); }
			return prefab.build(position);
		}

		public static void Destroy(Object obj) {
			Engine.Destroy(obj);
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return o != null;
		}

		public override bool Equals(object other) {
			return other is Object o && this == o;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	/// <summary>What Resources.Load gives: the host's builder for a prefab, called by Instantiate.</summary>
	internal class Prefab : Object {
		internal Func<Vector3, GameObject> build;
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(required.m_Type0) == null) { AddComponent(required.m_Type0); }
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T t) { return t; }
			}
			return default;
		}

		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T t) { found.Add(t); }
			}
			return found.ToArray();
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.name == name);
		}

		/// <summary>
		/// With no receiving method this stub does nothing, where Unity logs an error.
		/// </summary>
		public void SendMessage(string methodName) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour b) { Engine.Call(b, methodName); }
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}
	}

	/// <summary>A script: its Awake, Start, Update and OnGUI are found by name and called by the frame loop.</summary>
	public class MonoBehaviour : Component {
		/// <summary>
		/// Unity calls Awake inside AddComponent; this stub defers Awake and Start to the next
		/// Engine.Frame.
		/// </summary>
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) {
			m_Type0 = requiredComponent;
		}
	}
}
