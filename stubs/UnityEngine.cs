// Stand-in for the Unity engine: the part of its API that the game's scripts call, with a frame
// loop, a scene table and PlayerPrefs in memory for a host to drive. It renders, plays and
// simulates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: scenes, frames, keys and a fresh start.
	/// </summary>
	public static class Engine
	{
		/// <summary>Scene name and builder, in build order.</summary>
		public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly SortedDictionary<string, int> Prefs = new SortedDictionary<string, int>();
		public static string SceneName;
		public static bool HasQuit;
		internal static double time;
		internal static KeyCode? pressed;
		static int? pending;
		static readonly List<Task> tasks = new List<Task>();

		class Task
		{
			public MonoBehaviour owner;
			public string method;
			public float rate;
			public IEnumerator routine;
			public double due;
		}

		/// <summary>Every object gone, kept ones too; PlayerPrefs empty; timeScale 1.</summary>
		public static void Reset()
		{
			foreach (var g in Objects) {
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			Objects.Clear();
			tasks.Clear();
			Prefs.Clear();
			Time.timeScale = 1;
			time = 0;
			pending = null;
			pressed = null;
			SceneName = null;
			HasQuit = false;
		}

		public static void Press(KeyCode key) => pressed = key;

		/// <summary>One frame of 1/60 s: a pending scene load, Awake, Start, Update, then invokes and coroutines.</summary>
		public static void Frame()
		{
			if (pending is int scene) {
				pending = null;
				foreach (var g in Objects.Where(g => !g.kept).ToList())
					Object.Destroy(g);
				SceneName = Scenes[scene].name;
				Scenes[scene].build();
			}
			foreach (var b in Behaviours())
				if (!b.awake && Live(b)) {
					b.awake = true;
					Call(b, "Awake");
				}
			foreach (var b in Behaviours())
				if (!b.started && b.awake && b.enabled && Live(b)) {
					b.started = true;
					Call(b, "Start");
				}
			time += Time.timeScale / 60.0;
			foreach (var b in Behaviours())
				if (b.started && b.enabled && Live(b))
					Call(b, "Update");
			foreach (var t in tasks.ToList()) {
				while (tasks.Contains(t) && t.due <= time && !t.owner.destroyed) {
					if (t.routine != null) {
						tasks.Remove(t);
						Resume(t.owner, t.routine);
					} else {
						t.due += t.rate;
						Call(t.owner, t.method);
					}
				}
				if (t.owner.destroyed)
					tasks.Remove(t);
			}
			pressed = null;
		}

		static List<Behaviour> Behaviours() => Active().SelectMany(g => g.components.OfType<Behaviour>()).ToList();

		static bool Live(Behaviour b) => !b.destroyed && b.gameObject.activeSelf;

		internal static IEnumerable<GameObject> Active() => Objects.Where(g => g.activeSelf);

		/// <summary>Calls a method of any access by name, as the engine calls a script's messages;
		/// an exception is logged, as the engine does. False when there is no such method.</summary>
		public static bool Call(object target, string method, params object[] args)
		{
			var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null)
				return false;
			try {
				m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			return true;
		}

		internal static void Repeat(MonoBehaviour owner, string method, float delay, float rate) =>
			tasks.Add(new Task { owner = owner, method = method, rate = rate, due = time + delay });

		internal static void Cancel(MonoBehaviour owner, string method) =>
			tasks.RemoveAll(t => t.owner == owner && t.method == method);

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			try {
				if (routine.MoveNext())
					tasks.Add(new Task { owner = owner, routine = routine, due = time + (routine.Current is WaitForSeconds w ? w.seconds : 0) });
			} catch (Exception e) {
				Debug.LogError(e.GetType().Name + ": " + e.Message);
			}
		}

		internal static void Load(int index, object asked)
		{
			if (index < 0 || index >= Scenes.Count)
				Debug.LogError("Scene '" + asked + "' couldn't be loaded because it is not in the build");
			else
				pending = index;
		}
	}

	public class Object
	{
		public string name;
		public HideFlags hideFlags;
		internal bool destroyed;

		/// <summary>A destroyed object equals null.</summary>
		public static bool operator ==(Object a, Object b) =>
			a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Unity destroys at the end of the frame and sends OnDestroy. This stub removes a
		/// GameObject from Engine.Objects at once and sends its behaviours only OnDisable; any
		/// other Object is just marked destroyed.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g && !g.destroyed) {
				g.components.OfType<Behaviour>().ToList().ForEach(b => b.Disabled());
				g.components.ForEach(c => c.destroyed = true);
				Engine.Objects.Remove(g);
			}
			obj.destroyed = true;
		}

		public static void DestroyImmediate(Object obj) => Destroy(obj);

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

		public static T FindObjectOfType<T>() where T : Object =>
			Engine.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;

		public void SetActive(bool value)
		{
			// Deactivating sends OnDisable to the behaviours. Unlike Unity, activating sends no
			// OnEnable; Awake and Start come from the next Engine.Frame instead.
			if (!value)
				components.OfType<Behaviour>().ToList().ForEach(b => b.Disabled());
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unity runs Awake at once when a component is added to an active object. Here the new
			// component wakes on the next Engine.Frame.
			var c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	/// <summary>No parenting: local and world values are the same.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation;
		public Vector3 localPosition { get => position; set => position = value; }
		/// <summary>
		/// Adds the angles to the stored Euler angles, where Unity composes a rotation in local
		/// space; after 30 frames of -20 about y, y drops by 600.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
	}

	public class Behaviour : Component
	{
		internal bool awake, started;
		bool on = true;

		public bool enabled
		{
			get => on;
			// Turning a behaviour on sends no OnEnable in this stub, unlike Unity.
			set {
				if (!value)
					Disabled();
				on = value;
			}
		}

		internal void Disabled()
		{
			if (on && awake && !destroyed && gameObject.activeSelf)
				Engine.Call(this, "OnDisable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Repeat(this, methodName, time, repeatRate);
		public void CancelInvoke(string methodName) => Engine.Cancel(this, methodName);
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	/// <summary>
	/// Kept only in memory in Engine.Prefs, unlike Unity, which saves them between runs;
	/// Engine.Reset empties them.
	/// </summary>
	public static class PlayerPrefs
	{
		public static int GetInt(string key, int defaultValue = 0) => Engine.Prefs.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Engine.Prefs[key] = value;
		public static void DeleteAll() => Engine.Prefs.Clear();
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.pressed == key;
	}

	public static class Application
	{
		public static void LoadLevel(int index) => Engine.Load(index, index);
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static void Quit() => Engine.HasQuit = true;
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message, Object context = null) => Console.WriteLine("Error: " + message);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	/// <summary>Carries Euler angles only.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => Clamp(value, 0, 1);
		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
	}

	public enum HideFlags { None, HideAndDontSave }
	public enum KeyCode { None, Escape }
	public class ExecuteInEditMode : Attribute { }
	public class AsyncOperation { }
	public class Collider : Component { }

	public class Collision
	{
		public readonly GameObject gameObject;
		public Collision(GameObject gameObject) => this.gameObject = gameObject;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	// Rendering: textures and materials keep their values; a blit draws nothing and prints one line.
	public class Shader : Object { }

	public class Material : Object
	{
		public readonly Shader shader;
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Material(Shader shader) => this.shader = shader;
		public void SetFloat(string name, float value) => values[name] = value;
		public void SetTexture(string name, Texture value) => values[name] = value;
	}

	public class Texture : Object
	{
		public int width, height;
		public override string ToString() => name + " " + width + "x" + height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture
	{
		static readonly List<RenderTexture> held = new List<RenderTexture>();

		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }

		/// <summary>Named by how many are held, so the same buffers get the same names each frame.</summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			var t = new RenderTexture(width, height, depthBuffer) { name = "temp" + (held.Count + 1) };
			held.Add(t);
			return t;
		}

		public static void ReleaseTemporary(RenderTexture temp) => held.Remove(temp);
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat) => Draw("Blit", source, dest, mat);

		public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) =>
			Draw("BlitMultiTap", source, dest, mat);

		static void Draw(string how, Texture source, RenderTexture dest, Material mat) =>
			Debug.Log(how + " " + source + " -> " + (dest?.ToString() ?? "screen") + " with " + mat.shader?.name);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.Load(Engine.Scenes.FindIndex(s => s.name == sceneName), sceneName);
	}
}

namespace UnityEngine.Rendering { }
