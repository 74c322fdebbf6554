// Stand-in for the Unity engine (UnityEngine): the built-in components and types the scripts use.
// Animation only records which clip plays; colliders are spheres; no sound device, so a played
// clip is printed.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed = 1;
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out var value) && value; }
	}

	public enum PlayMode { StopSameLayer, StopAll }
	public class AnimationClip : Object { }
	public class AnimationState { public string name; public int layer; public float speed = 1; }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public void Play(string name) { playing = this[name].name; }
		/// <summary>
		/// fadeLength and mode are ignored and the clip switches at once, where Unity blends over
		/// fadeLength.
		/// </summary>
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
		public void Stop() { playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
		public Dictionary<string, AnimationState>.ValueCollection.Enumerator GetEnumerator() { return states.Values.GetEnumerator(); }

		/// <summary>
		/// An unknown name makes a new state here, so the indexer and Play never fail; Unity's
		/// indexer gives null for a clip it does not hold.
		/// </summary>
		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name)) states[name] = new AnimationState { name = name };
				return states[name];
			}
		}
	}

	public class NavMeshAgent : Behaviour { }
	public class Collider : Component { public float radius = 0.5f; }
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public bool useGravity = true, freezeRotation;
		public Vector3 velocity;
		// A mass of 1; only impulses are given.
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
	}

	public struct RaycastHit { public Vector3 point; public float distance; public Collider collider; }

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			direction = direction.normalized;
			foreach (var c in Engine.All<Collider>()) {
				Vector3 toCenter = c.transform.position - origin;
				float along = Vector3.Dot(toCenter, direction);
				float t = along - (float)System.Math.Sqrt(c.radius * c.radius - Vector3.Dot(toCenter, toCenter) + along * along);
				if (t >= 0 && t < hitInfo.distance) hitInfo = new RaycastHit { point = origin + direction * t, distance = t, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { System.Console.WriteLine($"sound {clip.name} at {position}"); }
	}

	public class WaitForSeconds { public WaitForSeconds(float seconds) { } }
	public class HideInInspector : System.Attribute { }
	public class AddComponentMenu : System.Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.UI { }
