// Stand-in for the Unity player loop: the host API (EngineHost) and the engine's bookkeeping (frames, scenes, destroys, coroutines, Invokes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static float step = 0.02f;
		public static float wwwWait = 10f;
		public static bool quit;

		// Destroys every object now, clears timers, coroutines, keys and the Debug log; Time back to 0.
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.dead && go.transform._parent == null) Engine.DestroyNow(go);
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.invokes.Clear();
			Engine.destroys.Clear();
			lock (WWW.inflight) foreach (WWW w in WWW.inflight.ToArray()) w.Dispose();
			Input.down.Clear();
			Input.next.Clear();
			Engine.now = 0;
			Engine.pendingLevel = -1;
			Engine.levelOp = null;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Application.loadedLevel = 0;
			quit = false;
			lock (Debug.log) Debug.log.Clear();
		}
		public static void LoadScene(int index) { Engine.LoadLevel(index); }
		public static void Frame() { Engine.Frame(); }
		public static void Run(int frames) { for (int i = 0; i < frames && !quit; i++) Engine.Frame(); }
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Engine.Frame();
			}
			return condition();
		}
		public static void PressKey(KeyCode key) { Input.next.Add(key); }
	}

	internal static class Engine
	{
		internal class Invocation { public MonoBehaviour mb; public string method; public double at; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Object> destroys = new List<Object>();
		internal static double now;
		internal static int pendingLevel = -1;
		internal static AsyncOperation levelOp;
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		// Frame order: pending scene load, Start, Update, (WWW wait) coroutines, Invokes, LateUpdate, FixedUpdate, destroys.
		internal static void Frame()
		{
			// deltaTime is the fixed EngineHost.step scaled by timeScale on every frame, whereas
			// Unity measures real elapsed time; for example, step 0.02 with timeScale 0.5 adds
			// exactly 0.01 to Time.time each frame.
			Time.deltaTime = EngineHost.step * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			Time.frameCount++;
			Input.down.Clear();
			Input.down.UnionWith(Input.next);
			Input.next.Clear();
			if (pendingLevel >= 0) LoadLevel(pendingLevel);

			foreach (MonoBehaviour mb in Live()) if (!mb.started) { mb.started = true; mb.Call("Start"); }
			foreach (MonoBehaviour mb in Live()) if (mb.started) mb.Call("Update");
			WWW.WaitInflight(EngineHost.wwwWait);
			RunCoroutines();
			RunInvokes();
			foreach (MonoBehaviour mb in Live()) if (mb.started) mb.Call("LateUpdate");
			// FixedUpdate runs at most once per frame, after LateUpdate, and not at all while
			// timeScale is 0; Unity runs it on its own fixed-time clock before Update, zero or
			// more times per frame.
			if (Time.deltaTime > 0f) foreach (MonoBehaviour mb in Live()) if (mb.started) mb.Call("FixedUpdate");

			Object[] due = destroys.ToArray();
			destroys.Clear();
			foreach (Object o in due) if (!o.dead) DestroyNow(o);
			if (pendingLevel >= 0) LoadLevel(pendingLevel);
			Input.down.Clear();
		}

		// Awoken scripts that are enabled on active objects, checked again as each one's turn comes.
		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.dead || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.dead && mb._enabled && mb.awoken && go.activeInHierarchy) yield return mb;
				}
			}
		}

		internal static void LoadLevel(int index)
		{
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
				if (!go.dead && !go.keep && go.transform._parent == null) DestroyNow(go);
			Application.loadedLevel = index;
			Action build;
			if (EngineHost.scenes != null && EngineHost.scenes.TryGetValue(index, out build))
			{
				try { build(); } catch (Exception e) { LogException(e); }
			}
			else Debug.LogError("Level " + index + " couldn't be loaded: not in the scene table");
			if (levelOp != null) { levelOp.isDone = true; levelOp = null; }
		}

		static bool Ready(Coroutine c)
		{
			if (Time.frameCount < c.resumeFrame) return false;
			object w = c.wait;
			if (w is WaitForSeconds) return now >= c.resumeAt - 1e-6;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}
		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.dead || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { LogException(e); c.done = true; return; }
			c.wait = c.routine.Current;
			c.resumeFrame = Time.frameCount + 1;
			WaitForSeconds ws = c.wait as WaitForSeconds;
			if (ws != null) c.resumeAt = now + ws.seconds;
		}
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (mb.dead || !mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = mb, routine = routine, method = method };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopAll(MonoBehaviour mb) { foreach (Coroutine c in coroutines) if (c.owner == (object)mb) c.done = true; }

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.mb.dead) { invokes.Remove(i); continue; }
				if (now < i.at - 1e-6) continue;
				invokes.Remove(i);
				if (!i.mb.Call(i.method)) Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			var key = (type, name, hasArg);
			MethodInfo found;
			lock (methods)
			{
				if (methods.TryGetValue(key, out found)) return found;
				MethodInfo zero = null, one = null;
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (m.Name != name || m.IsGenericMethodDefinition) continue;
						int n = m.GetParameters().Length;
						if (n == 0 && zero == null) zero = m;
						if (n == 1 && one == null) one = m;
					}
				found = hasArg ? (one ?? zero) : zero;
				methods[key] = found;
				return found;
			}
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Component Attach(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._go = go;
			go.components.Add(c);
			return c;
		}

		// Awake once, then OnEnable if enabled, on an object that is active in the hierarchy.
		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; mb.Call("Awake"); }
			if (mb._enabled && !mb.dead && mb.gameObject.activeInHierarchy) mb.Call("OnEnable");
		}

		internal static List<Transform> Subtree(Transform root)
		{
			List<Transform> l = new List<Transform> { root };
			for (int i = 0; i < l.Count; i++) l.InsertRange(i + 1, l[i].children.FindAll(c => !c.dead));
			return l;
		}

		// Applies a change to activity or parent and fires OnEnable/OnDisable where activeInHierarchy changed.
		internal static void ChangeActivity(Transform root, Action change)
		{
			List<Transform> sub = Subtree(root);
			bool[] before = sub.ConvertAll(t => t._go.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < sub.Count; i++)
			{
				GameObject go = sub[i]._go;
				if (go.dead || go.activeInHierarchy == before[i]) continue;
				bool on = !before[i];
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.dead) continue;
					if (on) Wake(mb);
					else
					{
						if (mb.awoken && mb._enabled) mb.Call("OnDisable");
						StopAll(mb);
					}
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<Transform> sub = Subtree(go.transform);
				foreach (Transform t in sub)
					if (t._go.activeInHierarchy)
						foreach (Component c in t._go.components.ToArray())
						{
							MonoBehaviour mb = c as MonoBehaviour;
							if (mb != null && mb.awoken && mb._enabled && !mb.dead) mb.Call("OnDisable");
						}
				foreach (Transform t in sub)
					foreach (Component c in t._go.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.awoken && !mb.dead) mb.Call("OnDestroy");
					}
				foreach (Transform t in sub)
				{
					foreach (Component c in t._go.components) Kill(c);
					t._go.dead = true;
					objects.Remove(t._go);
				}
				if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.awoken)
				{
					if (mb._enabled && mb.gameObject.activeInHierarchy) mb.Call("OnDisable");
					mb.Call("OnDestroy");
				}
				Kill(comp);
				comp._go.components.Remove(comp);
				return;
			}
			obj.dead = true;
		}
		static void Kill(Component c)
		{
			c.dead = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			StopAll(mb);
			invokes.RemoveAll(i => i.mb == (object)mb);
		}
	}
}
