// Stand-in for Unity's player loop: scene loading, frames, script life cycle, coroutines, Invoke, triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> Objects { get; } = new List<GameObject>();
		internal static bool loading;
		internal static int frame;
		internal static double now;
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(MonoBehaviour owner, string name, double due, int frame)> invokes = new List<(MonoBehaviour, string, double, int)>();
		static HashSet<long> contacts = new HashSet<long>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Objects) if (g.name == name) return g;
			return null;
		}

		/// <summary>
		/// Unloading here sends only OnDisable to live scripts. Unlike Unity, no OnDestroy follows,
		/// and the old objects are only flagged destroyed.
		/// </summary>
		public static void LoadScene(Action build)
		{
			foreach (GameObject g in Objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).live) Disable((MonoBehaviour)c);
			foreach (GameObject g in Objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			Objects.Clear();
			routines.Clear();
			invokes.Clear();
			contacts.Clear();
			now = 0;
			Time.time = 0f;
			Time.timeScale = 1f;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject g in Objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && g.activeInHierarchy) Wake((MonoBehaviour)c);
		}

		public static void Step(float realSeconds)
		{
			frame++;
			Time.unscaledDeltaTime = realSeconds;
			// Unlike Unity, deltaTime has no maximum: a long realSeconds passes through in full,
			// multiplied by timeScale.
			Time.deltaTime = realSeconds * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			Input.BeginFrame();
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (Component c in ActiveComponents()) if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			foreach (MonoBehaviour m in scripts)
				if (m.live && !m.started) { m.started = true; Message(m, "Start"); }
			foreach (MonoBehaviour m in scripts) if (m.live && m.started) Message(m, "Update");
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && frame > c.frame && now >= c.until && (c.waitFor == null || c.waitFor.done)) Resume(c);
			foreach (var i in invokes.ToArray())
				if (frame > i.frame && now >= i.due && invokes.Remove(i) && !i.owner.destroyed) Message(i.owner, i.name);
			List<Component> all = ActiveComponents();
			foreach (Component c in all)
			{
				if (c is Animator) ((Animator)c).Advance();
				else if (c is Animation) ((Animation)c).Advance();
				else if (c is AudioSource) ((AudioSource)c).Advance();
			}
			foreach (Component c in all) if (c is NavMeshAgent) ((NavMeshAgent)c).Move();
			// Trigger messages come here, after Update, coroutines and Invoke. Unity sends them in
			// its physics step, before Update.
			Triggers();
			Input.EndFrame();
		}

		static List<Component> ActiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject g in Objects) if (g.activeInHierarchy) list.AddRange(g.components);
			return list;
		}

		// Message methods: by name along the whole class hierarchy, any visibility, 0 or 1 parameter.
		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
			return methods[(type, name)] = found;
		}

		internal static object Call(MethodInfo m, MonoBehaviour target, object arg)
		{
			object[] args = m.GetParameters().Length == 1 ? new object[] { arg } : null;
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static bool Message(MonoBehaviour target, string name, object arg = null)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return false;
			try
			{
				IEnumerator e = Call(m, target, arg) as IEnumerator;
				if (e != null) StartRoutine(target, e, null);
			}
			catch (Exception e) { Report(target.GetType().Name + "." + name, e); }
			return true;
		}

		// Like Unity, an exception in a script is logged and the frame goes on.
		static void Report(string where, Exception e)
		{
			// Only the exception type name and message are printed, with no stack trace, unlike
			// Unity's console.
			Console.WriteLine("error: " + where + ": " + e.GetType().Name + ": " + e.Message);
		}

		internal static void Wake(MonoBehaviour m)
		{
			if (!m.awoken) { m.awoken = true; Message(m, "Awake"); }
			if (m.live || m.destroyed || !m.isEnabled || !m.go.activeInHierarchy) return;
			// Live from OnEnable on: switched off from inside it, OnDisable runs at once, as in Unity.
			m.live = true;
			Message(m, "OnEnable");
		}

		static void Disable(MonoBehaviour m)
		{
			m.live = false;
			Message(m, "OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour m)
		{
			if (loading || m.destroyed) return;
			if (m.isEnabled && m.go.activeInHierarchy) Wake(m);
			else if (!m.isEnabled && m.live) Disable(m);
		}

		internal static void HierarchyChanged(GameObject g, bool wasActive)
		{
			if (loading || wasActive == g.activeInHierarchy) return;
			if (wasActive) Deactivate(g);
			else Activate(g);
		}

		internal static void Activate(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (!g.activeInHierarchy) return;
				if (c is MonoBehaviour && !c.destroyed) Wake((MonoBehaviour)c);
			}
			foreach (Transform t in g.transform.children.ToArray()) if (t.go.activeInHierarchy) Activate(t.go);
		}

		static void Deactivate(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				StopAll((MonoBehaviour)c);
				if (((MonoBehaviour)c).live) Disable((MonoBehaviour)c);
			}
			foreach (Transform t in g.transform.children.ToArray()) if (t.go.activeSelf) Deactivate(t.go);
		}

		// Runs at once up to the first yield; refused (null) on an inactive object, as in Unity.
		internal static Coroutine StartRoutine(MonoBehaviour m, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (!m.go.activeInHierarchy)
			{
				Console.WriteLine("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = m, routine = e, name = name };
			routines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			bool more = false;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(c.owner.GetType().Name + " coroutine " + c.routine.GetType().Name, e); }
			if (!more) { Stop(c); return; }
			if (c.done) return;
			object y = c.routine.Current;
			c.frame = frame;
			c.until = y is WaitForSeconds ? now + ((WaitForSeconds)y).seconds : 0;
			c.waitFor = y as Coroutine;
		}

		internal static void Stop(Coroutine c)
		{
			c.done = true;
			routines.Remove(c);
		}

		internal static void StopAll(MonoBehaviour m)
		{
			foreach (Coroutine c in routines.ToArray()) if (c.owner == m) Stop(c);
		}

		// OnTriggerEnter(other) to both objects when two colliders start overlapping and one is a trigger.
		static void Triggers()
		{
			// Unlike Unity, neither collider needs a Rigidbody. Only the enter message is sent, so
			// OnTriggerStay and OnTriggerExit never arrive.
			List<Collider> cols = Physics.Colliders();
			HashSet<long> current = new HashSet<long>();
			List<Collider> entered = new List<Collider>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!a.isTrigger && !b.isTrigger || a.go == b.go || !Physics.Overlap(a, b)) continue;
					long key = a.id < b.id ? (long)a.id << 32 | (uint)b.id : (long)b.id << 32 | (uint)a.id;
					current.Add(key);
					if (!contacts.Contains(key)) { entered.Add(a); entered.Add(b); }
				}
			contacts = current;
			for (int i = 0; i < entered.Count; i += 2)
			{
				SendTrigger(entered[i].go, entered[i + 1]);
				SendTrigger(entered[i + 1].go, entered[i]);
			}
		}

		static void SendTrigger(GameObject g, Collider other)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) Message((MonoBehaviour)c, "OnTriggerEnter", other);
		}

		// Clip events of Animation and Animator: those with prev < time <= now run.
		internal static void ClipEvents(string clip, float prev, float t, List<string> clips, List<float> times, List<Action> actions)
		{
			for (int i = 0; i < clips.Count; i++)
				if (clips[i] == clip && times[i] > prev && times[i] <= t)
				{
					try { actions[i](); }
					catch (Exception e) { Report("clip event " + clip, e); }
				}
		}
	}
}
