// Stand-in for the Unity engine's player loop, physics and services: not Unity, only what the
// game's scripts call. The host (README) gives it the build list and calls Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The frame loop: Start, FixedUpdate and physics, Update, coroutines and Invoke, LateUpdate,
	/// end-of-frame coroutines, destroys, then a requested scene load.
	/// </summary>
	public static class Engine
	{
		public static TextWriter output = Console.Out;
		/// <summary>Scene names by build index, each with the code that builds the scene.</summary>
		public static List<KeyValuePair<string, Action>> buildList = new List<KeyValuePair<string, Action>>();
		public static bool quit;
		public static int frameCount;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static int loadedLevel = -1, loadRequest = -1;
		static List<Routine> routines = new List<Routine>();
		static List<Behaviour> toStart = new List<Behaviour>();
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool endOfFrame;

		internal class Invocation { public MonoBehaviour owner; public string method; public double at; }
		class Routine { public MonoBehaviour owner; public IEnumerator e; public object wait; public double until; public int frame; }

		public static void Log(string line)
		{
			output.WriteLine(line);
			output.Flush();
		}

		/// <summary>The scene's objects that are active and not being destroyed.</summary>
		public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.pendingDestroy && g.activeInHierarchy); }
		public static IEnumerable<GameObject> Roots() { return objects.Where(g => g.transform.parent == null && !g.pendingDestroy); }
		public static List<GameObject> Tree(GameObject go)
		{
			List<GameObject> list = new List<GameObject> { go };
			foreach (Transform child in go.transform.children.ToList())
				list.AddRange(Tree(child.gameObject));
			return list;
		}

		/// <summary>Takes an object built in code out of the scene: an asset that Instantiate copies.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in Tree(go))
			{
				g.inScene = false;
				objects.Remove(g);
			}
			return go;
		}

		internal static GameObject Clone(GameObject source, Vector3? position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component).ToList())
				CopyFields((Component)pair.Key, (Component)pair.Value, map);
			root.transform.position = position ?? source.transform.position;
			root.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
			if (!loading)
				ActivationChanged(Tree(root).Where(g => g.activeInHierarchy).ToList(), true);
			return root;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies the inspector (public) fields, pointing references inside the copied hierarchy at the copy.</summary>
		static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			if (source is Behaviour)
				((Behaviour)copy).isEnabled = ((Behaviour)source).isEnabled;
			// Only public fields that are not readonly are copied, so private fields, even
			// serialized ones, start from their initializers on the copy; Unity copies every
			// serialized field, private [SerializeField] ones included.
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => !f.IsInitOnly))
					f.SetValue(copy, MapValue(f.GetValue(source), map));
		}

		static object MapValue(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value != null && !(value is Array) && map.TryGetValue(value, out mapped))
				return mapped;
			// A non-array reference outside the copied hierarchy, a List<T> included, is shared by
			// the original and the copy, where Unity's serialized copy gives the clone a list of
			// its own.
			Array array = value as Array;
			if (array == null)
				return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++)
				copy.SetValue(MapValue(copy.GetValue(i), map), i);
			return copy;
		}

		/// <summary>Awake (once), OnEnable, and Start before the next Update.</summary>
		internal static void Enable(List<Component> components)
		{
			foreach (Behaviour b in components.OfType<Behaviour>())
			{
				if (b.destroyed || !b.gameObject.activeInHierarchy)
					continue;
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake", null);
				}
				if (b.enabled && b.gameObject.activeInHierarchy)
				{
					Send(b, "OnEnable", null);
					if (!b.started && !toStart.Contains(b))
						toStart.Add(b);
				}
			}
		}

		internal static void ActivationChanged(List<GameObject> changed, bool on)
		{
			foreach (GameObject g in changed.Where(g => g.inScene))
			{
				if (on)
				{
					if (g.activeInHierarchy)
						Enable(g.components.ToList());
					continue;
				}
				foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.enabled && b.awoken).ToList())
					Send(b, "OnDisable", null);
				routines.RemoveAll(r => r.owner.gameObject == g);
			}
		}

		/// <summary>Calls a message by name, private too, with or without its argument; false when none has it.</summary>
		internal static bool Send(Component c, string method, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), method);
			if (m == null || !(c is MonoBehaviour))
				return false;
			ParameterInfo[] p = m.GetParameters();
			try
			{
				m.Invoke(c, p.Length == 0 ? null : new[] { arg == null || p[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, p[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				Log("Exception in " + c.GetType().Name + "." + method + ": " + e.InnerException);
			}
			return true;
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m))
				return m;
			for (Type t = type; m == null && t != null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
		{
			Routine r = new Routine { owner = owner, e = e };
			if (Step(r))
				routines.Add(r);
			return new Coroutine();
		}

		static bool Step(Routine r)
		{
			try
			{
				if (!r.e.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Log("Exception in " + r.owner.GetType().Name + " coroutine: " + e);
				return false;
			}
			r.wait = r.e.Current;
			r.frame = frameCount + 1;
			if (r.wait is WaitForSeconds)
				r.until = Time.time + ((WaitForSeconds)r.wait).seconds - 1e-6;
			else if (r.wait is WaitForEndOfFrame && !endOfFrame)
				r.frame = frameCount;
			return true;
		}

		static void ResumeRoutines(bool atEndOfFrame)
		{
			foreach (Routine r in routines.ToList())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || !routines.Contains(r))
				{
					routines.Remove(r);
					continue;
				}
				// A yielded Coroutine is treated like null or any other value and waits just one
				// frame here, where Unity waits until that nested coroutine has finished.
				bool ready = atEndOfFrame ? r.wait is WaitForEndOfFrame && frameCount >= r.frame
					: r.wait is WaitForSeconds ? Time.time >= r.until : !(r.wait is WaitForEndOfFrame) && frameCount >= r.frame;
				if (ready && !Step(r))
					routines.Remove(r);
			}
		}

		static void Call(string method)
		{
			foreach (GameObject g in objects.ToList())
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
					if (b.started && b.enabled && !b.destroyed && g.activeInHierarchy && FindMethod(b.GetType(), method) != null)
						Send(b, method, null);
		}

		public static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (Behaviour b in toStart.ToList())
				{
					if (b.destroyed)
						toStart.Remove(b);
					else if (b.enabled && b.gameObject.activeInHierarchy)
					{
						toStart.Remove(b);
						b.started = again = true;
						Send(b, "Start", null);
					}
				}
			}
		}

		public static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			Input.keysUp = Input.keysNext;
			Input.keysNext = new HashSet<KeyCode>();
			RunStarts();
			// FixedUpdate and the physics step run exactly once per frame with that frame's
			// deltaTime, whereas Unity runs them zero or more times per frame on its own fixed
			// timestep.
			Call("FixedUpdate");
			Physics(Time.deltaTime);
			Call("Update");
			ResumeRoutines(false);
			foreach (Invocation i in invokes.Where(i => Time.time >= i.at - 1e-6).ToList())
			{
				invokes.Remove(i);
				if (i.owner)
					Send(i.owner, i.method, null);
			}
			Call("LateUpdate");
			endOfFrame = true;
			ResumeRoutines(true);
			endOfFrame = false;
			foreach (Object o in destroyQueue.ToList())
				DestroyNow(o);
			destroyQueue.Clear();
			Input.keysUp.Clear();
			if (loadRequest >= 0)
			{
				int level = loadRequest;
				loadRequest = -1;
				LoadScene(level);
			}
		}

		/// <summary>
		/// No OnDestroy message is sent, and a destroyed component gets no OnDisable either, where
		/// Unity sends OnDestroy to each destroyed MonoBehaviour, after OnDisable for an enabled
		/// one.
		/// </summary>
		static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			ActivationChanged(Tree(go).Where(g => g.activeInHierarchy).ToList(), false);
			foreach (GameObject g in Tree(go))
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				objects.Remove(g);
			}
			go.transform.SetParent(null);
		}

		/// <summary>Destroys what DontDestroyOnLoad did not keep, builds the scene, then wakes it.</summary>
		public static void LoadScene(int index)
		{
			foreach (GameObject root in Roots().Where(g => !g.keepOnLoad).ToList())
				DestroyNow(root);
			toStart.RemoveAll(b => b.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
			overlaps.Clear();
			loadedLevel = index;
			Log("Loaded scene " + index + " " + buildList[index].Key);
			int before = objects.Count;
			loading = true;
			buildList[index].Value();
			loading = false;
			ActivationChanged(objects.Skip(before).Where(g => g.activeInHierarchy).ToList(), true);
		}

		struct Box { public Vector3 min, max; }

		static Box Bounds(BoxCollider c)
		{
			Vector3 s = c.transform.lossyScale;
			Vector3 half = Vector3.Scale(new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), c.size) / 2;
			Vector3 center = c.transform.position + Vector3.Scale(s, c.center);
			return new Box { min = center - half, max = center + half };
		}

		static bool Overlap(Box a, Box b)
		{
			return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;
		}

		/// <summary>
		/// Bodies move by velocity with drag and gravity and come to rest on top of static solid
		/// boxes (rotation is not taken into the boxes); overlaps with a trigger send
		/// OnTriggerEnter and OnTriggerExit.
		/// </summary>
		static void Physics(float dt)
		{
			List<BoxCollider> colliders = Live().SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
			List<BoxCollider> solid = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
			foreach (Rigidbody body in Live().SelectMany(g => g.components.OfType<Rigidbody>()).Where(b => !b.isKinematic).ToList())
			{
				if (body.useGravity)
					body.velocity.y -= 9.81f * dt;
				body.velocity = body.velocity * Math.Max(0, 1 - body.drag * dt);
				Vector3 move = body.velocity * dt;
				body.transform.position += move;
				foreach (BoxCollider c in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body))
					foreach (BoxCollider s in solid)
					{
						Box b = Bounds(c), g = Bounds(s);
						// Only a fall onto the top of a solid box is stopped: a body that meets
						// one from the side or from below passes into it, and bodies neither
						// collide with each other nor get OnCollisionEnter, all of which Unity
						// handles.
						if (b.min.x < g.max.x && b.max.x > g.min.x && b.min.z < g.max.z && b.max.z > g.min.z && b.min.y < g.max.y && b.min.y - move.y >= g.max.y - 0.05f)
						{
							body.transform.position += new Vector3(0, g.max.y - b.min.y, 0);
							body.velocity.y = Math.Max(0, body.velocity.y);
						}
					}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (BoxCollider a in colliders.Where(c => c.attachedRigidbody != null))
				foreach (BoxCollider b in colliders)
					if (b.attachedRigidbody != a.attachedRigidbody && (a.isTrigger || b.isTrigger)
						&& (b.attachedRigidbody == null || a.id < b.id) && Overlap(Bounds(a), Bounds(b)))
						now.Add((a, b));
			foreach ((Collider, Collider) pair in now.Where(p => !overlaps.Contains(p)).ToList())
				Notify(pair, "OnTriggerEnter");
			foreach ((Collider, Collider) pair in overlaps.Where(p => !now.Contains(p)).ToList())
				Notify(pair, "OnTriggerExit");
			overlaps = now;
		}

		static void Notify((Collider, Collider) pair, string message)
		{
			foreach ((Collider self, Collider other) in new[] { pair, (pair.Item2, pair.Item1) })
			{
				List<GameObject> receivers = new List<GameObject> { self.gameObject };
				if (self.attachedRigidbody != null && self.attachedRigidbody.gameObject != self.gameObject)
					receivers.Add(self.attachedRigidbody.gameObject);
				foreach (GameObject g in receivers)
					foreach (Component c in g.components.ToList())
						if (!self.gameObject.pendingDestroy && !other.gameObject.pendingDestroy && self.enabled && other.enabled && g.activeInHierarchy)
							Send(c, message, other);
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		internal static double now;
		public static float time { get { return (float)now; } internal set { now = value; } }
		/// <summary>
		/// A fixed 0.02 seconds per frame, scaled by timeScale, where Unity's deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	/// <summary>
	/// Only four keys, and their numeric values are not Unity's.
	/// </summary>
	public enum KeyCode { None, R, Escape, Space }

	public static class Input
	{
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
		/// <summary>
		/// Never updated here, where Unity reports the current mouse position.
		/// </summary>
		public static Vector3 mousePosition;

		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		/// <summary>The host's key command: the key is released during the next frame.</summary>
		public static void Release(KeyCode key) { keysNext.Add(key); }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.buildList[Engine.loadedLevel].Key; } }

		public static void LoadLevel(int index) { Engine.loadRequest = index; }
		public static void LoadLevel(string name) { Engine.loadRequest = Engine.buildList.FindIndex(s => s.Key == name); }
		/// <summary>
		/// Only logs the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("Application.OpenURL " + url); }
		/// <summary>
		/// Logs and raises Engine.quit for the host, where Unity closes the player.
		/// </summary>
		public static void Quit()
		{
			Engine.Log("Application.Quit");
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>
	/// Load gives null for any path, unlike Unity, which returns an asset of that type from a
	/// Resources folder when one exists.
	/// </summary>
	public static class Resources
	{
		/// <summary>The host ships no resources.</summary>
		public static T Load<T>(string path) where T : Object { return null; }
	}

	/// <summary>Keeps its values in a key=value file (the host names it), written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file;

		public static void Open(string path)
		{
			file = path;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		/// <summary>
		/// Unity keeps these values in platform storage and writes them to disk on Save or on quit.
		/// </summary>
		static void Set(string key, string value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}

		static string Get(string key) { string v; return values != null && values.TryGetValue(key, out v) ? v : null; }

		public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(Get(key), out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static float GetFloat(string key, float defaultValue = 0) { float v; return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
	}
}
