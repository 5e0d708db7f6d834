// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which is a host and is not rebuilt:
// only the members the scripts call, plus Host, what a host needs to drive them (frames, a scene).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public static implicit operator bool (Object o) => o != null;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	/// <summary>
	/// Every object made belongs to the loaded scene; Find and FindGameObjectsWithTag see the
	/// objects that are active, with their parents, only.
	/// </summary>
	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject> ();
		public string tag;
		public GameObject parent;
		public Transform transform = new Transform ();
		bool active = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name, string tag = null, GameObject parent = null)
		{
			this.name = name;
			this.tag = tag;
			this.parent = parent;
			scene.Add (this);
		}

		public bool activeInHierarchy => active && (parent == null || parent.activeInHierarchy);

		public void SetActive (bool value) => active = value;

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this, name = name };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public static GameObject Find (string name) => scene.FirstOrDefault (o => o.activeInHierarchy && o.name == name);

		public static GameObject[] FindGameObjectsWithTag (string tag) => scene.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();

		/// <summary>Calls the method, private ones too, on each component, as UI buttons and animation events do.</summary>
		public void SendMessage (string method)
		{
			foreach (Component component in components.ToArray ()) {
				Host.Call (component, method);
			}
		}
	}

	/// <summary>
	/// The engine's loop: a frame calls Start once on each behaviour of an active object before its
	/// first Update, then Update, in the order the scene added them, and then clears the input.
	/// </summary>
	public static class Host
	{
		public static void Frame (float step)
		{
			Time.deltaTime = step;
			MonoBehaviour[] live = GameObject.scene.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
			foreach (MonoBehaviour behaviour in live.Where (b => !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in live.Where (b => b.gameObject.activeInHierarchy)) {
				Call (behaviour, "Update");
			}
			Input.key = null;
			Input.mouse = false;
			Input.touches = new Touch[0];
		}

		internal static void Call (object target, string method) =>
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, null);
	}

	public static class Application
	{
		/// <summary>Builds the scene again; the host sets it.</summary>
		public static Action build;
		public static int loadedLevel;

		public static void LoadLevel (int level)
		{
			GameObject.scene.Clear ();
			build ();
		}
	}

	/// <summary>One frame's input, as the host hands it in.</summary>
	public static class Input
	{
		public static string key;
		public static bool mouse;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static bool GetKeyDown (string name) => key == name;

		public static bool GetMouseButtonDown (int button) => button == 0 && mouse;
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase { Began }

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	/// <summary>Keeps its ints in a plain text file in the working folder.</summary>
	public static class PlayerPrefs
	{
		public static string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read () => File.Exists (file)
			? File.ReadAllLines (file).Select (line => line.Split ('=')).ToDictionary (pair => pair[0], pair => int.Parse (pair[1]))
			: new Dictionary<string, int> ();

		public static bool HasKey (string key) => Read ().ContainsKey (key);

		public static int GetInt (string key) => Read ().TryGetValue (key, out int value) ? value : 0;

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> all = Read ();
			all[key] = value;
			File.WriteAllLines (file, all.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static int Range (int min, int max) => generator.Next (min, max);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2 (0, 0);

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };
	}

	/// <summary>Maps a screen point to the same world point.</summary>
	public class Camera
	{
		public static Camera main = new Camera ();

		public Vector3 ScreenToWorldPoint (Vector3 point) => point;

		public Ray ScreenPointToRay (Vector3 point) => new Ray { origin = point };
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool (RaycastHit2D hit) => hit.collider != null;
	}

	/// <summary>A box of the given size, centred on its object's position.</summary>
	public class Collider : Behaviour
	{
		public Vector2 size = new Vector2 (1, 1);
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2 (1, 1);
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { collider = Under<Collider> (ray.origin, c => c.size) };
			return hit.collider != null;
		}

		/// <summary>The enabled collider of an active object whose box holds the point.</summary>
		internal static T Under<T> (Vector3 point, Func<T, Vector2> size) where T : Behaviour =>
			GameObject.scene.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null && c.enabled
				&& Math.Abs (point.x - c.transform.position.x) * 2 <= size (c).x && Math.Abs (point.y - c.transform.position.y) * 2 <= size (c).y);
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = Physics.Under<Collider2D> (origin, c => c.size) };
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Its music plays from the start, as on awake; it writes a line when a clip plays.</summary>
	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying = true;

		public void Stop ()
		{
			isPlaying = false;
			Console.WriteLine ("music stops");
		}

		public void PlayOneShot (AudioClip clip, float volumeScale) => Console.WriteLine ($"sound: {clip?.name}");
	}

	/// <summary>Keeps the parameters it is given; state is the name of the state it plays.</summary>
	public class Animator : Behaviour
	{
		public Dictionary<string, object> parameters = new Dictionary<string, object> ();
		public string state = "";

		public void SetInteger (string name, int value) => parameters[name] = value;

		public void SetBool (string name, bool value) => parameters[name] = value;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) => new AnimatorStateInfo { state = state };
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName (string name) => name == state;
	}

	public class Shader : Object
	{
	}

	public class GUIText : Behaviour
	{
	}

	public enum TextAnchor { UpperCenter }

	public class WaitForSeconds
	{
		public WaitForSeconds (float seconds)
		{
		}
	}

	/// <summary>The device's Java bridge: it writes a line for each static call.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected string className;

		public AndroidJavaObject (string className) => this.className = className;

		public override string ToString () => className;

		public void Dispose ()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}

		public T GetStatic<T> (string fieldName)
		{
			Console.WriteLine ($"java: {className}.{fieldName}");
			return (T)(object)new AndroidJavaObject (className + "." + fieldName);
		}

		public void CallStatic (string methodName, params object[] args) => Console.WriteLine ($"java: {className}.{methodName}({string.Join (", ", args)})");
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public int fontSize;
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}
