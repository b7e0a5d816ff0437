/*
 * Sits beside a ScrollRect and reports when a drag leaves the content resting at an edge. Each
 * value change is recorded with its time, OnEndDrag arms a check, and Update then fires the
 * matching edge callback with the tag object once the value has stayed still for more than 0.1
 * seconds. Each setter calls CheckInit itself and returns the instance for chaining. Setting
 * up/down callbacks selects vertical checks and setting left/right callbacks selects horizontal
 * ones, and the last of these calls decides which applies.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


	public class UIScrollRectValueChangeHelp<T> : EventTrigger
	{
		enum EmScrollDir
		{
			Horizontal = 0,//水平滚动
			Vertical = 1,//垂直滚动
		}

		private bool m_bInited = false;

		private T m_t;

		private Scrollbar m_Scrollbar;

		private Action<T> AcScrollDownEndCallBack;
		private Action<T> AcScrollUpEndCallBack;
		private Action<T> AcScrollLeftEndCallBack;
		private Action<T> AcScrollRightEndCallBack;
		private Action<T, Vector2> AcScrollValueChangeCallBack;

		EmScrollDir m_emScrollDir = EmScrollDir.Vertical;

		/// <summary>
		/// Starts at the centre so that no edge test passes before the first value change.
		/// </summary>
		private Vector2 m_v2ScrollValue = Vector2.one * 0.5f;

		private float m_fLastChangeTime;
		private float m_fChangeDelta = 0.1f;

		private bool m_bHasCallBack;

		private bool m_bEndChange;

		private bool m_bStartCheck;

		void Awake ()
		{
			CheckInit ();
		}

		private void CheckInit()
		{
			// The flag ensures the value-changed listener is added only once, whether Awake or a
			// setter runs first.
			if (m_bInited)
				return;
			m_bInited = true;
			ScrollRect scrollrect = transform.GetComponent<ScrollRect> ();
			m_Scrollbar = scrollrect.verticalScrollbar;
			scrollrect.onValueChanged.AddListener (OnScrollValueChanged);
		}


		public UIScrollRectValueChangeHelp<T> SetTag(T t)
		{
			CheckInit ();
			m_t = t;
			return this;
		}


		public UIScrollRectValueChangeHelp<T> SetScrollUpDownEndCallBack(Action<T> AcScrollUpEndCallBack,Action<T> AcScrollDownEndCallBack)
		{
			CheckInit ();
			m_emScrollDir = EmScrollDir.Vertical;
			this.AcScrollDownEndCallBack = AcScrollDownEndCallBack;
			this.AcScrollUpEndCallBack = AcScrollUpEndCallBack;
			return this;
		}

		public UIScrollRectValueChangeHelp<T> SetScrollLeftRightEndCallBack(Action<T> AcScrollLeftEndCallBack,Action<T> AcScrollRightEndCallBack)
		{
			CheckInit ();
			m_emScrollDir = EmScrollDir.Horizontal;
			this.AcScrollLeftEndCallBack = AcScrollLeftEndCallBack;
			this.AcScrollRightEndCallBack = AcScrollRightEndCallBack;
			return this;
		}

		public UIScrollRectValueChangeHelp<T> SetScrollValueChangeCallBack(Action<T,Vector2> AcScrollValueChangeCallBack)
		{
			CheckInit ();
			this.AcScrollValueChangeCallBack = AcScrollValueChangeCallBack;
			return this;
		}

		private void OnScrollValueChanged(Vector2 v2Value)
		{
			if (AcScrollValueChangeCallBack != null)
			{
				AcScrollValueChangeCallBack (m_t, v2Value);
			}
			m_v2ScrollValue = v2Value;
			// Any new movement re-arms the edge callbacks and restarts the settle timer.
			m_bHasCallBack = false;
			m_fLastChangeTime = Time.time;
		
		}


		// Update is called once per frame
		void Update ()
		{
			
			if (!m_bStartCheck)
				return;

			// With the 0.1-second window, a value last changed at time 5.00 counts as settled in
			// any frame after 5.10.
			m_bEndChange = EndChanged ();

			if (m_emScrollDir == EmScrollDir.Vertical) {
				// A y value below 0.01 means the bottom edge and above 0.99 the top; the
				// horizontal branch uses x the same way for left and right.
				if (!m_bHasCallBack && m_v2ScrollValue.y < 0.01f && m_bEndChange) {
					m_bHasCallBack = true;
					m_bStartCheck = false;
					if (AcScrollDownEndCallBack != null) {
						AcScrollDownEndCallBack (m_t);
					}
					return;
				}
		
				if (!m_bHasCallBack && m_v2ScrollValue.y > 0.99f && m_bEndChange) {
					m_bHasCallBack = true;
					m_bStartCheck = false;
					if (AcScrollUpEndCallBack != null) {
						AcScrollUpEndCallBack (m_t);
					}
					return;
				}

			} else {

				if (!m_bHasCallBack && m_v2ScrollValue.x < 0.01f && m_bEndChange) {
					m_bHasCallBack = true;
					m_bStartCheck = false;
					if (AcScrollLeftEndCallBack != null) {
						AcScrollLeftEndCallBack (m_t);
					}
					return;
				}


				if (!m_bHasCallBack && m_v2ScrollValue.x > 0.99f && m_bEndChange) {
					m_bHasCallBack = true;
					m_bStartCheck = false;
					if (AcScrollRightEndCallBack != null) {
						AcScrollRightEndCallBack (m_t);
					}
					return;
				}
			}

			// A drag that settles away from both edges disarms the check until the next drag ends.
			if (m_bEndChange) {
				m_bStartCheck = false;
			}
		}

		bool EndChanged()
		{
			if ((Time.time - m_fLastChangeTime) > m_fChangeDelta)
				return true;
			return false;
		}

		public override void OnEndDrag (PointerEventData eventData)
		{
			// Edge checks start only after the user releases a drag, so scrolling without a drag
			// does not arm them.
			m_bStartCheck = true;
		}

	}
