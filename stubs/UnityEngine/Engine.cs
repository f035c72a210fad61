// The frame loop of the engine stand-in (our own control surface, not a Unity type): the host and the
// tests call Engine.Step to run frames, Engine.Reset to start clean, Engine.ApplicationPause to send the
// app to the background and back. Each frame: Time advances, Start (once, before the first Update),
// Update, coroutines, LateUpdate, OnGUI, then the objects destroyed in the frame go, and a level asked
// for by Application.LoadLevel is loaded. A script enabled or added from Update on first runs (Start,
// Update, LateUpdate, OnGUI) in the next frame. Callbacks are found by reflection (private ones too);
// an exception in one is logged and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Builds the named level (its objects and scripts); set by the host.
		public static Action<string> SceneLoader;
		// Raised by Reset, so that other stand-ins can clear their state.
		public static event Action Resetting;
		// Every log line: message, kind ("Log", "Error", "Exception").
		public static event Action<string, string> LogMessage;
		// Set by Application.Quit.
		public static bool QuitRequested;

		internal sealed class CallbackSet
		{
			public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy;
		}

		sealed class PendingDestroy
		{
			public Object target;
			public double due;
		}

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		static readonly List<AsyncOperation> s_LevelOperations = new List<AsyncOperation>();
		static string s_PendingLevel;

		static readonly Dictionary<Type, CallbackSet> s_Callbacks = new Dictionary<Type, CallbackSet>();
		static readonly Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();
		static readonly Dictionary<string, Type> s_ComponentTypes = new Dictionary<string, Type>();
		static readonly object s_LogLock = new object();

		internal static List<GameObject> GameObjects { get { return s_GameObjects; } }
		// From the Update pass to the end of OnGUI.
		internal static bool InUpdatePasses { get; private set; }

		// The frame loop

		public static void Step(int frames)
		{
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		public static void Step()
		{
			Time.Advance();
			Input.NextFrame();
			GUI.NextFrame();

			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || !Runs(mb)) continue;
					mb.m_Started = true;
					any = true;
					Callback(mb, Callbacks(mb.GetType()).Start);
				}
				if (!any) break;
			}

			InUpdatePasses = true;
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && Runs(mb)) Callback(mb, Callbacks(mb.GetType()).Update);

			foreach (Coroutine co in s_Coroutines.ToArray())
				if (!co.m_Done && Ready(co)) Advance(co);
			s_Coroutines.RemoveAll(co => co.m_Done);

			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && Runs(mb)) Callback(mb, Callbacks(mb.GetType()).LateUpdate);

			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && Runs(mb)) Callback(mb, Callbacks(mb.GetType()).OnGUI);
			InUpdatePasses = false;

			RunDestroys();
			LoadPendingLevel();
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
		}

		// Destroys every object and forgets every coroutine and queued destroy or level; time
		// starts again from 0.
		public static void Reset()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				if (!go.m_Destroyed && (object)go.transform.m_Parent == null) DestroyNow(go);
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Destroys.Clear();
			s_LevelOperations.Clear();
			s_PendingLevel = null;
			QuitRequested = false;
			InUpdatePasses = false;
			Application.loadedLevelName = "";
			Time.Reset();
			ServerSetting.Apply();
			if (Resetting != null) Resetting();
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Awoken && mb.enabled && mb.gameObject.activeInHierarchy && Time.frameCount >= mb.m_FirstFrame;
		}

		// Objects

		internal static void Register(GameObject go) { s_GameObjects.Add(go); }
		internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

		// The object and all below it, parents first.
		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(root.transform, list);
			return list;
		}

		static void AddSubtree(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform c in t.m_Children) AddSubtree(c, list);
		}

		// Runs a change of active state or parent, then tells the objects whose state in the hierarchy changed.
		internal static void ChangeHierarchy(GameObject root, Action change)
		{
			List<GameObject> tree = Subtree(root);
			bool[] before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now != before[i] && !tree[i].m_Destroyed) tree[i].ActiveChanged(now);
			}
		}

		internal static void QueueDestroy(Object target, float delay)
		{
			s_Destroys.Add(new PendingDestroy { target = target, due = Time.s_Time + Math.Max(0f, delay) });
		}

		static void RunDestroys()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				List<PendingDestroy> due = s_Destroys.FindAll(d => d.due <= Time.s_Time + 1e-6);
				if (due.Count == 0) break;
				s_Destroys.RemoveAll(d => due.Contains(d));
				foreach (PendingDestroy d in due) DestroyNow(d.target);
			}
		}

		internal static void DestroyNow(Object target)
		{
			if (target.m_Destroyed) return;
			GameObject go = target as GameObject;
			Component component = target as Component;
			if ((object)go != null)
			{
				List<GameObject> tree = Subtree(go);
				foreach (GameObject g in tree)
					if (g.activeInHierarchy) g.ActiveChanged(false);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_Components.ToArray()) EndComponent(c);
				Transform parent = go.transform.m_Parent;
				if ((object)parent != null) parent.m_Children.Remove(go.transform);
				foreach (GameObject g in tree) g.m_Destroyed = true;
				s_GameObjects.RemoveAll(g => g.m_Destroyed);
			}
			else if (component is Transform)
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if ((object)component != null)
			{
				MonoBehaviour mb = component as MonoBehaviour;
				if ((object)mb != null) mb.Deactivate();
				EndComponent(component);
				if ((object)component.gameObject != null) component.gameObject.m_Components.Remove(component);
			}
			else target.m_Destroyed = true;
		}

		static void EndComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				if (mb.m_Awoken && !mb.m_Destroyed) Callback(mb, Callbacks(mb.GetType()).OnDestroy);
				StopCoroutines(mb, null);
			}
			c.m_Destroyed = true;
		}

		// Levels

		internal static void RequestLevel(string name, AsyncOperation operation)
		{
			s_PendingLevel = name;
			if (operation != null) s_LevelOperations.Add(operation);
		}

		static void LoadPendingLevel()
		{
			if (s_PendingLevel == null) return;
			string name = s_PendingLevel;
			s_PendingLevel = null;
			foreach (GameObject go in s_GameObjects.ToArray())
				if (!go.m_Destroyed && (object)go.transform.m_Parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
			Application.loadedLevelName = name;
			Debug.Log("[scene] " + name);
			if (SceneLoader != null)
			{
				try { SceneLoader(name); }
				catch (Exception e) { Debug.LogException(e); }
			}
			foreach (AsyncOperation op in s_LevelOperations) op.m_Done = true;
			s_LevelOperations.Clear();
		}

		// Reflection

		internal static CallbackSet Callbacks(Type type)
		{
			CallbackSet set;
			if (s_Callbacks.TryGetValue(type, out set)) return set;
			set = new CallbackSet();
			foreach (FieldInfo f in typeof(CallbackSet).GetFields())
			{
				MethodInfo m = FindMethod(type, f.Name, null, false, false);
				f.SetValue(set, m != null && m.GetParameters().Length == 0 ? m : null);
			}
			s_Callbacks[type] = set;
			return set;
		}

		// The script's own method (private too, inherited too) of that name, taking the value if one is
		// given (or nothing); coroutine methods only when asked.
		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue, bool coroutine)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] all;
			if (!s_Methods.TryGetValue(key, out all))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Members))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
				all = list.ToArray();
				s_Methods[key] = all;
			}
			MethodInfo none = null, one = null, fits = null;
			foreach (MethodInfo m in all)
			{
				if (coroutine && !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; continue; }
				if (one == null) one = m;
				if (fits == null && hasValue && Fits(ps[0].ParameterType, value)) fits = m;
			}
			if (hasValue) return fits ?? none ?? one;
			return none ?? one;
		}

		// A message's value fits a parameter of its type; an int also fits an enum, as Unity converts it.
		static bool Fits(Type parameter, object value)
		{
			if (value == null) return !parameter.IsValueType;
			return parameter.IsInstanceOfType(value) || (parameter.IsEnum && Enum.GetUnderlyingType(parameter) == value.GetType());
		}

		// Calls a script's method; an exception is logged. A coroutine method returns its routine.
		internal static object Call(MonoBehaviour target, MethodInfo method, object[] args)
		{
			try { return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.LogException(e); return null; }
		}

		// A callback; one written as a coroutine (IEnumerator Start ...) runs as one.
		internal static void Callback(MonoBehaviour target, MethodInfo method)
		{
			if (method == null) return;
			IEnumerator routine = Call(target, method, null) as IEnumerator;
			if (routine != null) target.StartCoroutine(routine);
		}

		internal static Type FindComponentType(string name)
		{
			Type found;
			if (s_ComponentTypes.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && !t.IsAbstract && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
				if (found != null) break;
			}
			if (found != null) s_ComponentTypes[name] = found;
			return found;
		}

		// Messages

		// The app goes to the background (true) or comes back (false): OnApplicationPause to the scripts of the active objects.
		public static void ApplicationPause(bool paused)
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				SendMessage(go, "OnApplicationPause", paused, true, SendMessageOptions.DontRequireReceiver);
		}

		// To each script of the object, if active, that has the method; an error if none has it and one is required.
		internal static void SendMessage(GameObject target, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (!target.m_Destroyed && target.activeInHierarchy)
			{
				foreach (Component c in target.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_Destroyed) continue;
					MethodInfo m = FindMethod(mb.GetType(), name, value, hasValue, false);
					if (m == null) continue;
					received = true;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && value != null && !Fits(ps[0].ParameterType, value))
					{
						Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + "\nCalling function " + name + " with the wrong type of parameter (" + value.GetType().Name + ")");
						continue;
					}
					object arg = ps.Length == 1 && ps[0].ParameterType.IsEnum && value != null ? Enum.ToObject(ps[0].ParameterType, value) : value;
					IEnumerator routine = Call(mb, m, ps.Length == 0 ? null : new object[] { arg }) as IEnumerator;
					if (routine != null) mb.StartCoroutine(routine);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.m_Destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner, m_MethodName = methodName };
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Runs the coroutine (an IEnumerator it yields runs first, to its end) up to its next wait.
		static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					co.m_Done = true;
					return;
				}
				if (co.m_Done) return;
				if (!more)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count > 0) continue;
					co.m_Done = true;
					// Those that wait for it go on at once.
					foreach (Coroutine waiting in s_Coroutines.ToArray())
						if (!waiting.m_Done && ReferenceEquals(waiting.m_Wait, co) && waiting.m_ResumeFrame <= Time.frameCount) Advance(waiting);
					return;
				}
				object wait = top.Current;
				if (wait is IEnumerator)
				{
					co.m_Stack.Push((IEnumerator)wait);
					continue;
				}
				co.m_Wait = wait;
				co.m_ResumeFrame = Time.frameCount + 1;
				WaitForSeconds seconds = wait as WaitForSeconds;
				if (seconds != null) co.m_ResumeTime = Time.s_Time + seconds.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			if (Time.frameCount < co.m_ResumeFrame) return false;
			object wait = co.m_Wait;
			if (wait == null) return true;
			if (wait is WaitForSeconds) return Time.s_Time + 1e-6 >= co.m_ResumeTime;
			if (wait is Coroutine) return ((Coroutine)wait).m_Done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is WWW) return ((WWW)wait).isDone;
			return true;
		}

		// The owner's coroutines: those started by that name, or all.
		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in s_Coroutines)
				if (ReferenceEquals(co.m_Owner, owner) && (methodName == null || co.m_MethodName == methodName)) co.m_Done = true;
		}

		// The log

		internal static void Write(string message, string kind)
		{
			lock (s_LogLock)
			{
				Console.WriteLine(kind == "Log" ? message : kind + ": " + message);
				if (LogMessage != null) LogMessage(message, kind);
			}
		}
	}
}
