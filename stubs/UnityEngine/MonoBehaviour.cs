// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts. The frame loop (Engine) calls
// their Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable and OnDestroy by reflection; they
// run coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_EnableCalled;
		// Enabled (or added) during a frame's update passes: it first runs in the next frame.
		internal int m_FirstFrame;

		// The object became active in the hierarchy, or the script was added to an active object.
		internal void Activate()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				Engine.Callback(this, Engine.Callbacks(GetType()).Awake);
				if (m_Destroyed || !gameObject.activeInHierarchy) return;
			}
			if (enabled) SetEnableCalled(true);
		}

		// The object became inactive: OnDisable, and its coroutines end.
		internal void Deactivate()
		{
			SetEnableCalled(false);
			Engine.StopCoroutines(this, null);
		}

		internal override void EnabledChanged()
		{
			if (m_Destroyed || !m_Awoken || (object)gameObject == null || !gameObject.activeInHierarchy) return;
			SetEnableCalled(enabled);
		}

		// OnEnable or OnDisable, when the script's state changes.
		void SetEnableCalled(bool on)
		{
			if (m_EnableCalled == on) return;
			m_EnableCalled = on;
			if (on && Engine.InUpdatePasses) m_FirstFrame = Time.frameCount + 1;
			Engine.CallbackSet callbacks = Engine.Callbacks(GetType());
			Engine.Callback(this, on ? callbacks.OnEnable : callbacks.OnDisable);
		}

		internal override void OnCloned()
		{
			m_Awoken = m_Started = m_EnableCalled = false;
			m_FirstFrame = 0;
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
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
	}
}
