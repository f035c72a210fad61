// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts. The frame loop (Engine) calls
// their Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable and OnDestroy by reflection; they
// run coroutines and timed calls (Invoke).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_EnableCalled;

		// The object became active in the hierarchy, or the script was added to an active object.
		internal void Activate()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				Engine.Callback(this, Engine.Callbacks(GetType()).Awake);
				if (m_Destroyed || !gameObject.activeInHierarchy) return;
			}
			if (enabled && !m_EnableCalled)
			{
				m_EnableCalled = true;
				Engine.Callback(this, Engine.Callbacks(GetType()).OnEnable);
			}
		}

		// The object became inactive: OnDisable, and its coroutines end.
		internal void Deactivate()
		{
			if (m_EnableCalled)
			{
				m_EnableCalled = false;
				Engine.Callback(this, Engine.Callbacks(GetType()).OnDisable);
			}
			Engine.StopCoroutines(this, null, null);
		}

		internal override void EnabledChanged()
		{
			if (m_Destroyed || !m_Awoken || (object)gameObject == null || !gameObject.activeInHierarchy) return;
			if (enabled && !m_EnableCalled)
			{
				m_EnableCalled = true;
				Engine.Callback(this, Engine.Callbacks(GetType()).OnEnable);
			}
			else if (!enabled && m_EnableCalled)
			{
				m_EnableCalled = false;
				Engine.Callback(this, Engine.Callbacks(GetType()).OnDisable);
			}
		}

		internal override void OnCloned()
		{
			m_Awoken = m_Started = m_EnableCalled = false;
		}

		// Coroutines

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value, value != null, true);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)Engine.Call(this, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}

		// Only coroutines that were started by this name.
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName, null); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, null, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null, null); }

		// Timed calls of a method without arguments, in game time

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
