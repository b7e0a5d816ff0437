/*
 * Confirms selling a prop back to the system and sends the sale request. Set must be called first:
 * it stores the prop definition and the user's entry, takes the quantity from the prop's
 * nBuySysCountMin and writes the prompt. Confirm hides the dialog and, when that quantity is
 * positive, builds a CMD_GP_UserPropSaleSys for the current user and sends it through MsgHallDeal;
 * cancel only hides.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class UIPanelPackageSellSureTip : UIPanelBase
{
    private const string TAG = "UIPanelPackageSellSureTip-> ";

    public static UIPanelPackageSellSureTip instance = null;

    #region [缓存变量]

    private Transform m_trSelfPanel;
    private Button m_btnSure;
    private Button m_btnCancel;
    private Text m_txTip;

    //出售道具参数
    private GlobalDef.tagPropItem m_PropItem;
    private GlobalDef.tagUserPropItem m_UserPropItem;
    private int m_nPropID;
    private int m_nCount;
    private string m_sPropName = string.Empty;

    #endregion [结束]

    #region 初始布局

    void Awake()
    {
        // A second component returns here, so only the first one has controls and button
        // listeners.
        if (instance != null)
        {
            return;
        }
        instance = this;

        #region 控件初始化
        //--控件初始化
        this.m_trSelfPanel = transform.FindChild("PanelPersonalPackage").FindChild("PanelPackageSellSureTip");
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
    /// <summary>
    /// Returns the static instance so the call can be chained.
    /// </summary>
    public UIPanelPackageSellSureTip Set(GlobalDef.tagPropItem PropItem, GlobalDef.tagUserPropItem UserPropItem, string sPropName)
    {
        this.m_PropItem = PropItem;
        this.m_UserPropItem = UserPropItem;

        m_nPropID = (int)PropItem.dwPropID;
        // The sale quantity is the prop's nBuySysCountMin, not the owned count. For example, a
        // minimum of 5 gives the prompt 确定将5个【name】卖出? and a request for 5.
        m_nCount = m_PropItem.nBuySysCountMin;
        this.m_sPropName = sPropName;

        string sSureContent = "确定将<color=#e12600><size=24>XXX</size></color>个<color=#e12600><size=24>【YYY】</size></color>卖出?".Replace("XXX", m_nCount.ToString());
        sSureContent = sSureContent.Replace("YYY", this.m_sPropName);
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
            // Without an earlier Set call, or with a minimum of zero or less, the count is not
            // positive and confirming only closes the dialog.
            if (m_nCount > 0)
            {
                DataeyeStatistic.Record("大厅-好友-送鱼雷-" + m_sPropName);
                //--出售道具
                CMD_Plaza.CMD_GP_UserPropSaleSys kSaleSys = new CMD_Plaza.CMD_GP_UserPropSaleSys();

                kSaleSys.dwUserID = GlobalUnits.s_gUserData.dwUserID;
                kSaleSys.dwPropID = this.m_PropItem.dwPropID;
                kSaleSys.dwPropCount = (uint)this.m_PropItem.nBuySysCountMin;
                // The status is copied from the user's entry passed to Set, and the user ID comes
                // from the logged-in user data.
                kSaleSys.dwPropStatus = m_UserPropItem.dwPropStatus;

                MsgHallDeal.instance.SendUserPropSaleSys(kSaleSys);
            }
        }
    }
    #endregion

}
