// Stand-in for UnityEngine.EventSystems: the pointer handler interfaces, event data, EventSystem (its raycast sees the
// object the engine driver last clicked, during that click's frame), EventTrigger, UIBehaviour and the input modules.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public GameObject pointerPress { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_Systems = new List<EventSystem>();
		internal static GameObject s_Pointed;

		public static EventSystem current
		{
			get { return s_Systems.Count > 0 ? s_Systems[0] : null; }
			set { s_Systems.Remove(value); if (value != null) s_Systems.Insert(0, value); }
		}

		void OnEnable() { if (!s_Systems.Contains(this)) s_Systems.Add(this); }
		void OnDisable() { s_Systems.Remove(this); }

		public void RaycastAll(PointerEventData eventDataCurrent, List<RaycastResult> raycastResults)
		{
			// Unlike Unity's raycasters, this ignores the pointer data and adds only the live
			// object Engine.Click last pointed at, if any.
			if (s_Pointed != null && s_Pointed.Live) raycastResults.Add(new RaycastResult { gameObject = s_Pointed });
		}
	}

	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		/// <summary>
		/// These handlers are empty here, while Unity's EventTrigger runs the callbacks of its
		/// matching trigger entries.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerClick(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
	}

	public abstract class BaseInputModule : UIBehaviour { }

	public class StandaloneInputModule : BaseInputModule
	{
		public bool forceModuleActive { get; set; }
	}

	public class TouchInputModule : BaseInputModule
	{
		public bool forceModuleActive { get; set; }
	}
}
