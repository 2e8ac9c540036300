// Stand-in for the Unity engine's core: objects and components, the frame loop, scenes, input,
// raycasts on collider boxes, sound and PlayerPrefs. Only what the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.kept = true;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Instantiate(original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// Clones the tree; fields that point into the original tree point into the clone
		public static GameObject Instantiate(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool defer = Engine.deferAwake;
			Engine.deferAwake = true;
			GameObject clone = Engine.CloneTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component c && !(c is Transform)) Engine.CopyFields(c, (Component)pair.Value, map);
			}
			Engine.deferAwake = defer;
			Engine.Wake(clone);
			return clone;
		}

		// Active components in the scene, in the order their objects were made
		public static T[] FindObjectsOfType<T>()
		{
			return Engine.Live().SelectMany(go => go.components.OfType<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		// Host: a prefab is kept out of the scene, only its clones take part
		public bool prefab;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		bool active = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !transform.root.gameObject.prefab && !destroyed;

		public void SetActive(bool value)
		{
			active = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++)
			{
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public static GameObject Find(string name)
		{
			return Engine.Live().FirstOrDefault(go => go.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Live().Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// Adds only the parent's position, unlike Unity, which also applies the parent's
			// rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// Keeps the world position, as Unity does
		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public void Rotate(Vector3 eulers)
		{
			// Adds Euler angles, unlike Unity's Rotate, which composes rotations; the two agree
			// only for turns about one axis.
			rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		// The camera works in screen pixels
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(position, new Vector3(0, 0, 1));
		}
	}

	internal interface IBox
	{
		Vector2 Size { get; }
	}

	public class Collider : Component, IBox
	{
		public Vector3 size;
		Vector2 IBox.Size => size;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collider2D : Component, IBox
	{
		public Vector2 size;
		Vector2 IBox.Size => size;
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			// Ignores the ray's direction, maxDistance and layerMask and only tests whether the
			// origin's x and y fall in a box, where Unity casts a 3D ray against the collider
			// shapes.
			hitInfo = new RaycastHit { collider = Engine.Under<Collider>(ray.origin) };
			return hitInfo.collider != null;
		}
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is ignored here, while Unity casts along it; this stub only tests the
			// boxes under the origin.
			return new RaycastHit2D { collider = Engine.Under<Collider2D>(origin) };
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class Texture : Object
	{
		public Texture(string name)
		{
			this.name = name;
		}
	}

	// Each sound prints one line, with the pitch its source has at the end of the frame it starts in
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		float startTime = float.NegativeInfinity;
		internal static readonly List<(AudioSource source, AudioClip clip)> starting = new List<(AudioSource, AudioClip)>();

		public bool isPlaying => clip != null && Time.time < startTime + clip.length;

		public void Play()
		{
			startTime = Time.time;
			if (!starting.Contains((this, clip))) starting.Add((this, clip));
		}

		public void Stop()
		{
			startTime = float.NegativeInfinity;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			starting.Add((this, oneShot));
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 s, where Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait screen, where Unity reports the device's size.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets the input frame by frame
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButtonHeld;
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		internal static bool wasHeld;
		internal static readonly HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keysHeld.Contains(key) && !keysWereHeld.Contains(key);
		}

		public static bool GetMouseButtonUp(int button)
		{
			// The button argument is ignored, unlike Unity, which tracks each mouse button on its
			// own.
			return wasHeld && !mouseButtonHeld;
		}
	}

	public static class PlayerPrefs
	{
		static string path => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "player-prefs", "prefs.txt");

		static Dictionary<string, int> Load()
		{
			return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key)
		{
			return Load().TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Load();
			prefs[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// Writes the file on every SetInt, where Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; } = -1;
		public static string loadedLevelName { get; private set; }
		// Host: set by Quit, the player ends
		public static bool hasQuit;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static string pendingLevel;
		static long nextFrame;

		public static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		public static void Quit()
		{
			hasQuit = true;
		}

		// Host: registers a scene builder, in build order
		public static void AddScene(string name, Action build)
		{
			scenes.RemoveAll(s => s.name == name);
			scenes.Add((name, build));
		}

		// Host: runs one frame at 50 frames a second of real time
		public static void Frame()
		{
			long wait = nextFrame - clock.ElapsedMilliseconds;
			if (wait > 0) Thread.Sleep((int)wait);
			nextFrame = Math.Max(nextFrame, clock.ElapsedMilliseconds) + 20;

			Engine.PointerEvents();
			foreach (Component c in Engine.Running().ToList())
			{
				if (!c.started && c.gameObject.activeInHierarchy)
				{
					c.started = true;
					Engine.Call(c, "Start");
				}
			}
			foreach (Component c in Engine.Running().ToList())
			{
				if (c.started && c.gameObject.activeInHierarchy) Engine.Call(c, "Update");
			}
			Engine.Resume();

			foreach ((AudioSource source, AudioClip clip) in AudioSource.starting)
			{
				Console.WriteLine("sound: " + source.name + " " + clip?.name + " pitch " + source.pitch.ToString("0.000"));
			}
			AudioSource.starting.Clear();
			foreach (Object obj in Engine.doomed.ToList()) Engine.Remove(obj);
			Engine.doomed.Clear();
			if (pendingLevel != null) Load();

			Input.wasHeld = Input.mouseButtonHeld;
			Input.keysWereHeld.Clear();
			Input.keysWereHeld.UnionWith(Input.keysHeld);
			Time.time += Time.deltaTime;
			Time.frameCount++;
		}

		static void Load()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in Engine.objects.ToList())
			{
				if (go.transform.parent == null && !go.kept) Engine.Remove(go);
			}
			loadedLevel = scenes.FindIndex(s => s.name == name);
			loadedLevelName = name;
			Engine.deferAwake = true;
			scenes[loadedLevel].build();
			Engine.deferAwake = false;
			foreach (GameObject go in Engine.objects.ToList()) Engine.Wake(go);
		}
	}

	// The engine's own bookkeeping
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static bool deferAwake;
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float until, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		static GameObject pressed;

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(go => go.inScene && go.activeInHierarchy);
		}

		// Components that are awake and enabled, in the order they were made
		internal static IEnumerable<Component> Running()
		{
			return Live().SelectMany(go => go.components).Where(c => c.awoken && !(c is Behaviour b && !b.enabled));
		}

		// Awake runs when an active object in the scene gets a component, or is first activated
		internal static void Wake(GameObject go)
		{
			if (deferAwake || !go.inScene || !go.activeInHierarchy) return;
			for (int i = 0; i < go.components.Count; i++)
			{
				Component c = go.components[i];
				if (c.awoken) continue;
				c.awoken = true;
				Call(c, "Awake");
			}
			for (int i = 0; i < go.transform.childCount; i++) Wake(go.transform.GetChild(i).gameObject);
		}

		internal static object Call(Component c, string method)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (m != null) return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			return null;
		}

		// Runs a coroutine to its next yield
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
				coroutines.Add((owner, routine, Time.time + wait, Time.frameCount));
			}
		}

		internal static void Resume()
		{
			foreach (var c in coroutines.ToList())
			{
				// Coroutines stop only when their object is destroyed; Unity also stops them when
				// the object is deactivated.
				if (c.owner.gameObject.destroyed)
				{
					coroutines.Remove(c);
				}
				else if (c.frame < Time.frameCount && Time.time >= c.until - 0.001f)
				{
					coroutines.Remove(c);
					Step(c.owner, c.routine);
				}
			}
		}

		internal static void Remove(Object obj)
		{
			if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)obj;
			while (go.transform.childCount > 0) Remove(go.transform.GetChild(0).gameObject);
			go.transform.SetParent(null);
			go.destroyed = true;
			objects.Remove(go);
		}

		// The topmost (last made) collider whose box holds the point
		internal static T Under<T>(Vector2 point) where T : Component
		{
			T hit = null;
			foreach (T c in Live().SelectMany(go => go.components.OfType<T>()).Where(c => c is IBox))
			{
				Vector2 size = ((IBox)c).Size;
				Vector3 at = c.transform.position;
				if (Math.Abs(point.x - at.x) <= size.x / 2 && Math.Abs(point.y - at.y) <= size.y / 2) hit = c;
			}
			return hit;
		}

		// The event system: a press reaches the pointer-down handlers under the pointer, and a
		// release on the same object clicks its Button
		internal static void PointerEvents()
		{
			if (Input.mouseButtonHeld == Input.wasHeld) return;
			GameObject under = Under<Component>(Input.mousePosition)?.gameObject;
			if (Input.mouseButtonHeld)
			{
				pressed = under;
				EventSystems.PointerEventData data = new EventSystems.PointerEventData { position = Input.mousePosition };
				foreach (EventSystems.IPointerDownHandler handler in under?.components.OfType<EventSystems.IPointerDownHandler>().ToList() ?? new List<EventSystems.IPointerDownHandler>())
				{
					handler.OnPointerDown(data);
				}
			}
			else if (under != null && under == pressed)
			{
				under.GetComponent<UI.Button>()?.Click();
			}
		}

		internal static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(original.name) { tag = original.tag };
			clone.SetActive(original.activeSelf);
			clone.transform.SetParent(parent);
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.rotation = original.transform.rotation;
			map[original] = clone;
			map[original.transform] = clone.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				map[c] = clone.AddComponent(c.GetType());
			}
			for (int i = 0; i < original.transform.childCount; i++) CloneTree(original.transform.GetChild(i).gameObject, clone.transform, map);
			return clone;
		}

		internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				// Copies every instance field, private ones included, where Unity's Instantiate
				// copies only serialized fields and leaves the rest as a new instance has them.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, Copy(f.GetValue(from), map));
				}
			}
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is UI.PersistentCall call) return new UI.PersistentCall((Component)Copy(call.target, map), call.method, call.argument);
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Copy(item, map));
				return copy;
			}
			return value;
		}
	}
}
