// The stand-in engine's frame loop and its small interface for a host: register scene
// builders in build order, load a scene, run frames of a fixed length, set touches and keys,
// and send OnApplicationPause/OnApplicationFocus. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds of one frame before time scaling; FixedUpdate runs at the same step.</summary>
		public const float frameLength = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<string> labels = new List<string>();
		static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static bool loading;
		static double fixedTime;
		internal static string loadedScene = "", pendingScene;
		internal static int frameCount;

		class Routine { public MonoBehaviour behaviour; public IEnumerator body; public double due; public int frame; }

		/// <summary>The GUI labels drawn in the last frame.</summary>
		public static IReadOnlyList<string> Labels { get { return labels; } }

		/// <summary>Every PlayerPrefs key and value.</summary>
		public static IReadOnlyDictionary<string, object> Prefs { get { return PlayerPrefs.values; } }

		/// <summary>Adds a scene to the build order; build creates its objects (null: an empty scene).</summary>
		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		/// <summary>Unloads the current scene and builds the named one at once.</summary>
		public static void LoadScene(string name) { pendingScene = name; FinishLoad(); }

		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : null; }

		/// <summary>Keeps a GameObject out of the scene, as a prefab that Instantiate copies.</summary>
		public static GameObject MakePrefab(GameObject go) { SetInScene(go.transform, false); return go; }

		public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase) { Input.Set(fingerId, position, phase); }

		public static void PressKey(KeyCode key) { Input.keysUp.Add(key); }

		public static void SendApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }

		public static void SendApplicationFocus(bool focus) { Broadcast("OnApplicationFocus", focus); }

		/// <summary>Clears the scene, the time, the input and PlayerPrefs, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Kill(go.transform);
			scenes.Clear(); invokes.Clear(); routines.Clear(); overlaps.Clear(); labels.Clear(); destroyQueue.Clear();
			PlayerPrefs.values.Clear(); Input.touches.Clear(); Input.keysUp.Clear();
			Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0; Time.timeScale = 1; fixedTime = 0;
			loadedScene = ""; pendingScene = null;
		}

		/// <summary>Writes out the count of a log line still being repeated.</summary>
		public static void FlushLog() { Debug.Flush(); }

		public static void Run(float seconds) { RunFrames((int)Math.Ceiling(seconds / frameLength - 1e-4)); }

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) Step();
			Debug.Flush();
		}

		static void Step()
		{
			frameCount++;
			Time.deltaTime = frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
				if (!b.started && IsLive(b)) { b.started = true; b.Call("Start", null); }
			// Time.deltaTime keeps the frame's scaled value during FixedUpdate here, while Unity
			// gives fixedDeltaTime there, so the two differ once timeScale is not 1.
			for (fixedTime += Time.deltaTime; fixedTime >= frameLength - 1e-6; fixedTime -= frameLength) Send("FixedUpdate");
			Triggers();
			if (Input.GetMouseButtonDown(0)) MouseDown();
			Send("Update");
			foreach (var invoke in invokes.Where(i => i.due <= Time.time + 1e-5).ToArray())
			{
				invokes.Remove(invoke);
				if (invoke.behaviour) invoke.behaviour.Call(invoke.method, null);
			}
			foreach (Routine r in routines.ToArray())
			{
				if (!r.behaviour || !r.behaviour.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frameCount && r.due <= Time.time + 1e-5) Resume(r);
			}
			labels.Clear();
			Send("OnGUI");
			// Scripts destroyed here get OnDisable but no OnDestroy, unlike Unity, which calls
			// OnDestroy on a destroyed script that had been active.
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject go) Kill(go.transform);
				else if (o is Component c && c)
				{
					if (c is MonoBehaviour mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) mb.Call("OnDisable", null);
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingScene != null) FinishLoad();
		}

		static void FinishLoad()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Kill(go.transform);
			invokes.Clear(); routines.Clear(); overlaps.Clear(); destroyQueue.Clear();
			Time.timeSinceLevelLoad = 0;
			loadedScene = name;
			Action build = scenes.FirstOrDefault(s => s.name == name).build;
			Debug.Log(build == null ? "Scene \"" + name + "\" has no builder here: loaded empty" : "Scene \"" + name + "\" loaded");
			if (build == null) return;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && go.activeSelf) Activate(go.transform);
			Debug.Flush();
		}

		internal static void Register(GameObject go) { objects.Add(go); go.inScene = true; }

		static void SetInScene(Transform t, bool inScene)
		{
			if (inScene) Register(t.gameObject);
			else { objects.Remove(t.gameObject); t.gameObject.inScene = false; }
			foreach (Transform child in t.children) SetInScene(child, inScene);
		}

		internal static void RegisterTree(GameObject go) { SetInScene(go.transform, true); }

		/// <summary>True when the object's scripts get messages: it is in the loaded scene and no builder is running.</summary>
		internal static bool IsInScene(GameObject go) { return go.inScene && !loading; }

		static void Kill(Transform t)
		{
			if (t.gameObject.destroyed) return;
			if (t.gameObject.activeInHierarchy && IsInScene(t.gameObject)) Deactivate(t);
			foreach (Transform child in t.children.ToArray()) Kill(child);
			foreach (Component c in t.gameObject.components) c.destroyed = true;
			t.gameObject.destroyed = true;
			objects.Remove(t.gameObject);
			t.gameObject.inScene = false;
			if (t.parent != null) t.parent.children.Remove(t);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; mb.Call("Awake", null); }
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) mb.Call("OnEnable", null);
		}

		internal static void Activate(Transform t)
		{
			foreach (Component c in t.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && t.gameObject.activeInHierarchy) Wake(mb);
			foreach (Transform child in t.children.ToArray())
				if (child.gameObject.activeSelf && t.gameObject.activeInHierarchy) Activate(child);
		}

		internal static void Deactivate(Transform t)
		{
			foreach (Component c in t.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && mb.enabled) mb.Call("OnDisable", null);
			foreach (Transform child in t.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child);
		}

		static bool IsLive(MonoBehaviour b) { return b && b.awoken && b.enabled && b.gameObject.activeInHierarchy && b.gameObject.inScene; }

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && IsLive(mb)) list.Add(mb);
			return list;
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && IsLive(b)) b.Call(message, null);
		}

		static void Broadcast(string message, object value)
		{
			foreach (MonoBehaviour b in Live()) if (IsLive(b)) b.Call(message, value);
			Debug.Flush();
		}

		internal static void Invoke(MonoBehaviour b, string method, float delay) { invokes.Add((b, method, Time.time + delay)); }

		internal static bool IsInvoking(MonoBehaviour b, string method) { return invokes.Exists(i => i.behaviour == b && i.method == method); }

		internal static void StartCoroutine(MonoBehaviour b, IEnumerator body)
		{
			var routine = new Routine { behaviour = b, body = body };
			routines.Add(routine);
			Resume(routine);
		}

		static void Resume(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Report(r.behaviour, "coroutine", e); more = false; }
			if (!more) { routines.Remove(r); return; }
			r.frame = frameCount;
			// Here every yield except WaitForSeconds waits one frame, while Unity gives other
			// yields, such as WaitForEndOfFrame or a nested coroutine, their own waits.
			r.due = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		internal static void Report(MonoBehaviour b, string method, Exception e)
		{
			Debug.Log("Exception in " + b.GetType().Name + "." + method + ": " + e);
		}

		/// <summary>Sends OnMouseDown to the collider under the pointer, seen by the topmost camera that sees one.</summary>
		static void MouseDown()
		{
			foreach (Camera camera in Live<Camera>().OrderByDescending(c => c.depth))
			{
				if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
				{
					hit.collider.gameObject.SendMessage("OnMouseDown");
					return;
				}
			}
		}

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is T t && !(c is Behaviour b && !b.enabled) && !(c is Collider col && !col.enabled)) yield return t;
		}

		/// <summary>Sends OnTriggerEnter to both sides when a collider starts to overlap a trigger.</summary>
		static void Triggers()
		{
			// Unlike Unity, no Rigidbody is needed, pairs are checked once a frame rather than on
			// each physics step, and this loop sends no OnTriggerStay or OnTriggerExit.
			List<Collider> colliders = Live<Collider>().ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in colliders.Where(c => c.isTrigger))
				foreach (Collider other in colliders)
					if (other != trigger && other.gameObject != trigger.gameObject && trigger.Overlaps(other)) now.Add((trigger, other));
			foreach (var pair in now)
			{
				if (overlaps.Contains(pair) || !pair.Item1 || !pair.Item2) continue;
				pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2);
				pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1);
			}
			overlaps.Clear();
			overlaps.UnionWith(now);
		}
	}
}
