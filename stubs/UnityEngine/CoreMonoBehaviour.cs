// Stand-in for Unity's MonoBehaviour with its coroutines (IEnumerator, WaitForSeconds(Realtime), WaitForEndOfFrame, AsyncOperation,
// nested IEnumerator, Coroutine) and Invoke timers, and for the script attributes the game uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Core.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Core.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Core.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Core.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Core.FindMethod(GetType(), methodName, 1);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!m_GameObject.Live) return Core.StartCoroutine(this, null, methodName);
			IEnumerator routine = Core.Call(this, m, m.GetParameters().Length == 1 ? new object[] { value } : null) as IEnumerator;
			return routine != null ? Core.StartCoroutine(this, routine, methodName) : null;
		}

		public void StopCoroutine(string methodName) { Core.StopCoroutines(this, null, methodName); }
	}

	public class YieldInstruction { }

	public class TimedYield : YieldInstruction { internal float m_Seconds; }

	public sealed class WaitForSeconds : TimedYield
	{
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	// The stand-in's time has no scale, so real time and game time run alike.
	public sealed class WaitForSecondsRealtime : TimedYield
	{
		public WaitForSecondsRealtime(float time) { m_Seconds = time; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal IEnumerator m_Root;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_WaitFrame, m_WaitEnd;
		internal double m_WaitUntil;
		internal bool m_Done;

		internal void Finish() { m_Done = true; m_Stack.Clear(); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int m_Scene;
		internal float m_Progress;
		internal bool m_Done;

		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Progress; } }
		public bool allowSceneActivation { get; set; } = true;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The item name passed here is dropped and no menuItem is kept in this stub, unlike Unity's
	/// ContextMenu, which stores it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	/// <summary>
	/// The menu name passed here is dropped and nothing is stored in this stub, unlike Unity's
	/// AddComponentMenu, which keeps it as componentMenu.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	internal sealed class Invocation
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal MethodInfo m_Method;
		internal double m_Next;
		internal float m_Rate;
		internal bool m_Cancelled;
	}

	internal static partial class Core
	{
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> Invokes = new List<Invocation>();
		internal static int EndSerial;

		// ---- coroutines: run at once to the first yield, then resumed after Update (or at the end of the frame) ----

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
		{
			if (b.m_Destroyed || !b.m_GameObject.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			Coroutine co = new Coroutine { m_Owner = b, m_Name = name, m_Root = routine };
			co.m_Stack.Push(routine);
			Coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.Finish(); return; }
				if (co.m_Done) return;
				if (!more)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { co.Finish(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.m_Stack.Push((IEnumerator)y); continue; }
				co.m_Wait = y;
				co.m_WaitFrame = Time.s_Frame;
				co.m_WaitEnd = EndSerial;
				if (y is TimedYield) co.m_WaitUntil = Time.s_Time + ((TimedYield)y).m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame && EndSerial > co.m_WaitEnd;
			if (endOfFrame) return false;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (Time.s_Frame <= co.m_WaitFrame) return false;
			if (w is TimedYield) return Time.s_Time >= co.m_WaitUntil - 1e-5;
			if (w is AsyncOperation) return ((AsyncOperation)w).m_Done;
			return true;
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			if (endOfFrame) EndSerial++;
			foreach (Coroutine co in Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.Live) { co.Finish(); continue; }
				if (Ready(co, endOfFrame)) Advance(co);
			}
			Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void StopCoroutines(MonoBehaviour b, IEnumerator routine, string name)
		{
			foreach (Coroutine co in Coroutines)
				if (co.m_Owner == (object)b && (routine == null || co.m_Root == routine) && (name == null || co.m_Name == name)) co.Finish();
		}

		// ---- Invoke / InvokeRepeating: by method name, on game time; they end with CancelInvoke or Destroy ----

		internal static void AddInvoke(MonoBehaviour b, string name, float time, float rate)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m == null) { Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called."); return; }
			Invokes.Add(new Invocation { m_Owner = b, m_Name = name, m_Method = m, m_Next = Time.s_Time + time, m_Rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour b, string name)
		{
			foreach (Invocation i in Invokes)
				if (i.m_Owner == (object)b && (name == null || i.m_Name == name)) i.m_Cancelled = true;
		}

		internal static void RunInvokes()
		{
			foreach (Invocation i in Invokes.ToArray())
			{
				for (int n = 0; n < 10 && !i.m_Cancelled && !i.m_Owner.m_Destroyed && Time.s_Time >= i.m_Next - 1e-5; n++)
				{
					if (i.m_Rate < 0f) i.m_Cancelled = true; else i.m_Next += Math.Max(i.m_Rate, 0.001f);
					Call(i.m_Owner, i.m_Method, null);
				}
				if (i.m_Owner.m_Destroyed) i.m_Cancelled = true;
			}
			Invokes.RemoveAll(i => i.m_Cancelled);
		}
	}
}
