/*
 * Shows a scrolling list of upcoming cannon types, rebuilt from a hidden template row each time
 * the panel opens. Show builds the rows through SetPanel from the local player's
 * m_nNowUnlockCannonType and the room's cannon range in FishGameCfg. UpdateShow does nothing
 * unless the panel is open; otherwise it plays the unlock on the matching row and closes the panel
 * a second later. At the top of the range it hides the UIGamePanelUnlockGun widget.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGamePanelUnlockInfo : UIPanelBase
{
	public static UIGamePanelUnlockInfo instance;

	private Transform m_trSelfPanel;

	private Button m_btnExit;

	private Button m_btnBlack;

	private Image m_imgNextVip2;

	private ChildList m_CLRMBCount;

	private ScrollRect m_ScrollRectUnlockInfo;

	private RectTransform m_rtrSRUnlockInfoContent;

	private GameObject m_goItemUnlockInfo;

	private List<UnityEngine.GameObject> m_liItemUnlock = new List<GameObject>();

	private void Awake()
	{
		// The first Awake keeps the singleton; later copies leave it.
		if (UIGamePanelUnlockInfo.instance == null)
		{
			UIGamePanelUnlockInfo.instance = this;
		}
		this.m_trSelfPanel = base.transform.FindChild("PanelUnlockInfo");
		Transform trContent = this.m_trSelfPanel.FindChild("PanelContent");
		base.SetSelfAndContent(this.m_trSelfPanel, trContent, UIPanelBase.EmShowType.Shadow, Ease.Linear);
		this.m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
		this.m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
		this.m_ScrollRectUnlockInfo = trContent.FindChild("ScrollViewUnlockInfo").GetComponent<ScrollRect>();
		this.m_btnExit.onClick.AddListener(delegate
		{
			this.OnClick(this.m_btnExit);
		});
		this.m_btnBlack.onClick.AddListener(delegate
		{
			this.OnClick(this.m_btnBlack);
		});
		this.m_rtrSRUnlockInfoContent = this.m_ScrollRectUnlockInfo.content.GetComponent<RectTransform>();
		// Template row: hidden and only ever cloned.
		this.m_goItemUnlockInfo = this.m_rtrSRUnlockInfoContent.GetChild(0).gameObject;
		this.m_goItemUnlockInfo.SetActive(false);
		// The panel starts hidden.
		base.Hide(true);
	}

	private void OnClick(Button btn)
	{
		AudioCtr.instance.PlayKeySound();
		if (btn == this.m_btnExit || btn == this.m_btnBlack)
		{
			base.Hide(true);
		}
	}

	public override void Show()
	{
		// Rows are rebuilt only when opening, so repeated calls do not rebuild an open panel.
		if (!base.ShowState)
		{
			this.SetPanel();
			base.Show();
		}
	}

	public void UpdateShow()
	{
		if (!base.ShowState)
		{
			return;
		}
		int nNowUnlockCannonType = GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].m_nNowUnlockCannonType;
		// Rows map to types by how SetPanel built them. From type 0 the list starts at type 1, so
		// the new type 1 is row 0. From type k it starts at k, so the new type k+1 is row 1.
		if (nNowUnlockCannonType == 1)
		{
			UIGameItemUnlock item = this.m_liItemUnlock[0].GetComponent<UIGameItemUnlock>();
			item.UnLock();
			base.Invoke("DelayHide", 1f);
		}
		else if (nNowUnlockCannonType > 1)
		{
			UIGameItemUnlock item2 = this.m_liItemUnlock[1].GetComponent<UIGameItemUnlock>();
			item2.UnLock();
			base.Invoke("DelayHide", 1f);
			// Reaching the room maximum hides the unlock widget.
			if (nNowUnlockCannonType == FishGameCfg.RoomMaxCannontype_)
			{
				UIGamePanelUnlockGun.instance.Show(false);
			}
		}
	}

	private void DelayHide()
	{
		base.Hide(true);
	}

	private void SetPanel()
	{
		// Old rows are destroyed first, so rows never pile up across openings.
		this.ClearItemList();
		int nNowUnlockCannonType = GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].m_nNowUnlockCannonType;
		if (nNowUnlockCannonType == 0)
		{
			// From type 0, rows run from 1 up to RoomMinCannontype_ + 4, and none is marked
			// current.
			for (int nType = 1; nType < FishGameCfg.RoomMinCannontype_ + 5; nType++)
			{
				GameObject goItem = UnityEngine.Object.Instantiate<GameObject>(this.m_goItemUnlockInfo);
				goItem.transform.SetParent(this.m_goItemUnlockInfo.transform.parent);
				goItem.GetComponent<RectTransform>().localScale = Vector3.one;
				goItem.SetActive(true);
				this.m_liItemUnlock.Add(goItem);
				UIGameItemUnlock item = goItem.GetComponent<UIGameItemUnlock>();
				item.Set(nType, false);
			}
		}
		else if (nNowUnlockCannonType > 0 && nNowUnlockCannonType <= FishGameCfg.RoomMaxCannontype_ - 4)
		{
			// Five rows from the current type, with the first marked current; for example, current
			// 3 gives rows 3 to 7.
			for (int nType = nNowUnlockCannonType; nType < nNowUnlockCannonType + 5; nType++)
			{
				GameObject goItem = UnityEngine.Object.Instantiate<GameObject>(this.m_goItemUnlockInfo);
				goItem.transform.SetParent(this.m_goItemUnlockInfo.transform.parent);
				goItem.GetComponent<RectTransform>().localScale = Vector3.one;
				goItem.SetActive(true);
				this.m_liItemUnlock.Add(goItem);
				UIGameItemUnlock item = goItem.GetComponent<UIGameItemUnlock>();
				item.Set(nType, nType == nNowUnlockCannonType);
			}
		}
		else if (nNowUnlockCannonType > FishGameCfg.RoomMaxCannontype_ - 4 && nNowUnlockCannonType < FishGameCfg.RoomMaxCannontype_)
		{
			// Near the top the list stops at the maximum; with a maximum of 10 and current 8 the
			// rows are 8, 9 and 10.
			for (int nType = nNowUnlockCannonType; nType <= FishGameCfg.RoomMaxCannontype_; nType++)
			{
				GameObject goItem = UnityEngine.Object.Instantiate<GameObject>(this.m_goItemUnlockInfo);
				goItem.transform.SetParent(this.m_goItemUnlockInfo.transform.parent);
				goItem.GetComponent<RectTransform>().localScale = Vector3.one;
				goItem.SetActive(true);
				this.m_liItemUnlock.Add(goItem);
				UIGameItemUnlock item = goItem.GetComponent<UIGameItemUnlock>();
				item.Set(nType, nType == nNowUnlockCannonType);
			}
		}
		else
		{
			// At or past the maximum, or below 0, no rows are built and the unlock widget is
			// hidden.
			UIGamePanelUnlockGun.instance.Show(false);
		}
	}

	private void ClearItemList()
	{
		if (this.m_liItemUnlock != null)
		{
			foreach (GameObject gameObject in this.m_liItemUnlock)
			{
				if (gameObject)
				{
					// Object.Destroy removes the row at the end of the frame, so the list is
					// cleared right away to drop the references.
					UnityEngine.Object.Destroy(gameObject);
				}
			}
			this.m_liItemUnlock.Clear();
		}
	}
}
