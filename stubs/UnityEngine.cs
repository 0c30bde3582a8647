// Engine stand-in: a plain replacement for the Unity engine, the host that cannot run here. It holds only
// the members that the game's scripts and the start program call, each doing what the engine does with
// them. Engine is the host's side: the scenes it can build, the frame step and the player's key presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float step = 0.05f;
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();
		internal static AsyncOperation loading;
		internal static bool building;

		/// <summary>
		/// Destroys the current scene's objects, builds the scene with that index and wakes its active objects.
		/// </summary>
		public static void load (int index)
		{
			loading = null;
			objects.ForEach (obj => obj.destroyed = true);
			objects.Clear ();
			invokes.Clear ();
			building = true;
			scenes [index] ();
			building = false;
			foreach (GameObject obj in objects.Where (obj => obj.transform.parent == null).ToArray ()) {
				obj.activate ();
			}
		}

		public static void press (KeyCode key)
		{
			pressed.Add (key);
		}

		/// <summary>
		/// One frame: a scene that may activate is loaded, scaled time grows, Start runs before the first
		/// Update, then the Invokes that are due.
		/// </summary>
		public static void frame ()
		{
			if (loading != null && loading.allowSceneActivation) {
				load (loading.scene);
			}
			Time.time += step * Time.timeScale;
			down = pressed;
			pressed = new HashSet<KeyCode> ();
			List<MonoBehaviour> live = objects.Where (obj => obj.activeInHierarchy).SelectMany (obj => obj.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour behaviour in live.Where (b => b.enabled && !b.started)) {
				behaviour.started = true;
				call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in live.Where (b => b.started && b.enabled && b.gameObject.activeInHierarchy)) {
				call (behaviour, "Update");
			}
			foreach (Invocation invocation in invokes.Where (i => i.time <= Time.time).ToArray ()) {
				if (!invokes.Contains (invocation)) {
					continue;
				}
				if (invocation.repeat > 0) {
					invocation.time += invocation.repeat;
				} else {
					invokes.Remove (invocation);
				}
				call (invocation.behaviour, invocation.method);
			}
		}

		internal static void call (Component component, string method)
		{
			component.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (component, null);
		}
	}

	class Invocation
	{
		public MonoBehaviour behaviour;
		public string method;
		public float time, repeat;
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object obj)
		{
			return obj != null && !(obj is Component c ? c.gameObject : obj).destroyed;
		}

		/// <summary>
		/// Copies the object with its components and children, as a root object.
		/// </summary>
		public static GameObject Instantiate (GameObject original)
		{
			GameObject obj = copy (original, null);
			obj.activate ();
			return obj;
		}

		static GameObject copy (GameObject original, Transform parent)
		{
			GameObject obj = new GameObject (original.name) { tag = original.tag, active = original.active };
			obj.components.Clear ();
			foreach (Component component in original.components) {
				// MemberwiseClone copies fields shallowly, so a copy shares lists and dictionaries
				// with its original, such as an Animation's clip states. In Unity, each instance
				// gets its own component data.
				Component clone = (Component)component.MemberwiseClone ();
				clone.gameObject = obj;
				clone.awake = clone.started = false;
				obj.components.Add (clone);
			}
			Transform transform = obj.transform = obj.GetComponent<Transform> ();
			transform.children = new List<Transform> ();
			transform.parent = parent;
			foreach (Transform child in original.transform.children) {
				copy (child.gameObject, transform);
			}
			return obj;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			// Deactivating calls no OnDisable here, unlike Unity.
			active = value;
			if (!was && !Engine.building) {
				activate ();
			}
		}

		/// <summary>
		/// Awake the first time, then OnEnable, for each component of an object that has become active.
		/// </summary>
		internal void activate ()
		{
			if (!activeInHierarchy) {
				return;
			}
			foreach (Component component in components.ToArray ()) {
				if (!component.awake) {
					component.awake = true;
					Engine.call (component, "Awake");
				}
				if (component is Behaviour behaviour && behaviour.enabled) {
					Engine.call (component, "OnEnable");
				}
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.activate ();
			}
		}

		/// <summary>
		/// A RectTransform takes the place of the Transform, as on a UI object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			if (component is Transform) {
				components.Remove (transform);
				transform = component as Transform;
			}
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public static GameObject Find (string name)
		{
			// Only the exact name is matched, unlike Unity, where a name containing / is read as a
			// path through the hierarchy.
			return Engine.objects.FirstOrDefault (obj => obj.name == name && obj.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (obj => obj.tag == tag && obj.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awake, started;

		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string method, float time)
		{
			InvokeRepeating (method, time, 0);
		}

		public void InvokeRepeating (string method, float time, float repeat)
		{
			Engine.invokes.Add (new Invocation { behaviour = this, method = method, time = Time.time + time, repeat = repeat });
		}

		public void CancelInvoke ()
		{
			Engine.invokes.RemoveAll (invocation => invocation.behaviour == this);
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parenttransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent {
			get => parenttransform;
			set {
				parenttransform?.children.Remove (this);
				parenttransform = value;
				value?.children.Add (this);
			}
		}

		public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
		public Vector3 forward => rotation * new Vector3 (0, 0, 1);

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		/// <summary>
		/// The engine's Euler order: a turn about Z, then X, then Y; read back in 0 to 360.
		/// </summary>
		public Vector3 localEulerAngles {
			get {
				Quaternion q = localRotation;
				float x = MathF.Asin (Mathf.Clamp (2 * (q.w * q.x - q.y * q.z), -1, 1));
				float y = MathF.Atan2 (2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y));
				float z = MathF.Atan2 (2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z));
				Func<float, float> degrees = a => (a / Mathf.Deg2Rad + 360) % 360;
				return new Vector3 (degrees (x), degrees (y), degrees (z));
			}
			set => localRotation = Quaternion.AngleAxis (value.y, Vector3.up) * Quaternion.AngleAxis (value.x, new Vector3 (1, 0, 0)) * Quaternion.AngleAxis (value.z, new Vector3 (0, 0, 1));
		}

		public Transform Find (string name)
		{
			// This finds only a direct child with exactly this name, unlike Unity, which also
			// follows a path separated by /.
			return children.FirstOrDefault (child => child.gameObject.name == name);
		}

		public IEnumerator GetEnumerator () => children.GetEnumerator ();
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector2
	{
		public float x, y;

		public static implicit operator Vector2 (Vector3 v) => new Vector2 { x = v.x, y = v.y };
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public float this [int axis] => axis == 0 ? x : axis == 1 ? y : z;
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			float half = angle * Mathf.Deg2Rad / 2, s = MathF.Sin (half) / axis.magnitude;
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, MathF.Cos (half));
		}

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;

		public static float Cos (float f) => MathF.Cos (f);
		public static float Sin (float f) => MathF.Sin (f);
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Time
	{
		public static float time;
		public static float timeScale = 1;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints are kept, and values live only in memory for this process, unlike Unity, which
		/// saves PlayerPrefs between sessions.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints [key] = value;
		public static bool HasKey (string key) => ints.ContainsKey (key);
		public static void DeleteAll () => ints.Clear ();
	}

	public enum KeyCode { F, Z }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) => Engine.down.Contains (key);
	}

	public class Collider : Component
	{
	}

	/// <summary>
	/// An axis-aligned box of the given size around the object's position.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest box collider of an active object that the ray meets within maxDistance.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit ();
			// Only BoxColliders take part here, as boxes aligned to the world axes with no
			// rotation, scale or centre offset. Unity tests every collider shape as it is placed.
			foreach (BoxCollider box in Engine.objects.Where (obj => obj.activeInHierarchy).Select (obj => obj.GetComponent<BoxCollider> ()).Where (box => box != null)) {
				Vector3 offset = origin - box.transform.position;
				// near starts at 0, so a ray whose origin is inside a box hits it at the origin,
				// unlike Unity, where a ray does not detect a collider it starts inside.
				float near = 0, far = maxDistance;
				for (int axis = 0; axis < 3; axis++) {
					float t1 = (-box.size [axis] / 2 - offset [axis]) / direction [axis];
					float t2 = (box.size [axis] / 2 - offset [axis]) / direction [axis];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (near <= far) {
					maxDistance = near;
					hit = new RaycastHit { collider = box, point = origin + direction * near };
				}
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>
		/// Whether the Camera is enabled is not checked, unlike Unity, which returns the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		/// <summary>
		/// This plays nothing, unlike Unity, which plays the clip once on this source.
		/// </summary>
		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this [string name] => states.GetValueOrDefault (name);

		public void AddClip (AnimationClip clip, string name)
		{
			states [name] = new AnimationState ();
		}

		/// <summary>
		/// Play only records the name and clips have no length here, so IsPlaying stays true for
		/// that name until the next Play. In Unity, a non-looping clip stops at its end.
		/// </summary>
		public void Play (string name)
		{
			playing = name;
		}

		public bool IsPlaying (string name) => playing == name;
	}

	public class AsyncOperation
	{
		public bool allowSceneActivation = true;
		internal int scene;
	}

	public class ScriptableObject : Object
	{
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync (int index)
		{
			return Engine.loading = new AsyncOperation { scene = index };
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}
