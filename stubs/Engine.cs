// Stand-in for the game engine's player loop and services (frames, invokes, coroutines, triggers, scenes, Time, Input, Application, PlayerPrefs, Debug, Physics, Camera).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	// The host's handle on the engine: it builds scenes through sceneBuilder and runs Frame().
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int pendingLevel = -1;
		internal static bool building;

		public static Action<int> sceneBuilder;
		static string[] sceneNames = { "menu", "game", "shop" };
		public static bool quit;

		// Marks a built object and its children as an asset (a prefab): kept out of the scene, never updated.
		public static GameObject MakeAsset(GameObject go)
		{
			go.isAsset = true;
			foreach (Transform child in go.transform) MakeAsset(child.gameObject);
			return go;
		}

		public static void LoadScene(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.isAsset) Kill(go);
			invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); touching.Clear();
			Holoville.HOTween.HOTween.KillAll();
			RenderSettings.Reset();
			Application.loadedLevelName = sceneNames[index];
			building = true;
			try { sceneBuilder(index); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (!go.isAsset && go.transform.parent == null) AwakeAll(go);
		}

		internal static void RequestLoad(int index) { pendingLevel = index; }

		// The scene's active objects, prefabs and destroyed objects left out.
		public static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in objects)
				if (!go.isAsset && !go.destroyed && go.activeInHierarchy) yield return go;
		}

		// The components of type T on the scene's active objects.
		internal static IEnumerable<T> Live<T>()
		{
			foreach (GameObject go in Live())
				foreach (Component c in go.components)
					if (c is T t) yield return t;
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			var live = new List<MonoBehaviour>(Live<MonoBehaviour>());
			foreach (MonoBehaviour m in live)
				if (Alive(m) && m.enabled && m.gameObject.activeInHierarchy && !m.started)
				{
					if (!m.awoken) Awake(m);
					m.started = true;
					Call(m, "Start", null);
				}
			foreach (MonoBehaviour m in live)
				if (Alive(m) && m.enabled && m.started && m.gameObject.activeInHierarchy) Call(m, "Update", null);
			RunInvokes();
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && Time.time >= c.due)
				{
					coroutines.Remove(c);
					if (Alive(c.owner) && c.owner.gameObject.activeInHierarchy) Resume(c);
				}
			Triggers();
			Holoville.HOTween.HOTween.Step();
			foreach (var d in destroyQueue.ToArray())
				if (d.Value <= Time.time)
				{
					destroyQueue.Remove(d);
					if (!d.Key.destroyed) Kill(d.Key);
				}
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadScene(level);
			}
		}

		static bool Alive(Component c) { return !c.destroyed && !c.gameObject.destroyed; }

		static void RunInvokes()
		{
			var due = invokes.FindAll(i => i.due <= Time.time);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation i in due)
			{
				if (!invokes.Contains(i)) continue;
				if (!Alive(i.owner)) { invokes.Remove(i); continue; }
				if (i.repeat < 0) invokes.Remove(i);
				else i.due = Math.Max(i.due + i.repeat, Time.time + 0.0001f);
				if (Find(i.owner.GetType(), i.method, 0) == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(i.owner, i.method, null);
			}
		}

		internal static void Resume(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.ToString()); return; }
			if (!more) return;
			// Any yield except WaitForSeconds, a nested Coroutine included, waits just one frame,
			// unlike Unity, where yielding a Coroutine waits for that coroutine to finish.
			c.due = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
			coroutines.Add(c);
		}

		/// <summary>
		/// Only sphere pairs with a Rigidbody on one side are tested, by distance against radii
		/// that ignore scale. Every touching pair gets OnTriggerEnter, never OnTriggerStay or
		/// OnTriggerExit, unlike Unity, which also needs one collider marked as a trigger.
		/// </summary>
		static void Triggers()
		{
			var colliders = new List<Collider>(Live<Collider>()).FindAll(c => c.enabled);
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
			{
				if (a.GetComponent(typeof(Rigidbody)) == null) continue;
				foreach (Collider b in colliders)
				{
					if (a == b || !(a is SphereCollider sa) || !(b is SphereCollider sb)) continue;
					var pair = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
					if (now.Contains(pair)) continue;
					if (Vector3.Distance(a.transform.position, b.transform.position) >= sa.radius + sb.radius) continue;
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b);
					if (!b.destroyed && !b.gameObject.destroyed) b.gameObject.SendMessage("OnTriggerEnter", a);
				}
			}
			touching = now;
		}

		internal static void Awake(MonoBehaviour m)
		{
			if (m.awoken) return;
			m.awoken = true;
			Call(m, "Awake", null);
		}

		internal static void AwakeAll(GameObject go)
		{
			if (go.isAsset || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m) Awake(m);
			foreach (Transform child in go.transform) AwakeAll(child.gameObject);
		}

		static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name + args), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) { found = mi; break; }
			methods[(type, name + args)] = found;
			return found;
		}

		internal static void Call(MonoBehaviour m, string name, object arg)
		{
			MethodInfo mi = Find(m.GetType(), name, arg == null ? 0 : 1) ?? (arg == null ? null : Find(m.GetType(), name, 0));
			if (mi == null) return;
			try
			{
				object result = mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine) m.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
		}

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Destroying sends no OnDestroy or OnDisable, unlike Unity.
		/// </summary>
		static void Kill(Object obj)
		{
			if (obj is Component c)
			{
				if (c is Transform) { Kill(c.gameObject); return; }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (!(obj is GameObject go)) { obj.destroyed = true; return; }
			foreach (Transform child in go.transform) Kill(child.gameObject);
			go.destroyed = true;
			foreach (Component comp in go.components) comp.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			bool wasBuilding = building;
			building = true;
			var copy = new GameObject(source.name);
			building = wasBuilding;
			copy.tag = source.tag;
			copy.SetActiveQuiet(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			Transform t = copy.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null) { t.SetParentQuiet(parent); }
			foreach (Transform child in source.transform) Clone(child.gameObject, t, map);
			return copy;
		}

		internal static void CopyFields(Dictionary<Object, Object> map)
		{
			foreach (var pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time;
		/// <summary>
		/// Each frame is a fixed sixtieth of a second scaled by timeScale, unlike Unity, where
		/// deltaTime is the measured frame time: at timeScale 0.5 a frame adds 0.5/60, about 0.0083
		/// s.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>
		/// A fixed tilt until the host changes it; Unity reads the device's sensor.
		/// </summary>
		public static Vector3 acceleration = new Vector3(0, 0, -1);
		public static List<Touch> touches = new List<Touch>();
		public static HashSet<string> keys = new HashSet<string>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(string name) { return keys.Contains(name); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int targetFrameRate;
		// Set by a test to stand for a phone without network; otherwise the machine's own network is asked.
		public static NetworkReachability? reachability;

		public static NetworkReachability internetReachability
		{
			get
			{
				if (reachability.HasValue) return reachability.Value;
				foreach (var n in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
					if (n.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up && n.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback)
						return NetworkReachability.ReachableViaLocalAreaNetwork;
				return NetworkReachability.NotReachable;
			}
		}

		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		/// <summary>
		/// Only raises the flag for the host to read, and the process does not exit here, unlike
		/// Unity.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		public static void Load(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				if (p[1] == "int") values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else if (p[1] == "float") values[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
				else values[p[0]] = p[2];
			}
		}

		public static void Save()
		{
			if (path == null) return;
			var lines = new List<string>();
			foreach (var v in values)
				lines.Add(v.Key + "\t" + (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines);
		}

		static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		/// <summary>
		/// Every set rewrites the whole file at once, unlike Unity, which writes to disk on Save or
		/// when the application quits.
		/// </summary>
		static void Set(string key, object value) { values[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>
	/// Only lets a collider start triggers, and nothing falls or moves, unlike Unity, where a
	/// Rigidbody is simulated with gravity.
	/// </summary>
	public class Rigidbody : Component { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			// Only SphereColliders can be hit, with radii that ignore scale, unlike Unity, where
			// every collider type and its transform's scale count.
			foreach (SphereCollider s in Engine.Live<SphereCollider>())
			{
				if (!s.enabled) continue;
				Vector3 to = s.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction);
				float miss = (to - ray.direction * along).magnitude;
				if (along < 0 || miss > s.radius) continue;
				float d = along - Mathf.Sqrt(s.radius * s.radius - miss * miss);
				if (d < hit.distance) hit = new RaycastHit { collider = s, distance = d };
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Live())
					if (go.tag == "MainCamera")
					{
						var cam = go.GetComponent<Camera>();
						if (cam != null && cam.enabled) return cam;
					}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float x = (point.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height;
			float y = (point.y / Screen.height * 2 - 1) * h;
			// The ray starts at the camera's position, unlike Unity, where it starts on the near
			// clip plane.
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
	}
}
