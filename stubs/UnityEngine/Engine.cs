// Stand-in for the UnityEngine game engine (not available here): the world of game objects and the
// frame loop that runs their scripts, plus the host-side calls a host (the example, a test) needs:
// register a scene builder, make a template, set the input, step frames and reset the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public int resumeFrame;
			public double resumeTime = -1;
			public Routine waitFor;
			public bool done;
		}

		class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float rate;
			public bool cancelled;
		}

		class Load
		{
			public int index;
			public bool additive, async;
			public int runFrame;
			public bool ran;
		}

		const double Epsilon = 1e-6;
		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Game time of one frame, in seconds (before Time.timeScale).</summary>
		public static float frameTime = 0.02f;
		/// <summary>Set by Application.Quit: the host's loop ends.</summary>
		public static bool QuitRequested;
		/// <summary>Every exception thrown by a script, as the engine logs it.</summary>
		public static readonly List<string> Errors = new List<string>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static double time, realtime;
		internal static int frame;
		static int depth;
		static bool building;
		static List<MonoBehaviour> pendingWake = new List<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		static List<Timer> timers = new List<Timer>();
		static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static List<Load> loads = new List<Load>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methodCache = new Dictionary<Tuple<Type, string>, MethodInfo>();

		// ---- host-side calls ----

		/// <summary>Registers a scene: its build index is its order of registration.</summary>
		public static void RegisterScene(string name, Action builder) { scenes.Add(new KeyValuePair<string, Action>(name, builder)); }

		/// <summary>Makes an object (and its children) a template kept out of the scene, as a prefab.</summary>
		public static GameObject MakeTemplate(GameObject go)
		{
			objects.Remove(go);
			go.isTemplate = true;
			foreach (Transform child in go.transform.children) MakeTemplate(child.gameObject);
			return go;
		}

		public static void SetMouse(float x, float y) { Input.mouse = new Vector3(x, y, 0f); }
		public static void SetButton(string button, bool down) { Input.Set(Input.nextButtons, button, down); }
		public static void SetKey(KeyCode key, bool down) { Input.Set(Input.nextKeys, key, down); }

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Steps frames for the given seconds of game time (at time scale 1).</summary>
		public static void Run(float seconds) { Step((int)Math.Ceiling(seconds / frameTime - 1e-4)); }

		/// <summary>Empties the world: objects, scenes, timers, input, time, and the saved preferences cache.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			pendingWake.Clear();
			routines.Clear();
			timers.Clear();
			destroys.Clear();
			loads.Clear();
			scenes.Clear();
			Errors.Clear();
			time = realtime = 0;
			frame = depth = 0;
			building = QuitRequested = false;
			Time.timeScale = 1f;
			Screen.width = 540;
			Screen.height = 960;
			AudioListener.volume = 1f;
			GUI.skin = null;
			GUI.Clear();
			Input.Clear();
			Physics.ignoredPairs.Clear();
			PlayerPrefs.Reload();
			AdMgr.Reset();
			OpenFeintFacade.Reset();
		}

		// ---- frame loop ----

		static void Frame()
		{
			depth++;
			try
			{
				Input.BeginFrame();
				frame++;
				time += frameTime * Time.timeScale;
				realtime += frameTime;
				Flush();
				StartPass();
				// FixedUpdate runs at most once a frame here, as one fixed step per frame. Unity
				// runs it as many times as fixed time steps fit into the time the frame covers,
				// which can be none or several.
				if (Time.timeScale > 0f) CallAll("FixedUpdate");
				StartPass();
				CallAll("Update");
				RunRoutines();
				RunTimers();
				CallAll("LateUpdate");
				// OnGUI is called once a frame here. Unity calls it once for each GUI event, which
				// is at least a layout pass and a repaint pass every frame.
				CallAll("OnGUI");
				GUI.EndFrame();
				RunDestroys();
				RunLoads();
			}
			finally
			{
				depth--;
			}
		}

		static IEnumerable<MonoBehaviour> LiveScripts()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeSelf) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.awake && mb.enabled && go.activeSelf) yield return mb;
			}
		}

		static void StartPass()
		{
			foreach (MonoBehaviour mb in LiveScripts())
				if (!mb.started && !MarkedForDestroy(mb))
				{
					mb.started = true;
					if (Call(mb, "Start", false) is IEnumerator e) StartRoutine(mb, e, null);
				}
		}

		// A script or object destroyed before its first frame gets no Start.
		static bool MarkedForDestroy(MonoBehaviour mb)
		{
			return destroys.Exists(d => (ReferenceEquals(d.Key, mb) || ReferenceEquals(d.Key, mb.go)) && d.Value <= time + Epsilon);
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in LiveScripts())
				if (mb.started || method == "OnGUI") Call(mb, method, false);
		}

		// ---- script calls ----

		static MethodInfo FindMethod(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Methods | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0))
						found = m;
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a script's method by name (public or not), as the engine does; logs what it throws.</summary>
		internal static object Call(MonoBehaviour mb, string name, bool hasArg, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return null;
			return Invoke(mb, m, hasArg, arg);
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, bool hasArg, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? new object[0] : new object[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			depth++;
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException ex)
			{
				string text = mb.GetType().Name + "." + m.Name + ": " + ex.InnerException;
				Errors.Add(text);
				Console.Error.WriteLine(text);
				return null;
			}
			finally
			{
				depth--;
			}
		}

		internal static bool Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool received = false;
			if (!go.destroyed && go.activeSelf)
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					MethodInfo m = FindMethod(mb.GetType(), name);
					if (m == null) continue;
					received = true;
					if (Invoke(mb, m, hasArg, arg) is IEnumerator e) StartRoutine(mb, e, null);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return received;
		}

		internal static void Broadcast(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool received = false;
			List<GameObject> all = new List<GameObject>();
			Gather(go, all);
			foreach (GameObject g in all) received |= Send(g, name, arg, hasArg, SendMessageOptions.DontRequireReceiver);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		static void Gather(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children) Gather(child.gameObject, all);
		}

		// ---- life cycle ----

		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.go.isTemplate) return;
			if (depth > 0 && !building) WakeNow(mb);
			else if (!mb.pendingWake)
			{
				mb.pendingWake = true;
				pendingWake.Add(mb);
			}
		}

		static void WakeNow(MonoBehaviour mb)
		{
			mb.pendingWake = false;
			if (mb.destroyed || mb.awake || !mb.go.activeSelf || mb.go.isTemplate) return;
			mb.awake = true;
			Call(mb, "Awake", false);
			if (!mb.destroyed && mb.enabled && mb.go.activeSelf) Call(mb, "OnEnable", false);
		}

		static void Flush()
		{
			while (pendingWake.Count > 0)
			{
				MonoBehaviour[] batch = pendingWake.ToArray();
				pendingWake.Clear();
				depth++;
				try { foreach (MonoBehaviour mb in batch) if (mb.pendingWake) WakeNow(mb); }
				finally { depth--; }
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelf == value || go.destroyed) return;
			go.activeSelf = value;
			if (go.isTemplate) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (value)
				{
					if (!mb.awake) Wake(mb);
					else if (mb.enabled) Call(mb, "OnEnable", false);
				}
				else
				{
					if (mb.awake && mb.enabled) Call(mb, "OnDisable", false);
					StopRoutines(mb, null);
					CancelInvokes(mb, null);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.awake && !mb.destroyed && mb.go.activeSelf)
				Call(mb, mb.enabled ? "OnEnable" : "OnDisable", false);
		}

		// ---- coroutines and timers ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (owner.destroyed || !owner.go.activeSelf)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, name = name };
			r.stack.Push(e);
			routines.Add(r);
			Advance(r);
			return new Coroutine(r);
		}

		static void Advance(Routine r)
		{
			r.resumeTime = -1;
			r.waitFor = null;
			while (!r.done)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				depth++;
				try { more = top.MoveNext(); }
				catch (Exception ex)
				{
					string text = r.owner.GetType().Name + " coroutine: " + ex;
					Errors.Add(text);
					Console.Error.WriteLine(text);
					r.done = true;
					return;
				}
				finally { depth--; }
				if (r.done) return;
				if (!more)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) r.done = true;
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds w) { r.resumeTime = time + w.seconds; return; }
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				if (y is Coroutine c)
				{
					if (c.routine.done) continue;
					r.waitFor = c.routine;
					return;
				}
				// Any other yielded value, null included, resumes the routine in the next frame's
				// coroutine pass, after Update. Unity resumes a WaitForEndOfFrame at the end of
				// the frame and a WaitForFixedUpdate after the next physics step.
				r.resumeFrame = frame + 1;
				return;
			}
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.done) continue;
				if (r.owner.destroyed || !r.owner.go.activeSelf) { r.done = true; continue; }
				if (r.waitFor != null) { if (r.waitFor.done) Advance(r); }
				else if (r.resumeTime >= 0 ? time >= r.resumeTime - Epsilon : r.resumeFrame <= frame) Advance(r);
			}
			routines.RemoveAll(r => r.done);
		}

		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines)
				if (r.owner == owner && (name == null || r.name == name)) r.done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			timers.Add(new Timer { owner = owner, method = method, due = time + delay, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (Timer t in timers)
				if (t.owner == owner && (method == null || t.method == method)) t.cancelled = true;
		}

		static void RunTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (t.cancelled || t.owner.destroyed) { t.cancelled = true; continue; }
				if (time < t.due - Epsilon) continue;
				if (t.rate > 0) t.due += t.rate; else t.cancelled = true;
				Call(t.owner, t.method, false);
			}
			timers.RemoveAll(t => t.cancelled);
		}

		// ---- creation and destruction ----

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject copy = CloneTree(source, map, sources);
			foreach (Component c in sources) CopyFields(c, (Component)map[c], map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = place ? position : source.transform.position;
			copy.transform.localRotation = place ? rotation : source.transform.rotation;
			copy.transform.localScale = source.transform.lossyScale;
			List<GameObject> all = new List<GameObject>();
			Gather(copy, all);
			objects.AddRange(all);
			foreach (GameObject go in all)
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb) Wake(mb);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			foreach (Component c in source.components)
			{
				if (c.destroyed) continue;
				Component n = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				if (!(c is Transform)) copy.components.Add(n);
				map[c] = n;
				sources.Add(c);
			}
			foreach (Transform child in source.transform.children)
			{
				if (child.destroyed) continue;
				GameObject childCopy = CloneTree(child.gameObject, map, sources);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Methods | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(target, CloneValue(f.GetValue(source), map));
		}

		// Fields that point into the copied hierarchy point into the copy; serializable classes are copied.
		static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a)
			{
				Type et = a.GetType().GetElementType();
				if (et.IsValueType || et == typeof(string)) return a.Clone();
				Array n = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map), i);
				return n;
			}
			Type type = value.GetType();
			// Reference types from the core library, List<T> among them, are passed over as the
			// same instance, so a clone and its original share such a list. Unity's Instantiate
			// gives the copy its own serialized List<T>.
			if (type.IsValueType || !type.IsSerializable || type.Assembly == typeof(object).Assembly) return value;
			object copy = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, copy, map);
			return copy;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj is null || obj.destroyed) return;
			destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (time >= d.Value - Epsilon)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				Transform parent = go.transform.parentTransform;
				if (parent != null) parent.children.Remove(go.transform);
				go.transform.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb && mb.awake)
				{
					if (mb.enabled && mb.go.activeSelf) Call(mb, "OnDisable", false);
					Call(mb, "OnDestroy", false);
				}
				c.go.components.Remove(c);
			}
			obj.destroyed = true;
		}

		// ---- scenes ----

		internal static bool IsLoading { get { return loads.Count > 0; } }

		internal static void RequestLoad(string name, bool additive, bool async)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			RequestLoad(index, additive, async);
		}

		internal static void RequestLoad(int index, bool additive, bool async)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded."); return; }
			loads.Add(new Load { index = index, additive = additive, async = async, runFrame = async ? frame + 1 : frame });
		}

		// A load runs at the end of a frame; an asynchronous one is reported done a frame later.
		static void RunLoads()
		{
			foreach (Load l in loads.ToArray())
			{
				if (l.ran) { loads.Remove(l); continue; }
				if (l.runFrame > frame) continue;
				if (!l.additive)
				{
					foreach (GameObject go in objects.ToArray())
						if (go.transform.parentTransform == null && !go.keepOnLoad) DestroyNow(go);
					destroys.RemoveAll(d => d.Key.destroyed);
				}
				building = true;
				try { scenes[l.index].Value(); }
				finally { building = false; }
				Flush();
				if (l.async) l.ran = true;
				else loads.Remove(l);
			}
		}
	}
}
