// Stand-in for UnityEngine.Events (UnityEvent, UnityAction): runtime listeners only, called in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> m_Calls = new List<Delegate>();

		public void RemoveAllListeners() { m_Calls.Clear(); }

		protected void Add(Delegate call) { if (call != null) m_Calls.Add(call); }
		protected Delegate[] Calls() { return m_Calls.ToArray(); }
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		/// <summary>
		/// Listeners whose target object has been destroyed are still called here, whereas Unity
		/// skips them.
		/// </summary>
		public void Invoke() { foreach (Delegate c in Calls()) ((UnityAction)c)(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void Invoke(T0 arg0) { foreach (Delegate c in Calls()) ((UnityAction<T0>)c)(arg0); }
	}
}
