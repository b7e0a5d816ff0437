/*
 * Shows a confirmation dialog for unlocking a room's required gun value at a cost checked against
 * the user's lDiamond. Set totals the unlock cost from DataStorage.GunlockConfig, fills the tip
 * and cost texts, and returns the initialized instance so the caller can chain Show. The sure
 * button either sends the unlock request with the stored room server id or, when the balance is
 * too low, opens a prompt that leads to the shop. The cancel button and m_btnBlack close the
 * dialog and call UIPlaza.instance.GetZhiShengLiBaoInfoAndShow.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelQuickUnlock : UIPanelBase
{
    const string TAG = "UIPanelQuickUnlock-> ";
    private static UIPanelQuickUnlock _instance;

    private Transform m_trSelfPanel;
    private Button m_btnSure;
    private Button m_btnCancel;
    private Button m_btnBlack;
    private Text m_txTip;
    private Text m_txDiamond;

    private ushort m_uServerID;
    /// <summary>
    /// Makes Init run only once, although instance calls it on every read.
    /// </summary>
    private bool m_bInited = false;
    public static UIPanelQuickUnlock instance
    {
        get
        {
            // Init runs before the instance is returned, so Set can write to the Text fields.
            // Reading instance before Awake has stored _instance throws.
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
            return;
        m_bInited = true;
        m_trSelfPanel = transform.FindChild("PanelQuickUnlock");
        if (m_trSelfPanel == null)
        {
            GameObject goPrefabSelfPanel = AssetsLoadCtr.GetUIPrefab("Plaza/PanelQuickUnlock");
            GameObject goSelfPanelOut = GameObject.Instantiate(goPrefabSelfPanel) as GameObject;
            goSelfPanelOut.SetActive(false);
            goSelfPanelOut.name = "PanelQuickUnlock";
            goSelfPanelOut.transform.SetParent(transform);
            goSelfPanelOut.transform.localScale = Vector3.one;
            RectTransform rtfPanelSelfOut = goSelfPanelOut.GetComponent<RectTransform>();
            rtfPanelSelfOut.anchorMin = new Vector2(0.5f, 0.5f);
            rtfPanelSelfOut.anchorMax = new Vector2(0.5f, 0.5f);
            rtfPanelSelfOut.sizeDelta = new Vector2(1284, 742);
            rtfPanelSelfOut.anchoredPosition3D = new Vector3(0, 0, 0);
            m_trSelfPanel = goSelfPanelOut.transform;

        }
        Transform trPanelContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trPanelContent, EmShowType.Scale1, DG.Tweening.Ease.Linear);

        Hide(false);
        m_btnSure = trPanelContent.FindChild("ButtonSure").GetComponent<Button>();
        m_btnCancel = trPanelContent.FindChild("ButtonCancel").GetComponent<Button>();
        m_btnBlack = trPanelContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_txTip = trPanelContent.FindChild("TextTip").GetComponent<Text>();
        m_txDiamond = trPanelContent.FindChild("TextDiamond").GetComponent<Text>();

        m_btnCancel.onClick.AddListener(() =>
        {
            OnClick(m_btnCancel);
        });

        m_btnBlack.onClick.AddListener(() =>
        {
            OnClick(m_btnBlack);
        });

        // The sure button goes through CustomEventTrigger to the GameObject overload of OnClick;
        // += adds to any handler already there.
        CustomEventTrigger.Get(m_btnSure.gameObject, 0.5f).onClick += OnClick;
    }

    void OnClick(GameObject obj)
    {
        AudioCtr.instance.PlayKeySound();
        if (obj == m_btnSure.gameObject)
        {
            Hide();
            // Both branches hide the dialog first. A cost of 0 skips the balance check and sends
            // the request directly. A balance below a nonzero cost opens the prompt instead:
            // accepting opens the diamond shop, and declining calls GetZhiShengLiBaoInfoAndShow.
            if (m_nTotalCount > 0 && GlobalUnits.s_gUserData.lDiamond < m_nTotalCount)
            {
                DataeyeStatistic.Record("大厅-一键解锁-云钻不足");
                UIPublicPanelTipMore.instance.ShowWithBts("您的云钻不足，是否立即获得？", UIPublicPanelTipMore.EnBtnType.HuoDe, UIPublicPanelTipMore.EnBtnType.BuL, (bool bFlag) =>
                {
                    if (bFlag)
                    {
                        DataeyeStatistic.Record("大厅-一键解锁-云钻不足-商城");
                        UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond, true);
                    }
                    else
                    {
                        UIPlaza.instance.GetZhiShengLiBaoInfoAndShow();
                    }
                }, true);
            }
            else
            {
                DataeyeStatistic.Record("大厅-一键解锁-确定");
                // Uses the server id stored by Set, so Set must run before the sure button is
                // pressed.
                MsgHallDeal.instance.SendPhoneReqQuickUnlock(m_uServerID);
            }
        }
    }
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnCancel || btn == m_btnBlack)
        {
            Hide();
            UIPlaza.instance.GetZhiShengLiBaoInfoAndShow();
            DataeyeStatistic.Record("大厅-一键解锁-取消");
        }
    }
    static Action<bool>va;

    int m_nTotalCount = 0;
    public UIPanelQuickUnlock Set(int nTargetValue, int nNowValue, ushort uRoomServerID)
    {

        m_uServerID = uRoomServerID;

        // Reset on every call so the cost from an earlier room does not carry over.
        m_nTotalCount = 0;
        var aryConfig = DataStorage.GunlockConfig;
        for (int i = 0; i < aryConfig.Count; i++)
        {
            var item = aryConfig.Values[i];
            // Adds lLockCost for each entry with lGunValue in [nNowValue, nTargetValue) and stops
            // at the first entry above the target. With entries 10 (5), 20 (8), 30 (12), 40 (20),
            // now 10 and target 30, the cost is 5 + 8 = 13; the 30 entry is neither added nor
            // stops the loop, and 40 stops it.
            if (item.lGunValue >= nNowValue && item.lGunValue < nTargetValue)
            {
                m_nTotalCount += item.lLockCost;
            }
            else if (item.lGunValue > nTargetValue)
            {
                break;
            }
        }
        // XXX, YYY, ZZZ and MMM are placeholders replaced below; the color tags are Unity
        // rich-text markup.
        string strTip = "此房间需要达到<color=#D24A00FF>XXX</color>倍炮才能进入，您目前是<color=#D24A00FF>YYY</color>倍炮，可花费<color=#D24A00FF>ZZZxMMM</color>一键解锁，是否解锁？";
        strTip = strTip.Replace("XXX", nTargetValue.ToString());
        strTip = strTip.Replace("YYY", nNowValue.ToString());
        strTip = strTip.Replace("ZZZ", "云钻");
        strTip = strTip.Replace("MMM", m_nTotalCount.ToString());
        m_txTip.text = strTip;
        m_txDiamond.text = "x" + m_nTotalCount.ToString();

        // Returns the instance property, whose Init call does nothing now, so callers can chain
        // Show.
        return instance;
    }
    public override void Show()
    {
        // Calls base.Show on every call, with no ShowState check, and records the display each
        // time.
        base.Show();
        DataeyeStatistic.Record("大厅-一键解锁-显示");
    }
}
