/*
 * Drives a slide-out cannon-unlock popup: a toggle button slides a panel in and out with DOTween,
 * and a fill bar shows diamonds collected against the cost of the next cannon type. Game code
 * pushes the current type and diamond count through UpdateNowCannonType. It refreshes the texts
 * from FishGameCfg and then calls CheckLvUpCannontype, which switches between the reward view and
 * the diamond-progress view and opens the popup. An Invoke-based AutoHide closes it after
 * m_fAutoHideTime unless the diamonds suffice, in which case it stays open with the unlock tip
 * shown. UnlockSuc plays a coin burst and sound and schedules a close.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIGamePanelUnlockGun : MonoBehaviour
{
	public long m_lNowDiamond
	{
		get;
		set;
	}

	public int m_nNextDiamond
	{
		get;
		set;
	}

	public int m_nUnlockAward
	{
		get;
		set;
	}

	public int m_nNextCoinCost
	{
		get;
		set;
	}

	/// <summary>
	/// Unlike the other panels, this assigns the static instance on every Awake, so the latest
	/// instance wins. It caches the popup parts and leaves the whole panel, the popup and its inner
	/// content inactive.
	/// </summary>
	private void Awake()
	{
		UIGamePanelUnlockGun.instance = this;
		this.m_trPanelParent = base.transform.FindChild("PanelUnlockParent");
		this.m_goPanelParent = this.m_trPanelParent.gameObject;
		this.m_goPopupParent = this.m_trPanelParent.FindChild("popupParent").gameObject;
		this.m_btnPanelContantShow = this.m_trPanelParent.FindChild("BtnPanelContantShow").GetComponent<Button>();
		this.m_goHideParent = this.m_goPopupParent.transform.FindChild("HideParent").gameObject;
		this.m_btnUnlockGun = this.m_goHideParent.transform.FindChild("PanelPresent").FindChild("ButtonUnlockAlready").GetComponent<Button>();
		this.m_btnUnlockCheck = this.m_goHideParent.transform.FindChild("PanelDiamond").FindChild("ButtonChek").GetComponent<Button>();
		this.m_btnPanelContantShow.onClick.AddListener(delegate
		{
			this.OnClick(this.m_btnPanelContantShow);
		});
		this.m_goHideParent.SetActive(false);
		this.m_sNowDiamond = this.m_goHideParent.transform.FindChild("PanelDiamond").FindChild("TextNowDiamond").GetComponent<Text>();
		this.m_sNextCannontypeCost = this.m_goHideParent.transform.FindChild("UnlockGunInfoParent").FindChild("TextNextCannontype").GetComponent<Text>();
		this.m_sUnlockPresent = this.m_goHideParent.transform.FindChild("PanelPresent").FindChild("TextPresent").GetComponent<Text>();
		this.m_goPanelPresent = this.m_goHideParent.transform.FindChild("PanelPresent").gameObject;
		this.m_goPanelDiamond = this.m_goHideParent.transform.FindChild("PanelDiamond").gameObject;
		this.m_DiamondRate = this.m_goHideParent.transform.FindChild("PanelDiamond").FindChild("ImageDiamondRate").GetComponent<Image>();
		this.m_goUnlockTip = this.m_goPopupParent.transform.FindChild("ImageAni").gameObject;
		this.m_goUnlockTip.SetActive(false);
		this.m_trCoinShowPos = this.m_goPopupParent.transform.FindChild("PosCoinShow");
		this.m_goPopupParent.SetActive(false);
		this.m_goPanelParent.SetActive(false);
		// Both buttons route to OnClickOther, which tells them apart by GameObject.
		CustomEventTrigger.Get(this.m_btnUnlockGun.gameObject, 2f).onClick += new CustomEventTrigger.VoidDelegate(this.OnClickOther);
		CustomEventTrigger.Get(this.m_btnUnlockCheck.gameObject, 0f).onClick += new CustomEventTrigger.VoidDelegate(this.OnClickOther);
	}

	/// <summary>
	/// Defaults shown until UpdateNowCannonType runs. Start runs after Awake but before the first
	/// frame, so values pushed in between would be replaced here.
	/// </summary>
	private void Start()
	{
		this.m_lNowDiamond = 0L;
		this.m_nNextDiamond = 0;
		this.m_nUnlockAward = 100;
		this.m_nNextCoinCost = 8;
		this.m_sNowDiamond.text = this.m_lNowDiamond + "/" + this.m_nNextDiamond;
		this.m_sUnlockPresent.text = this.m_nUnlockAward.ToString();
		this.m_sNextCannontypeCost.text = this.m_nNextCoinCost.ToString();
	}

	/// <summary>
	/// Both buttons first run AcGuideCallBack when it is set, so a guide step advances before the
	/// click's own action.
	/// </summary>
	private void OnClickOther(GameObject btn)
	{
		AudioCtr.instance.PlayKeySound();
		if (btn == this.m_btnUnlockGun.gameObject)
		{
			if (this.AcGuideCallBack != null)
			{
				this.AcGuideCallBack();
			}
			GameLogic.instance.ClientUnlockCannon();
			DataeyeStatistic.Record("游戏-主界面-解锁炮");
		}
		else if (btn == this.m_btnUnlockCheck.gameObject)
		{
			if (this.AcGuideCallBack != null)
			{
				this.AcGuideCallBack();
			}
			DataeyeStatistic.Record("游戏-主界面-解锁炮信息");
			UIGamePanelUnlockInfo.instance.Show();
		}
	}

	/// <summary>
	/// Only the toggle button is handled; it flips the popup using the recorded
	/// m_bCurrentShowState.
	/// </summary>
	private void OnClick(Button btn)
	{
		AudioCtr.instance.PlayKeySound();
		if (btn != this.m_btnPanelContantShow)
		{
			return;
		}
		DataeyeStatistic.Record("游戏-主界面-抽奖按钮");
		this.ShowPanel(!this.m_bCurrentShowState);
	}

	/// <summary>
	/// Any pending AutoHide is cancelled first, so each call starts without a running timer.
	/// Showing kills running tweens on the popup, slides it to m_v3MoveShowPos over 0.25 s, and
	/// arms AutoHide only while the bar is below full. Hiding slides to m_v3MoveHidePos and
	/// deactivates on completion, but only when the bar is below full. With a full bar the popup
	/// stays in place and only the guide is hidden.
	/// </summary>
	public void ShowPanel(bool bShow)
	{
		base.CancelInvoke("AutoHide");
		if (bShow)
		{
			this.m_goHideParent.SetActive(true);
			this.m_goPopupParent.SetActive(true);
			this.m_goPopupParent.GetComponent<RectTransform>().DOKill(false);
			this.m_goPopupParent.GetComponent<RectTransform>().DOAnchorPos(this.m_v3MoveShowPos, 0.25f, false).OnComplete(delegate
			{
				this.OnMoveDone(bShow);
			});
			if (this.m_DiamondRate.fillAmount < 1f)
			{
				base.Invoke("AutoHide", this.m_fAutoHideTime);
			}
		}
		else
		{
			if (this.m_DiamondRate.fillAmount < 1f)
			{
				this.m_goPopupParent.GetComponent<RectTransform>().DOAnchorPos(this.m_v3MoveHidePos, 0.25f, false).OnComplete(delegate
				{
					this.OnMoveDone(bShow);
				});
			}
			UIPublicPanelXSYD.instance2.HideGuideType2_UnlockGun();
		}
		// Recorded at once rather than when the slide ends, so the toggle button reads the
		// requested state.
		this.m_bCurrentShowState = bShow;
	}

	/// <summary>
	/// Hide completion deactivates both parents; show completion raises the unlock guide only when
	/// the unlock tip is visible.
	/// </summary>
	private void OnMoveDone(bool bShow)
	{
		if (!bShow)
		{
			this.m_goHideParent.SetActive(false);
			this.m_goPopupParent.SetActive(false);
		}
		else
		{
			this.m_goHideParent.SetActive(true);
			if (this.IfCanUnlock())
			{
				UIPublicPanelXSYD.instance2.ShowGuideType2_UnlockGun();
			}
		}
	}

	private void AutoHide()
	{
		this.ShowPanel(false);
	}

	/// <summary>
	/// Restarts the AutoHide countdown from m_fAutoHideTime.
	/// </summary>
	private void ResetTimeInvoke()
	{
		base.CancelInvoke("AutoHide");
		base.Invoke("AutoHide", this.m_fAutoHideTime);
	}

	/// <summary>
	/// True only while the unlock tip object exists and is active, which CheckLvUpCannontype sets
	/// once diamonds reach the cost.
	/// </summary>
	public bool IfCanUnlock()
	{
		return this.m_goUnlockTip && this.m_goUnlockTip.activeSelf;
	}

	public void Unlock()
	{
		GameLogic.instance.ClientUnlockCannon();
	}

	/// <summary>
	/// Only logs when FishGameCfg has no type after nNowtype. The fill uses m_lNowDiamond, so
	/// UpdateNowCannonType must store the diamonds first. For example, 30 of 100 gives 0.3, and a
	/// cost of 0 or less counts as full.
	/// </summary>
	private void CheckLvUpCannontype(int nNowtype, long lNowdiamond, bool bIsAdd)
	{
		if (FishGameCfg.LockInfoDty.ContainsKey(nNowtype + 1))
		{
			this.m_nNextDiamond = FishGameCfg.GetLockInfo_DiamondCost(nNowtype);
			// Enough diamonds: show the reward view and the tip, open the popup, and cancel
			// AutoHide so it stays open until closed.
			if (lNowdiamond >= (long)this.m_nNextDiamond)
			{
				this.m_goPanelPresent.SetActive(true);
				this.m_goPanelDiamond.SetActive(false);
				this.m_goUnlockTip.SetActive(true);
				if (this.m_nNextDiamond > 0)
				{
					this.m_DiamondRate.fillAmount = (float)this.m_lNowDiamond / (float)this.m_nNextDiamond;
				}
				else
				{
					this.m_DiamondRate.fillAmount = 1f;
				}
				this.m_goUnlockTip.SetActive(true);
				this.ShowPanel(true);
				base.CancelInvoke("AutoHide");
			}
			else
			{
				this.m_goPanelPresent.SetActive(false);
				this.m_goPanelDiamond.SetActive(true);
				this.m_goUnlockTip.SetActive(false);
				if (this.m_nNextDiamond > 0)
				{
					this.m_DiamondRate.fillAmount = (float)this.m_lNowDiamond / (float)this.m_nNextDiamond;
				}
				else
				{
					this.m_DiamondRate.fillAmount = 1f;
				}
				// A diamond gain opens the popup for m_fAutoHideTime; otherwise an already open
				// popup just gets a fresh countdown.
				if (bIsAdd)
				{
					this.ShowPanel(true);
					base.CancelInvoke("AutoHide");
					base.Invoke("AutoHide", this.m_fAutoHideTime);
				}
				else if (this.m_bCurrentShowState)
				{
					base.CancelInvoke("AutoHide");
					base.Invoke("AutoHide", this.m_fAutoHideTime);
				}
			}
		}
		else
		{
			Debug.LogError("全部炮塔已解锁");
		}
	}

	/// <summary>
	/// Reads the cost and award for the current type and the coin value of the next type, updates
	/// the three texts, then re-evaluates whether an unlock is possible.
	/// </summary>
	public void UpdateNowCannonType(int nNowCannonType, long lDiamond, bool bIsAdd)
	{
		this.m_lNowDiamond = lDiamond;
		this.m_nNextDiamond = FishGameCfg.GetLockInfo_DiamondCost(nNowCannonType);
		this.m_nUnlockAward = FishGameCfg.GetLockInfo_Award(nNowCannonType);
		this.m_nNextCoinCost = FishGameCfg.GetLockInfo_GunValue(nNowCannonType + 1);
		this.m_sNowDiamond.text = this.m_lNowDiamond + "/" + this.m_nNextDiamond;
		this.m_sUnlockPresent.text = this.m_nUnlockAward.ToString();
		this.m_sNextCannontypeCost.text = this.m_nNextCoinCost.ToString();
		this.CheckLvUpCannontype(nNowCannonType, lDiamond, bIsAdd);
	}

	/// <summary>
	/// Toggles the whole widget, separate from the popup slide; SetActive is called only when the
	/// state differs.
	/// </summary>
	public void Show(bool bShow)
	{
		if (bShow != this.m_goPanelParent.activeSelf)
		{
			this.m_goPanelParent.SetActive(bShow);
		}
	}

	/// <summary>
	/// Coins burst from m_trCoinShowPos only when the local player's seat is in s_dtyPlayers; the
	/// popup closes 1.6 s later either way.
	/// </summary>
	public void UnlockSuc(int nRewardGold)
	{
		if (GameLogic.s_dtyPlayers.ContainsKey(GameLogic.s_iSelfChairID))
		{
			GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].BoomJumpCoin(nRewardGold, this.m_trCoinShowPos.position);
		}
		base.Invoke("AutoHide", 1.6f);
		AudioCtr.instance.PlayEffectAudio("unlockgun");
	}

	private Transform m_trPanelParent;

	private GameObject m_goPanelParent;

	private GameObject m_goPopupParent;

	private GameObject m_goHideParent;

	private GameObject m_goContantParent;

	private Button m_btnPanelContantShow;

	private GameObject m_goPanelPresent;

	private GameObject m_goPanelDiamond;

	private GameObject m_goUnlockTip;

	private Button m_btnUnlockGun;

	private Button m_btnUnlockCheck;

	private Text m_sNowDiamond;

	private Text m_sNextCannontypeCost;

	private Text m_sUnlockPresent;

	private Image m_DiamondRate;

	/// <summary>
	/// Anchored positions of the popup when slid in and when slid out.
	/// </summary>
	private Vector3 m_v3MoveShowPos = new Vector3(150f, 0f, 0f);

	private Vector3 m_v3MoveHidePos = new Vector3(-156f, 0f, 0f);

	public static UIGamePanelUnlockGun instance;

	/// <summary>
	/// Seconds the popup stays open before AutoHide runs.
	/// </summary>
	private float m_fAutoHideTime = 5f;

	/// <summary>
	/// Requested state of the popup, flipped by the toggle button.
	/// </summary>
	private bool m_bCurrentShowState;

	private Transform m_trCoinShowPos;

	/// <summary>
	/// Optional hook run before either unlock button's own action.
	/// </summary>
	public System.Action AcGuideCallBack;
}
