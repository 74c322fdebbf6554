// Stand-in for the Unity engine (UnityEngine): scene objects, components and the host loop that
// Unity runs. Only the members the game's scripts call; no rendering, sound or physics step.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
		public static void Destroy(Object o, float t = 0) { Engine.destroys.Add((o, Time.time + t)); }
		public static T FindObjectOfType<T>() { return Engine.All<T>().FirstOrDefault(); }

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// Children are not cloned and copied components keep references to the original's
			// objects; Unity clones the hierarchy and remaps references inside it.
			foreach (var c in original.components) {
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour m) m.started = false;
				clone.components.Add(copy);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public static void print(object message) { System.Console.WriteLine(message); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable runs, and children of an inactive object
		/// still count as active in All, Find and FindGameObjectWithTag, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => g.activeSelf && g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.scene.FirstOrDefault(g => g.activeSelf && g.tag == tag); }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			// Unity's serializer gives a component's public arrays an empty value.
			foreach (var f in typeof(T).GetFields().Where(f => f.FieldType.IsArray && f.GetValue(c) == null))
				f.SetValue(c, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message no component handles is ignored here; Unity's default logs an error.
			foreach (var c in components.ToArray()) Engine.Call(c, methodName, value);
		}
	}

	public class Transform : Component
	{
		List<Transform> children = new List<Transform>();
		Transform parentTransform;
		/// <summary>
		/// A plain world position: moving a parent does not move its children, unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Transform root { get { return parent ? parent.root : this; } }
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public List<Transform>.Enumerator GetEnumerator() { return children.GetEnumerator(); }

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	/// <summary>
	/// The host's part, not Unity's API: Frame() runs one frame of fixed length as the engine's
	/// loop would; Clear() empties the scene.
	/// </summary>
	public static class Engine
	{
		public const float FrameLength = 0.02f;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<(Object target, float due)> destroys = new List<(Object, float)>();
		internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

		internal static IEnumerable<T> All<T>() { return scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList(); }

		public static void Frame()
		{
			Time.unscaledDeltaTime = FrameLength;
			Time.realtimeSinceStartup += FrameLength;
			Time.deltaTime = FrameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in All<MonoBehaviour>().Where(b => b.enabled)) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
				Call(b, "Update");
			}
			foreach (var b in All<MonoBehaviour>().Where(b => b.enabled)) Call(b, "LateUpdate");
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList()) {
				invokes.Remove(i);
				if (i.target) Call(i.target, i.method);
			}
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList()) {
				destroys.Remove(d);
				Kill(d.target);
			}
		}

		public static void Clear()
		{
			scene.Clear();
			destroys.Clear();
			invokes.Clear();
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
		}

		internal static void Call(Component c, string method, object arg = null)
		{
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is Component c) c.gameObject.components.Remove(c);
			if (o is GameObject g) {
				scene.Remove(g);
				g.components.ForEach(k => k.destroyed = true);
				foreach (var child in g.transform) Kill(child.gameObject);
			}
		}
	}
}
