// Stand-in for the controls and layout of Unity UI (UnityEngine.UI Selectable, Button, Toggle, ToggleGroup, InputField,
// ScrollRect, Scrollbar, GridLayoutGroup, CanvasScaler): state and events only, nothing drawn or laid out.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public virtual bool IsInteractable() { return interactable; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		// As Unity's Button.Press: only an active, enabled and interactable button fires onClick.
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }

		bool m_IsOn;
		ToggleGroup m_Group;

		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null) m_Group.m_Toggles.Remove(this);
				m_Group = value;
				if (m_Group != null) { m_Group.m_Toggles.Add(this); if (m_IsOn) m_Group.NotifyToggleOn(this); }
			}
		}

		// A change calls onValueChanged; turning one on turns the others of its group off; a group that does not
		// allow switch-off keeps its last toggle on.
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				if (!value && m_Group != null && !m_Group.allowSwitchOff && !m_Group.AnyOtherOn(this)) return;
				m_IsOn = value;
				if (value && m_Group != null) m_Group.NotifyToggleOn(this);
				onValueChanged.Invoke(m_IsOn);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) isOn = !isOn;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> m_Toggles = new List<Toggle>();

		public bool allowSwitchOff { get; set; }

		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in m_Toggles.ToArray()) if (t != toggle) t.isOn = false;
		}

		internal bool AnyOtherOn(Toggle toggle) { return m_Toggles.Exists(t => t != toggle && t.isOn); }
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }

		string m_Text = "";

		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

		public string text
		{
			get { return m_Text; }
			set { value = value ?? ""; if (m_Text == value) return; m_Text = value; onValueChanged.Invoke(m_Text); }
		}
	}

	public class Scrollbar : Selectable { }

	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		Vector2 m_Position = new Vector2(0f, 1f);
		RectTransform m_Content;

		// Unset, it is the scroll view's Viewport/Content child (made blank when missing, as the scene would hold it).
		public RectTransform content
		{
			get { if (m_Content == null && gameObject != null) m_Content = transform.Find("Viewport/Content") as RectTransform; return m_Content; }
			set { m_Content = value; }
		}
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public Scrollbar verticalScrollbar { get; set; }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

		// (0,0) is bottom left, (0,1) top left (the start) as in Unity; a change calls onValueChanged.
		public Vector2 normalizedPosition
		{
			get { return m_Position; }
			set { if (m_Position == value) return; m_Position = value; onValueChanged.Invoke(value); }
		}

		// The stand-in's content has no inertia, so there is no velocity to stop.
		public void StopMovement() { }
	}

	public abstract class LayoutGroup : UIBehaviour { }

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; } = Vector2.zero;
	}

	public class CanvasScaler : UIBehaviour
	{
		public float matchWidthOrHeight { get; set; }
	}
}
