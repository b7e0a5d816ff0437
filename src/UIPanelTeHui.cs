/*
 * Runs a purchase dialog for one bundle. First access builds the panel, sets an up-down show
 * between (0,700) and zero with a shadow first show, fills a fixed four-entry item list once and
 * clones a template row per entry. Pay goes through CheckPay, which may first require real-name
 * verification. Pay then uses a channel order when s_nQudaoVersion is 1, or an order-selection
 * panel leading to an ALi or WX order. Both routes point the SDK result at PayResult, and PaySuc
 * grants the items, updates stored data and reports the order. Closing can fire a one-shot
 * callback set through SetHideCallBack.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIPanelTeHui : UIPanelBase 
{
	const string TAG = "UIPanelTeHui-> ";
	private static UIPanelTeHui _instance;

	//=== Self Defines
	Transform m_trSelfPanel;

	Button m_btnPay;
	Button m_btnExit;
	Button m_btnBlack;

	GameObject m_goItemModel;
	
	ChildList m_CLRMBCount;
	ChildList m_CLRate;

	/// <summary>
	/// Passed only to the channel payment call.
	/// </summary>
	int m_nTeHuiRate = 5;
	string m_sPayName = "特惠礼包";

	/// <summary>
	/// Fixed bundle contents, shared by the row display, the granted-items panel and the prop-count
	/// update in PaySuc.
	/// </summary>
	List<GlobalDef.tagPropItemInfo> m_liTeHuiItem = new List<GlobalDef.tagPropItemInfo>();
	bool m_bInited = false;

	/// <summary>
	/// The pay type and order number are set only on the non-channel route and are reported by
	/// RecordPaySuc.
	/// </summary>
	WebInterface.EmPayType m_emPayType;
	int m_nPrice;
	string m_sCurOrder = string.Empty;

	public static UIPanelTeHui instance
	{
		get 
		{
			_instance.Init();

			return _instance;
		}
	}
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}

	public void Init()
	{
		if (m_bInited)
		{
			return;
		}
		m_bInited = true;

		m_trSelfPanel = transform.FindChild("PanelTeHui");
		if (m_trSelfPanel == null)
		{
			GameObject goPrefeb = AssetsLoadCtr.GetUIPrefab("Plaza/PanelTeHui");
			GameObject itemGo = (GameObject)Instantiate(goPrefeb);
			itemGo.SetActive(false);
			itemGo.name = "PanelTeHui";
			itemGo.transform.SetParent(transform);
			itemGo.transform.localScale = Vector3.one;
			RectTransform rt = itemGo.GetComponent<RectTransform>();
			rt.anchorMin = new Vector2(0.5f,0.5f);
			rt.anchorMax = new Vector2(0.5f,0.5f);
			rt.sizeDelta = new Vector2(1284f, 742f);
			rt.anchoredPosition3D = Vector3.zero; 
			
			m_trSelfPanel = itemGo.transform;
		}

		Transform trContent = m_trSelfPanel.FindChild("PanelContent");
		SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.UpDown, DG.Tweening.Ease.Linear);
		SetFirstShowType(EmShowType.Shadow);
		SetUpDownPos(new Vector2(0, 700), Vector2.zero);

		m_btnPay = trContent.FindChild("ButtonPay").GetComponent<Button>();
		m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
		m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();

		m_goItemModel = trContent.FindChild("PanelItemList").FindChild("Item").gameObject;

		m_goItemModel.SetActive(false);

		m_CLRMBCount = Util.AddAnyComponent<ChildList>(trContent.FindChild("PanelRMB").gameObject);
		m_CLRate = Util.AddAnyComponent<ChildList>(trContent.FindChild("PanelRate").gameObject);

		m_btnPay.onClick.AddListener(delegate { OnClick(m_btnPay); });
		m_btnExit.onClick.AddListener(delegate { OnClick(m_btnExit); });
		m_btnBlack.onClick.AddListener(delegate { OnClick(m_btnBlack); });

		Hide(false);
		Set();
	}

	void Set()
	{
		// Makes Set run its body once, so later calls add no duplicate rows.
		if (m_liTeHuiItem.Count > 0)
		{
			return;
		}
		m_liTeHuiItem.Clear();
		// Entries are (prop id, count) pairs, for example id 0 with count 50000.
		m_liTeHuiItem.Add(Util.CreateAnPropItemInfo(0, 50000));
		m_liTeHuiItem.Add(Util.CreateAnPropItemInfo(1, 50));
		m_liTeHuiItem.Add(Util.CreateAnPropItemInfo(3, 8));
		m_liTeHuiItem.Add(Util.CreateAnPropItemInfo(4, 8));
	
		CreateItemList();
	}

	void CreateItemList()
	{
		// Zero-based index handed to each row, giving 0 to 3 for the four entries.
		int nFlag = 0;
		foreach (GlobalDef.tagPropItemInfo itemInfo in m_liTeHuiItem)
		{
			GameObject itemGO = (GameObject)GameObject.Instantiate(m_goItemModel);
			// Clones sit beside the template under the same parent, while the template itself
			// stays hidden.
			itemGO.transform.SetParent(m_goItemModel.transform.parent);
			itemGO.transform.localScale = Vector3.one;
			itemGO.SetActive(true);
			
			UIItemTeHui itemControler = Util.AddAnyComponent<UIItemTeHui>(itemGO);
			itemControler.Set(nFlag++, (int)itemInfo.dwPropID, (int)itemInfo.dwCount);
		}
	}

	void OnClick(Button btn)
	{
		AudioCtr.instance.PlayKeySound();
		if (btn == m_btnPay)
		{
			DataeyeStatistic.Record("大厅-特惠礼包-购买");
			CheckPay();
		}
		else if (btn == m_btnExit || btn == m_btnBlack)
		{
			Hide(true);
			if (AcHideCallBack != null)
			{
				// Waits 0.4s before invoking the hide callback.
				StartCoroutine(DelayHideCallBack(0.4f));
			}
		}
	}

	void CheckPay()
	{
		// Verification is asked for only when SceneOnOffPayShiMing is on and the user is not yet
		// verified. If the dialog reports failure, payment still goes ahead unless IsForceRealName
		// is 1.
		if (DataStorage.SceneOnOffPayShiMing && !DataStorage.AlreadyShiMingRenZheng)
		{
			UIPanelShiMingRenZheng.instance.Show(delegate(bool bFlag)
			{
				if (bFlag)
				{
					Pay();
				}
				else
				{
					if (DataStorage.IsForceRealName == 1)
					{ //强制实名认证
						return;
					}
					else //不强制实名认证
					{
						Pay();
					}
				}
			});
		}
		else
		{
			Pay();
		}
	}

	void Pay()
	{
		// The price is read from DataStorage on every attempt, and the same value is reused later
		// in RecordPaySuc.
		m_nPrice = DataStorage.TeHuiPrice;
		if(Constant.s_nQudaoVersion == 1)
		{
			WebInterface.instance.RequestQuDaoPay((int)GlobalUnits.s_gUserData.dwUserID, (int)Constant.s_nQuDaoPayType, m_nPrice, 688, 4,"YOUR_PAY_KEY", delegate(RequestPayResult orderInfo) 
			                          {
				// The SDK result callback is attached only once the server has created an order.
				SDKFunction.instance.AcQuDaoPayResult = PayResult;
				
				string strOrder = orderInfo.OrderNum;
				
				QuDaoHelper.instance.PayWithQudao(4,(int)Constant.s_nQuDaoPayType,strOrder,m_nPrice,m_nTeHuiRate,GlobalUnits.s_gUserData.dwUserID+"",m_sPayName);
			}
			,
			delegate(string sResult)
			{
				PayFail(sResult);
			});
			
			Debug.Log("进入渠道pay");
			
			return;
		}
		UIPublicPanelOrderPay.instance.Set(UIPublicPanelOrderPay.EmItemType.Other, m_sPayName, m_nPrice, delegate(UIPublicPanelOrderPay.EmPaySelect emPaySelect)
		{
			// Each selection resets the order, and GiveUp stops before any request is sent.
			m_sCurOrder = string.Empty;
			if (UIPublicPanelOrderPay.EmPaySelect.GiveUp == emPaySelect)
			{
				return;
			}
			// ALI is the default for any selection other than WX.
			m_emPayType = WebInterface.EmPayType.ALI;
			if (UIPublicPanelOrderPay.EmPaySelect.ALi == emPaySelect)
			{
				m_emPayType = WebInterface.EmPayType.ALI;
			}
			else if (UIPublicPanelOrderPay.EmPaySelect.WX == emPaySelect)
			{
				m_emPayType = WebInterface.EmPayType.WX;
			}
			DataeyeStatistic.Record("大厅-特惠礼包-下单");
			// Blocks input until PayFail or PayResult hides it.
			UIPublicPanelKeepOut.instance.Show();
			WebInterface.instance.RequestPay((int)GlobalUnits.s_gUserData.dwUserID, (int)m_emPayType, m_nPrice, 688, 4, "YOUR_PAY_KEY", delegate(RequestPayResult orderInfo) 
			{
				m_sCurOrder = orderInfo.OrderNum;
				if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.ALi)
				{
					SDKFunction.instance.AcAliPayResult = PayResult;
					//  请求支付宝支付
					WebInterface.instance.RequestALiOrder(orderInfo.OrderNum, m_nPrice, delegate(string sFail) 
					{
						PayFail(sFail);
					});
				}
				else if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX)
				{
					SDKFunction.instance.AcWXPayResult = PayResult;
					//  请求微信支付
					WebInterface.instance.RequestWXOrder ( orderInfo.OrderNum, m_nPrice, delegate(string sFail) 
					{
						PayFail(sFail);
					});
				}
			}, delegate(string sFail) 
			{
				PayFail(sFail);

			});
		}).Show();
	}

	void PayFail(string sFail)
	{
		UIPublicPanelKeepOut.instance.Hide(true);
		UIPublicPanelTip.instance.Show(sFail);
	}

	void PayResult(SDKCBResult sdkCBResult)
	{
		UIPublicPanelKeepOut.instance.Hide(true);
		// The SDK result is compared as a string. "cancel" is silent, "fail" and "nosure" show the
		// message, and any other value only hides the blocker.
		if ("success" == sdkCBResult.result)
		{
			PaySuc();
		}
		else if ("cancel" == sdkCBResult.result)
		{
		}
		else if ("fail" == sdkCBResult.result)
		{
			UIPlaza.instance.ShowTip(sdkCBResult.msg);
		}
		else if ("nosure" == sdkCBResult.result)
		{
			UIPlaza.instance.ShowTip(sdkCBResult.msg);
		}
	}

	public override void Show()
	{
		base.Show();
		// Records a statistic on every display, not just the first.
		DataeyeStatistic.Record("大厅-特惠礼包-显示");
	}
	void PaySuc()
	{
		// Closes the dialog and the order panel before granting the items and refreshing stored
		// data.
		Hide(false);
		UIPublicPanelOrderPay.instance.Hide(true);
		DataeyeStatistic.Record("大厅-特惠礼包-支付成功");
		UIPanelFunction.instance.ShowBtnTeHui(false);
		DataStorage.AddAnPayItem(DataStorage.TeHuiPrice, 4);
		DataStorage.RefreshVipData(null);
		DataStorage.ClearDateTimeMeiRi();
		DataStorage.UpdateUserPropCount(m_liTeHuiItem, false);
		// When s_nQuDaoShowResult is 1 on Android, the granted-items panel is skipped.
		if (Constant.s_nQuDaoShowResult == 1 && Application.platform == RuntimePlatform.Android)
		{	
		}
		else
		{
			UIPublicPanelGetItem.instance.Set(m_liTeHuiItem).Show();
		}
		MsgHallDeal.instance.SendUpdateGold();
		WebInterface.instance.RecordPaySuc(m_sCurOrder, "特惠礼包", m_nPrice, m_emPayType);
		UIPanelFunction.instance.CheckMeiRiLiBaoShow();
		
		if(Constant.s_nQudaoVersion == 1)
		{
			// In channel mode, extra gold refreshes follow the immediate one sent above.
			StartCoroutine(SendUpdateGold());
		}
	}
	
	IEnumerator SendUpdateGold()
	{
		// Sends refreshes at 4s, 10s, 16s and 22s after success, which is four gold updates, plus
		// three prop-list requests.
		yield return new WaitForSeconds(4);
		
		MsgHallDeal.instance.SendUpdateGold();
		
		for(int i = 0; i<3;i++ )
		{
			yield return new WaitForSeconds(6);
			MsgHallDeal.instance.SendUpdateGold();
			MsgHallDeal.instance.SendGetUserPropList();
		}
	}

	/// <summary>
	/// Stays -1 while no hide callback is pending.
	/// </summary>
	private int m_nHideID = -1;
	private Action AcHideCallBack;
	public void SetHideCallBack(int nHideID, Action AcHideCallBack)
	{
		m_nHideID = nHideID;
		this.AcHideCallBack = AcHideCallBack;
	}
	
	IEnumerator DelayHideCallBack(float fdelayTime)
	{
		yield return new WaitForSeconds(fdelayTime);
		// Clears the callback after calling it, so each SetHideCallBack fires it at most once,
		// even if close is clicked twice.
		if (AcHideCallBack != null)
		{
			AcHideCallBack();
		}
		m_nHideID = -1;
		AcHideCallBack = null;
	}
}
