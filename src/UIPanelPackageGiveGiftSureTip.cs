/*
 * Confirms giving some quantity of one prop to another player before the request goes out. Callers
 * first pass the prop, count and name to SetParam, then call SetSureContent with the target's
 * display name. SetSureContent builds the prompt from the stored count and name, so calling it
 * first shows stale values. Confirm hides the dialog and sends the gift request through
 * MsgHallDeal, and cancel only hides it.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class UIPanelPackageGiveGiftSureTip : UIPanelBase
{
    private const string TAG = "UIPanelPackageSendGiftSureTip-> ";

    public static UIPanelPackageGiveGiftSureTip instance = null;

    #region [缓存变量]
    private Transform m_trSelfPanel;
    private Button m_btnSure;
    private Button m_btnCancel;
    private Text m_txTip;

    //赠送道具参数
    private int m_nPropID;
    private int m_nCount;
    private uint m_uToUserID;
    private string m_sPropName = string.Empty;

    #endregion [结束]

    #region 初始布局
    void Awake()
    {
        // Only the first component becomes the shared instance; any later one returns here without
        // finding controls or binding buttons.
        if (instance != null)
        {
            return;
        }
        instance = this;

        #region 控件初始化
        //--控件初始化
        this.m_trSelfPanel = transform.FindChild("PanelPersonalPackage").FindChild("PanelPackageSendGiftSureTip");
        Transform trContent = this.m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(this.m_trSelfPanel, trContent,
           EmShowType.Shadow, Ease.Linear);

        Hide(false);

        this.m_btnSure = trContent.FindChild("ButtonSure").GetComponent<Button>();
        this.m_btnCancel = trContent.FindChild("ButtonCancel").GetComponent<Button>();
        this.m_txTip = trContent.FindChild("TextTip").GetComponent<Text>();

        //--按钮监听
        this.m_btnSure.onClick.AddListener(delegate() { OnClick(m_btnSure); });
        this.m_btnCancel.onClick.AddListener(delegate() { OnClick(m_btnCancel); });

        #endregion
    }
    #endregion

    #region 用户操作
    public void SetParam(uint uToUserID, int nPropID, string sPropName, int nCount)
    {
        m_nPropID = nPropID;
        m_nCount = nCount;
        this.m_uToUserID = uToUserID;
        this.m_sPropName = sPropName;
    }

    /// <summary>
    /// Overwrites the target ID given to SetParam and fills the tip. For example, count 3 and prop
    /// name A give 确定将3个【A】…, with the player name in the last slot. Returns the static instance so
    /// calls can be chained.
    /// </summary>
    public UIPanelPackageGiveGiftSureTip SetSureContent(string sName, uint uToUserID)
    {
        m_uToUserID = uToUserID;    //赠送对象: 查到的玩家的用户ID(输入的是游戏ID)
        string sSureContent = "确定将<color=#e12600><size=24>XXX</size></color>个<color=#e12600><size=24>【YYY】</size></color>赠送给玩家<color=#0063b6><size=24>ZZZ</size></color>?".Replace("XXX", m_nCount.ToString());
        sSureContent = sSureContent.Replace("YYY", this.m_sPropName);
        sSureContent = sSureContent.Replace("ZZZ", sName);
        this.m_txTip.text = sSureContent;

        return instance;
    }

    /// <summary>
    /// 响应按钮点击
    /// </summary>
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == this.m_btnCancel)
        {
            Hide(true);
        }
        else if (btn == this.m_btnSure)
        {
            Hide(true);
            // The request is sent only when both a target and a positive count were set; otherwise
            // confirming just closes the dialog.
            if (this.m_uToUserID > 0 && this.m_nCount > 0)
            {
                DataeyeStatistic.Record("大厅-好友-送鱼雷-" + m_sPropName);
                MsgHallDeal.instance.SendUserPropLargess((uint)this.m_nPropID, (uint)this.m_nCount, this.m_uToUserID);
            }
        }
    }
    #endregion

}
