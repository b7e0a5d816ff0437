/*
 * Snaps a ScrollRect whose content is laid out by a GridLayoutGroup so that one item sits exactly
 * at the origin. Pressing kills any running snap tween. Releasing picks the nearest active item
 * and tweens the content onto it with DOTween. MoveToNext steps one item forward or back from the
 * last chosen index instead of from the drag position. The chosen index is shared state between
 * the two paths. The three optional callbacks fire on press, when the index is chosen, and when
 * the tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.EventSystems;

public class FocusScrollViewHelp : EventTrigger
{	
	/// <summary>
	/// Awake reads the ScrollRect from this object and the GridLayoutGroup from its content, so
	/// both must exist before any pointer event.
	/// </summary>
	private ScrollRect m_ScrollRect;
	private RectTransform m_rtrContent;
	private GridLayoutGroup m_GridLayoutGroup;
	private Vector3 m_v3CurPos = Vector3.zero;
	private Vector3 m_v3TarPos = Vector3.zero;
	private bool m_bScrollState;
	/// <summary>
	/// The last index picked by a snap or a step. MoveToNext counts from this value, so it must
	/// agree with where the content actually rests.
	/// </summary>
	private int m_iItemID;
	/// <summary>
	/// Kept so that a new press or step can kill the running tween.
	/// </summary>
	private Tween m_twCurMove;
	
	private Action AcStartCallBack;
	private Action<int> AcItemIDCallBack;
	private Action<int> AcDoneCallBack;
	
	void Awake()
	{
		m_ScrollRect = transform.GetComponent<ScrollRect>();
		m_rtrContent = m_ScrollRect.content.GetComponent<RectTransform>();
		m_GridLayoutGroup = m_rtrContent.GetComponent<GridLayoutGroup>();
	}
	
	/// <summary>
	/// Only active children are counted, matching the layout group, which skips inactive children
	/// when placing cells.
	/// </summary>
	private int GetItemCount()
	{
		int iCount = 0;
		for (int i=0; i<m_rtrContent.childCount; i++) {
			GameObject go = m_rtrContent.GetChild (i).gameObject;
			if(go.activeSelf)
			{
				iCount++;
			}
		}
		
		return iCount;
	}
	
	public override void OnPointerDown(PointerEventData eventData)
	{
		// Kill(false) stops the tween without completing it, so its OnComplete callback and the
		// done callback do not fire for an interrupted snap.
		StopScroll ();
		if (AcStartCallBack != null) {
			AcStartCallBack();
		}
	}
	
	public override void OnPointerUp(PointerEventData eventData)
	{
		m_bScrollState = CalTargetPos ();
		if (m_bScrollState) {
			m_bScrollState = false;
			
			// Stops the ScrollRect's inertia so it does not keep moving the content while the
			// tween does.
			m_ScrollRect.StopMovement ();
			m_v3CurPos = m_rtrContent.anchoredPosition;
			m_twCurMove = m_rtrContent.DOAnchorPos (m_v3TarPos, 0.5f).SetEase(Ease.OutBack).OnComplete(OnTweenDone);
		}	
	}
	
	private void OnTweenDone()
	{
		if (AcDoneCallBack != null) {
			AcDoneCallBack(m_iItemID);
		}
	}
	
	private void StopScroll()
	{
		m_bScrollState = false;
		if(m_twCurMove != null)
		{
			m_twCurMove.Kill(false);
		}
	}
	
	public void SetCallBack(Action AcStartCallBack, Action<int> AcItemIDCallBack, Action<int> AcDoneCallBack)
	{
		this.AcStartCallBack = AcStartCallBack;
		this.AcItemIDCallBack = AcItemIDCallBack;
		this.AcDoneCallBack = AcDoneCallBack;
	}
	
	/// <summary>
	/// If both axes are enabled, horizontal wins. The sign is -1 for horizontal because later items
	/// are reached by moving the content toward negative x, and +1 for vertical, where they are
	/// reached toward positive y.
	/// </summary>
	private bool CalTargetPos()
	{
		int iCount = GetItemCount ();
		m_v3CurPos = m_rtrContent.anchoredPosition;
		float fanchoredPosition = 0;
		float fTarget = 0;
		if(m_ScrollRect.horizontal)
		{
			fanchoredPosition = m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x;
			GetNearest (iCount, fanchoredPosition, -1, ref m_iItemID, ref fTarget);
			m_v3TarPos = m_v3CurPos;
			m_v3TarPos.x = fTarget;
		}
		else if(m_ScrollRect.vertical)
		{
			fanchoredPosition = m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y;
			GetNearest (iCount, fanchoredPosition, 1, ref m_iItemID , ref fTarget);
			m_v3TarPos = m_v3CurPos;
			m_v3TarPos.y = fTarget;
		}
		else
		{
			m_bScrollState = false;
			return false;
		}
		
		if (AcItemIDCallBack != null) {
			AcItemIDCallBack(m_iItemID);
		}
		return true;
	}
	
	/// <summary>
	/// Example: cell 180 plus spacing 20 gives a unit of 200. With x = -330 and 3 items, the
	/// distances are 330, 130 and 70, so item 2 wins with target -400. Because it is the last item,
	/// 0.2 is added, giving -399.8. On ties, the lower index is kept. With zero items, iItemID
	/// keeps its old value.
	/// </summary>
	private void GetNearest(int iItemCount, float fItemUnit, int iSign, ref int iItemID, ref float fTarget)
	{
		float fTargetTemp = 0;
		float fCurPos = m_ScrollRect.horizontal ? m_v3CurPos.x : m_v3CurPos.y;
		for (int i=0; i<iItemCount; i++) {
			float fAbs = Mathf.Abs(fCurPos - i*iSign*fItemUnit);
			if(i == 0)
			{
				fTargetTemp = fAbs;
				iItemID = 0;
			}
			else
			{
				if(fAbs < fTargetTemp)
				{
					fTargetTemp = fAbs;
					iItemID = i;
				}
			}
		}
		fTarget = iItemID*iSign*fItemUnit;
		if(iItemCount > 1 && iItemID == 0)
		{
			fTarget += iSign*0.2f;
		}
		else if(iItemCount > 1 && iItemID == (iItemCount-1))
		{
			fTarget += -iSign*0.2f;
		}
	}
	
	/// <summary>
	/// If there is nowhere to step, the item-ID callback still fires, but with the unchanged index
	/// and no tween.
	/// </summary>
	public void MoveToNext(bool bNext)
	{
		int iCount = GetItemCount ();
		m_v3CurPos = m_rtrContent.anchoredPosition;
		float fanchoredPosition = 0;
		float fTarget = 0;
		if(m_ScrollRect.horizontal)
		{
			m_bScrollState = true;
			fanchoredPosition = m_GridLayoutGroup.cellSize.x + m_GridLayoutGroup.spacing.x;
			m_bScrollState = GetNextOrBefore(bNext, iCount, fanchoredPosition, -1, ref m_iItemID, ref fTarget);
			m_v3TarPos = m_v3CurPos;
			m_v3TarPos.x = fTarget;
		}
		else if(m_ScrollRect.vertical)
		{
			fanchoredPosition = m_GridLayoutGroup.cellSize.y + m_GridLayoutGroup.spacing.y;
			m_bScrollState = GetNextOrBefore(bNext, iCount, fanchoredPosition, 1, ref m_iItemID , ref fTarget);
			m_v3TarPos = m_v3CurPos;
			m_v3TarPos.y = fTarget;
		}
		else
		{
			m_bScrollState = false;
			return;
		}
		
		if (AcItemIDCallBack != null) {
			AcItemIDCallBack(m_iItemID);
		}
		
		if (m_bScrollState) {
			StopScroll();
			
			m_v3CurPos = m_rtrContent.anchoredPosition;
			m_twCurMove = m_rtrContent.DOAnchorPos (m_v3TarPos, 0.75f).SetEase(Ease.OutBack).OnComplete(OnTweenDone);
		}	
	}
	
	/// <summary>
	/// Example: with 3 items at index 1 and a unit of 200 horizontally, stepping forward gives
	/// index 2 and target -400 + 0.2. Stepping back from index 0, or forward from the last item,
	/// returns false and leaves the index unchanged.
	/// </summary>
	private bool GetNextOrBefore(bool bNext, int iItemCount, float fItemUnit, int iSign, ref int iItemID, ref float fTarget)
	{
		if (bNext) {
			if(iItemID < 0 || (iItemID+1) >= iItemCount)
				return false;
			
			iItemID++;
		}
		else {
			if(iItemID < 1)
				return false;
			
			iItemID--;
		}
		
		fTarget = iItemID*iSign*fItemUnit;
		if(iItemCount > 1 && iItemID == 0)
		{
			fTarget += iSign*0.2f;
		}
		else if(iItemCount > 1 && iItemID == (iItemCount-1))
		{
			fTarget += -iSign*0.2f;
		}
		
		return true;
	}
}
