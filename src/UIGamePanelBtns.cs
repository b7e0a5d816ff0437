/*
 * Builds the in-game side buttons for the online panel, the shop and a timed mini-game entry, and
 * routes their clicks to other panels and to GameLogic. Awake finds every child by name, so the
 * prefab hierarchy must match those paths before any public method is called. ShowBtnSmallGame
 * stores the mini-game type and starts a once-per-second countdown through InvokeRepeating.
 * UpdateSmallGameTimeDone draws each tick and calls HideBtnMora once the counter drops below zero.
 * A tip object may be created next to the mini-game button, and clicking the button, the tip's own
 * callback or hiding the button destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;
using System;
using cn.sharesdk.unity3d;
using LitJson;

/*
 * 游戏界面按钮:
 * 在线
 * 商城
 * 小游戏
 */
public class UIGamePanelBtns : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to run Awake is stored, and later copies leave it unchanged.
    /// </summary>
    public static UIGamePanelBtns instance;
    private Transform m_trSelfPanel;
    //在线
    private Button m_btnOnline;
    private GameObject m_goOnlineLight;
    private GameObject m_goPanelOnline;

    //商城
    private GameObject m_goPanelGetGold;
    private Button m_btnGetGold;
    private GameObject m_goPanelSmallGame;
    private Button m_btnSmallGame;
    private Text m_txSmallGameTime;
    private GameObject m_goPanelSmallGameTip;


    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        m_trSelfPanel = transform.FindChild("PanelBtns");

        //===== [ 在线 ]  =====
        Transform trPanelOnline = m_trSelfPanel.FindChild("PanelOnline");
        m_goPanelOnline = trPanelOnline.gameObject;
        m_goOnlineLight = trPanelOnline.FindChild("ImageLight").gameObject;

        // The online highlight spins forward at speed 80 while visible and starts hidden.
        SelfRotate sr = Util.AddAnyComponent<SelfRotate>(m_goOnlineLight);
        sr.m_RotateDir = SelfRotate.EmRotateDir.Forward;
        sr.m_fRotateSpeed = 80;

        m_goOnlineLight.SetActive(false);
        m_btnOnline = trPanelOnline.FindChild("ButtonOnline").gameObject.GetComponent<Button>();
        m_btnOnline.onClick.AddListener(delegate () { OnClick(m_btnOnline); });

        //===== [ 商城 ]  =====

        m_goPanelGetGold = m_trSelfPanel.FindChild("PanelGetGold").gameObject;
        m_btnGetGold = m_goPanelGetGold.transform.FindChild("ButtonGetGold").GetComponent<Button>();
        m_btnGetGold.onClick.AddListener(delegate () { OnClick(m_btnGetGold); });


        m_goPanelSmallGame = m_trSelfPanel.FindChild("PanelSmallGame").gameObject;
        m_btnSmallGame = m_goPanelSmallGame.transform.FindChild("ButtonSmallGame").GetComponent<Button>();
        m_btnSmallGame.onClick.AddListener(delegate () { OnClick(m_btnSmallGame); });
        m_txSmallGameTime = m_btnSmallGame.transform.FindChild("TextTime").GetComponent<Text>();

        // The mini-game entry stays hidden until ShowBtnSmallGame is given a positive time.
        m_goPanelSmallGame.SetActive(false);

    }

    /// <summary>
    /// All three listeners share this handler, which picks the branch by comparing the clicked
    /// Button reference with the stored fields.
    /// </summary>
    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnOnline)
        {
            DataeyeStatistic.Record("游戏-主界面-在线");
            UIGamePanelOnline.instance.Show();
        }
        else if (btn == m_btnGetGold)
        {
            DataeyeStatistic.Record("游戏-主界面-商城");
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold);
        }
        else if (btn == m_btnSmallGame)
        {
            DataeyeStatistic.Record("游戏-主界面-小游戏");
            // Opens the mini-game type saved by the last accepted ShowBtnSmallGame call, which is
            // 0 if none was accepted, then removes any tip.
            GameLogic.instance.ClientOpenSmallGame(m_uSmallGameType);
            OnSmallGameTipCallBack();
        }
    }

    public bool bShowRed = false;
    /// <summary>
    /// 线上
    /// </summary>
    /// <param name="bBtnShow"></param>
    /// <param name="bLightShow"></param>
    public void ShowBtnOnline(bool bBtnShow, bool bLightShow)
    {
        // Keeps the requested light flag even when the button is hidden and the light is forced
        // off below.
        bShowRed = bLightShow;
        m_goOnlineLight.SetActive(bLightShow);
        m_btnOnline.gameObject.SetActive(bBtnShow);
        if (bBtnShow == false)    //只有显示按钮，才显示光
        {
            m_goOnlineLight.SetActive(false);
        }
    }

    /// <summary>
    /// The online panel and the shop panel are always shown or hidden together.
    /// </summary>
    public void SetPanelOnlineShow(bool flag)
    {
        m_goPanelOnline.SetActive(flag);
        m_goPanelGetGold.SetActive(flag);
    }



    /// <summary>
    /// 小游戏是否显示
    /// </summary>
    public bool BtnSmallGameShowState
    {
        // Reads activeSelf, so it reports this object's own flag even if a parent is inactive.
        get { return m_goPanelSmallGame.activeSelf; }
    }

    private uint m_uSmallGameType = 0;
    private int m_nSmallGameTimeDone = 0;
    /// <summary>
    /// 显示小游戏按钮并开始倒计时
    /// </summary>
    /// <param name="uGameType"></param>
    /// <param name="nTimeDone"></param>
    public void ShowBtnSmallGame(uint uGameType, int nTimeDone)
    {
        // With no icon sprite for this type, the call returns early, leaving the stored type, the
        // countdown and the visibility unchanged.
        if (!AssetsLoadCtr.s_dtySmallGameIconSp.ContainsKey(uGameType.ToString()))
        {
            return;
        }
        m_btnSmallGame.GetComponent<Image>().sprite = AssetsLoadCtr.s_dtySmallGameIconSp[uGameType.ToString()];
        m_uSmallGameType = uGameType;
        // Cancelling first keeps only one repeating countdown running when this is called again.
        CancelInvoke("UpdateSmallGameTimeDone");
        if (nTimeDone > 0)
        {
            m_goPanelSmallGame.SetActive(true);
            m_nSmallGameTimeDone = nTimeDone;
            // The first tick runs at once, then one per second: for nTimeDone 3 the text shows 3,
            // 2, 1, 0, and the fifth tick hides the button.
            InvokeRepeating("UpdateSmallGameTimeDone", 0, 1.0f);
        }
        else
        {
            m_goPanelSmallGame.SetActive(false);
        }
    }
    private void UpdateSmallGameTimeDone()
    {
        if (m_nSmallGameTimeDone >= 0)
        {
            m_txSmallGameTime.text = TimeUtil.SecondToStrTime(m_nSmallGameTimeDone);
            m_nSmallGameTimeDone--;
        }
        else
        {
            HideBtnMora();
        }
    }


    /// <summary>
    /// Stops the countdown, hides the entry and destroys any tip, and can also be called from
    /// outside.
    /// </summary>
    public void HideBtnMora()
    {
        CancelInvoke("UpdateSmallGameTimeDone");
        m_goPanelSmallGame.SetActive(false);        
        if (m_goPanelSmallGameTip != null)
        {
            Destroy(m_goPanelSmallGameTip);
        }
    }


    private void ShowSmallGameTip()
    {
        // At most one tip exists at a time, and a second call does nothing while one is alive.
        if (m_goPanelSmallGameTip == null)
        {
            m_goPanelSmallGameTip = UnityEngine.Object.Instantiate(AssetsLoadCtr.GetUIPrefab("Game/UISmallGameBtnTip"));
            // Placed as a sibling of the button at its parent's origin with unit scale.
            m_goPanelSmallGameTip.transform.SetParent(m_btnSmallGame.transform.parent);
            m_goPanelSmallGameTip.transform.localPosition = Vector3.zero;
            m_goPanelSmallGameTip.transform.localScale = Vector3.one;
            m_goPanelSmallGameTip.SetActive(true);

            UIHelpLead cp = Util.AddAnyComponent<UIHelpLead>(m_goPanelSmallGameTip);
            cp.SetHideDestroy(true);
            cp.Show(OnSmallGameTipCallBack, 99999);
        }
    }

    private void OnSmallGameTipCallBack()
    {
        if (m_goPanelSmallGameTip != null)
        {
            GameObject.Destroy(m_goPanelSmallGameTip);
        }
    }

    public void SpeedUp(float fTime)
    {
        if (m_nSmallGameTimeDone > 0)
        {
            // Takes away the truncated value of fTime plus one: fTime 2.5 removes 3 seconds, and
            // the counter may go negative, which hides the button on the next tick.
            m_nSmallGameTimeDone -= (int)(fTime + 1);
        }
    }
}
