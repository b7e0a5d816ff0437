/*
 * Runs the in-game share panel, which shows share rewards and the player's details and sends a
 * screenshot of the panel to a share platform. Init finds or instantiates the panel, caches its
 * widgets and wires the buttons, and Show rebuilds the reward items and the player info. A share
 * button starts the StartShare coroutine, which switches the panel to its screenshot layout,
 * captures the centred background region and restores the UI. It then calls GetShareUrl, which
 * asks WebInterface for a share and, on result code 10000, routes the SDK callback to
 * ResolveWXShareResult. A successful share hides the panel and, while dwShared is below 2, asks
 * the game logic for the share reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;
using LitJson;

public class UIGamePanelShareGame : UIPanelBase
{
    private const string TAG = "UIGamePanelShareGame-> ";

    /// <summary>
    /// Set by the first Awake only, so a later instance of this component leaves it unchanged.
    /// </summary>
    static private UIGamePanelShareGame _instance;
    private Transform m_trSelfPanel;

    private Button m_btnExit;
    private RectTransform m_rtrImgBg;
    private Button m_btnWXHaoYou;
    private Button m_btnWXPenYouQuan;
    private GameObject m_goTitleSelf;
    private GameObject m_goTitleOthers;
    private Image m_imgHead;
    private Image m_imgVip;
    private Text m_txName;
    private Text m_txID;
    private int m_nType;

    private GameObject m_goItem;
    private bool m_bCreated = false;
    private Transform m_trRewardList;
    /// <summary>
    /// JPG bytes of the last capture, or an empty array when the capture threw; GetShareUrl stops
    /// without sharing when this is null or empty.
    /// </summary>
    private byte[] m_byScreenShot;
    private int m_nMaxShowRewardCount = 3;
    private EnShareDayType m_enShareDayType = EnShareDayType.EveryDay;
    /// <summary>
    /// Reward items cloned by Set; all of them are destroyed and rebuilt on every Show.
    /// </summary>
    private List<UIItemShareReward> m_liUIItemShareReward = new List<UIItemShareReward>();

    /// <summary>
    /// The getter runs Init on every access, but the m_bInited guard means the setup runs only
    /// once, and Awake must already have assigned _instance.
    /// </summary>
    static public UIGamePanelShareGame instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    bool m_bInited = false;
    public void Init()
    {
        if (m_bInited)
        {
            return;
        }

        m_bInited = true;
        // Reuses an existing "PanelShareGame" child, otherwise instantiates the prefab and centres
        // it at 1284x742 with z at -400.
        m_trSelfPanel = transform.FindChild("PanelShareGame");
        if (m_trSelfPanel == null)
        {
            GameObject goPrefab = AssetsLoadCtr.GetUIPrefab("Game/PanelShareGame");
            GameObject goShareGame = UnityEngine.Object.Instantiate(goPrefab) as GameObject;
            goShareGame.SetActive(false);
            goShareGame.name = "PanelShareGame";
            goShareGame.transform.SetParent(this.transform);
            goShareGame.transform.localScale = Vector3.one;

            RectTransform rtrt = goShareGame.GetComponent<RectTransform>();
            rtrt.anchorMin = new Vector2(0.5f, 0.5f);
            rtrt.anchorMax = new Vector2(0.5f, 0.5f);
            rtrt.sizeDelta = new Vector2(1284f, 742f);
            rtrt.anchoredPosition3D = new Vector3(0, 0, -400);
            m_trSelfPanel = goShareGame.transform;
        }

        Transform trAnim = m_trSelfPanel.FindChild("PanelContent");
        // Registers the panel and its animated "PanelContent" with the base class, then hides it
        // until Show is called.
        SetSelfAndContent(m_trSelfPanel, trAnim, EmShowType.Scale1, DG.Tweening.Ease.Linear);
        Hide(false);
        m_btnExit = trAnim.FindChild("ButtonExit").GetComponent<Button>();
        m_btnWXHaoYou    = trAnim.FindChild("ButtonWXHaoYou").GetComponent<Button>();
        m_btnWXPenYouQuan = trAnim.FindChild("ButtonWXPenYouQuan").GetComponent<Button>();
        m_trRewardList = trAnim.FindChild("PanelRewardList");
        // The first child of the reward list is a template: it stays inactive and Set clones it
        // for each reward.
        m_goItem = m_trRewardList.GetChild(0).gameObject;
        m_goItem.SetActive(false);
        m_rtrImgBg = trAnim.FindChild("ImageBG").GetComponent<RectTransform>();
        m_goTitleSelf = trAnim.FindChild("ImageTitleSelf").gameObject;
        m_goTitleOthers = trAnim.FindChild("ImageTitleOthers").gameObject;

        Transform trPanelPersonInfo = trAnim.FindChild("PanelPersonInfo");
        m_imgHead = trPanelPersonInfo.FindChild("ImageHead").GetComponent<Image>();
        m_imgVip = trPanelPersonInfo.FindChild("ImageVip").GetComponent<Image>();
        m_txName = trPanelPersonInfo.FindChild("TextName").GetComponent<Text>();
        m_txID = trPanelPersonInfo.FindChild("TextID").GetComponent<Text>();

        // Exit uses the Button overload of OnClick, while both share buttons go through
        // CustomEventTrigger to the GameObject overload.
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });

        CustomEventTrigger.Get(m_btnWXHaoYou.gameObject, 2f).onClick           += OnClick;
        CustomEventTrigger.Get(m_btnWXPenYouQuan.gameObject, 2f).onClick += OnClick;
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit)
        {
            Hide(true);
        }
    }

    /// <summary>
    /// Maps each share button to platform index 0 or 1, which GetShareUrl turns into the
    /// WebInterface platform enum.
    /// </summary>
    void OnClick(GameObject goBtn)
    {
        if (goBtn == m_btnWXHaoYou.gameObject)
        {
            StartCoroutine(StartShare(0));
            DataeyeStatistic.Record("游戏-分享-好友");
        }
        else if (goBtn == m_btnWXPenYouQuan.gameObject)
        {
            StartCoroutine(StartShare(1));
            DataeyeStatistic.Record("游戏-分享-朋友圈");
        }
    }

    /// <summary>
    /// Resets the normal, non-screenshot layout before filling data, so a panel left in screenshot
    /// state is restored.
    /// </summary>
    public override void Show()
    {
        ShowScreenShotState(false);
        Set();
        SetPersonInfo();
        CheckShareDayType();
        base.Show();
        DataeyeStatistic.Record("游戏-分享-显示");
    }

    private void Set()
    {
        // Clears the change flag before the list is read and rebuilt.
        DataStorage.ShareRewardChanged = false;
        // Old items are destroyed first so repeated Show calls do not stack duplicate entries.
        foreach (UIItemShareReward uiItem in m_liUIItemShareReward)
        {
            if (uiItem != null && uiItem.gameObject)
            {
                GameObject.Destroy(uiItem.gameObject);
            }
        }
        m_liUIItemShareReward.Clear();

        List<GlobalDef.tagPropItemInfo> liTemp = DataStorage.ShareRewardList;

        // At most m_nMaxShowRewardCount entries are shown; a list of 5 rewards yields 3 items and
        // an empty list yields none.
        for (int i = 0; i < liTemp.Count && i < m_nMaxShowRewardCount; i++)
        {
            GameObject goNewItem = UnityEngine.Object.Instantiate(m_goItem);
            goNewItem.transform.SetParent(m_goItem.transform.parent);
            goNewItem.GetComponent<RectTransform>().localScale = Vector3.one;
            goNewItem.SetActive(true);
            UIItemShareReward uiISR = goNewItem.AddComponent<UIItemShareReward>();
            int nPropNum = (int)liTemp[i].dwCount;
            // A prop ID of 0 shows the larger of its count and the player's VIP nReliefGold, so a
            // count of 1000 with 3000 relief gold shows 3000; a VIP order missing from the
            // dictionary leaves the count unchanged.
            if (liTemp[i].dwPropID == 0)
            {
                int nVipGold = 0;
                uint dwVipID = (uint)DataStorage.FishParamResult.nVipOrder;
                if (DataStorage.VIPDescribeInfoDty.ContainsKey(dwVipID))
                {
                    nVipGold = (int)DataStorage.VIPDescribeInfoDty[dwVipID].nReliefGold;
                }
                nPropNum = Mathf.Max(nPropNum, nVipGold);
            }
            uiISR.Set(i, (int)liTemp[i].dwPropID, nPropNum);
            m_liUIItemShareReward.Add(uiISR);
        }
    }

    void SetPersonInfo()
    {
        string sFaceId = GlobalUnits.s_gUserData.wFaceID.ToString();
        Util.MatchingSpriteFromDty(m_imgHead, sFaceId, AssetsLoadCtr.s_dtyHeadImgSp, false);

        int nVip = DataStorage.FishParamResult.nVipOrder;
        // The VIP badge is shown only for a VIP order above 0, using the order as the sprite key.
        if (nVip > 0)
        {
            m_imgVip.gameObject.SetActive(true);
            Util.MatchingSpriteFromDty(m_imgVip, nVip.ToString(), AssetsLoadCtr.s_dtyFriendVipSp, false);
        }
        else
        {
            m_imgVip.gameObject.SetActive(false);
        }

        m_txName.text = GlobalUnits.s_gUserData.szNickName;
        m_txID.text = "ID：" + GlobalUnits.s_gUserData.dwGameID;
    }

    /// <summary>
    /// Any index other than 0 or 1 returns at once, as does a missing or empty capture.
    /// </summary>
    void GetShareUrl(int nSharePlat)
    {
        WebInterface.EmSharePlat emSharePlat;
        if (nSharePlat == 0)
        {
            emSharePlat = WebInterface.EmSharePlat.WX_HY;
        }
        else if (nSharePlat == 1)
        {
            emSharePlat = WebInterface.EmSharePlat.WX_PYQ;
        }
        else 
        {
            return;
        }
        
        if (m_byScreenShot == null || m_byScreenShot.Length == 0)
        {
            return;
        }

        // Outside the Windows editor the share needs the installed flag, and a keep-out overlay
        // covers the UI until a result arrives.
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            if (!SDKConstant.s_bWXInstalled)
            {
                UIPublicSmallTip.instance.AddMsg("系统检测到您未安装微信，无法使用分享功能！", 0);
                return;
            }
            UIPublicPanelKeepOut.instance.Show();
        }

        WebInterface.instance.ShareGame(emSharePlat, string.Empty, (string sSucResult) =>
        {
            Debug.Log("ShareGame:" + sSucResult);
            WebShareGameResult result = new WebShareGameResult();
            // Success needs both a parsed result and Result equal to 10000; anything else hides
            // the overlay and shows the failure tip.
            if (ReadJson.ReadWebShareGameResult(sSucResult, ref result) && result.Result == 10000)
            {
                // The handler is assigned before the image is sent, so the SDK's callback reaches
                // ResolveWXShareResult; the editor calls it directly with "success".
                SDKFunction.instance.AcWXShareResult = ResolveWXShareResult;
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    SDKCBResult sdkCBResult = new SDKCBResult();
                    sdkCBResult.result = "success";
                    ResolveWXShareResult(sdkCBResult);
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    SDKFunction.instance.AN_WX_Share_Image(m_byScreenShot, nSharePlat);
                }
                else
                {
                    // On other platforms nothing is sent and only the overlay is hidden.
                    UIPublicPanelKeepOut.instance.Hide(true);
                }
            }
            else
            {
                UIPublicPanelKeepOut.instance.Hide(true);
                UIPublicSmallTip.instance.AddMsg("获取分享地址失败！", 0);
            }

        },
        (string sFailResult) =>
        {
            Debug.Log("sFailResult:" + sFailResult);
            UIPublicPanelKeepOut.instance.Hide(true);
            UIPublicSmallTip.instance.AddMsg("获取分享地址失败！", 0);
        });
    }

    /// <summary>
    /// Always hides the overlay first; only "success" closes the panel, and "fail" records nothing.
    /// </summary>
    void ResolveWXShareResult(SDKCBResult sdkCBResult)
    {
        UIPublicPanelKeepOut.instance.Hide(true);
        switch (sdkCBResult.result)
        {
            case "success":
                {
                    Hide(true);
                    // With dwShared at 0 or 1 a reward request is sent, and from 2 upward the
                    // share is only recorded.
                    if (GlobalUnits.s_gUserData.dwShared < 2)//通知后台分享可用的次数。
                    {
                        GameLogic.instance.ClientGetShareReward();
                    }
                    DataeyeStatistic.Record("游戏-分享-成功");
                    break;
                }
            case "fail":
                break;
            case "cancel":
                DataeyeStatistic.Record("游戏-分享-放弃");
                break;
        }
    }

    enum EnShareDayType
    {
        First = 0,
        EveryDay = 1,
    }
    /// <summary>
    /// A share count of 0 gives First, and every other count gives EveryDay.
    /// </summary>
    public void CheckShareDayType()
    {
        if (GlobalUnits.s_gUserData.dwShared == 0)
        {
            m_enShareDayType = EnShareDayType.First;
        }
        else if (GlobalUnits.s_gUserData.dwShared == 1)
        {
            m_enShareDayType = EnShareDayType.EveryDay;
        }
        else
        {
            m_enShareDayType = EnShareDayType.EveryDay;
        }
    }


    /// <summary>
    /// With true, the exit and share buttons and the self title are hidden and the others title is
    /// shown; the reward list stays visible in both states.
    /// </summary>
    private void ShowScreenShotState(bool bScreenShot)
    {
        m_btnExit.gameObject.SetActive(!bScreenShot);
        m_btnWXHaoYou.gameObject.SetActive(!bScreenShot);
        m_btnWXPenYouQuan.gameObject.SetActive(!bScreenShot);
        m_goTitleSelf.SetActive(!bScreenShot);
        m_goTitleOthers.SetActive(bScreenShot);
        m_trRewardList.gameObject.SetActive(true);
    }

    IEnumerator StartShare(int nSharePlat)
    {
        // The delays let the layout change and the hidden main canvas render, and
        // WaitForEndOfFrame makes ReadPixels read the finished frame.
        yield return new WaitForSeconds(0.1f);
        ShowScreenShotState(true);
        UIPublicMain.instance.ShowChildCanvas(false);
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForEndOfFrame();
        try
        {
            int nWidth = (int)m_rtrImgBg.sizeDelta.x;
            int nHeight = (int)m_rtrImgBg.sizeDelta.y;
            // Centres the capture on the screen using the background size; on a 1920x1080 screen
            // with a 1284x742 background this gives x 319, y 170 and a 1283x741 capture.
            int nStartX = (Screen.width - nWidth) / 2 + 1;
            int nStartY = (Screen.height - nHeight) / 2 + 1;
            m_byScreenShot = ScreenShot(nWidth - 1, nHeight - 1, nStartX, nStartY);
        }
        catch (Exception)
        {
            // Any exception during capture leaves an empty array, which GetShareUrl treats as no
            // capture.
            m_byScreenShot = new byte[0];
        }

        yield return new WaitForSeconds(0.1f);
        // The UI is restored before the share request, so the overlay and tips appear over the
        // normal layout.
        UIPublicMain.instance.ShowChildCanvas(true);
        ShowScreenShotState(false);
        GetShareUrl(nSharePlat); 
    }


    /// <summary>
    /// 获取截屏数据
    /// </summary>
    /// <returns>截屏图片字节数组</returns>
    private byte[] ScreenShot(int nWidth, int nHeight, int nStartX, int nStartY)
    {
        //创建 Texture2D 的实例
        Texture2D texture = new Texture2D(nWidth, nHeight, TextureFormat.RGB24, true);

        //将纹理值设置为屏幕中渲染的内容
        texture.ReadPixels(new Rect(nStartX, nStartY, nWidth, nHeight), 0, 0, false);
        //应用修改后的纹理值
        texture.Apply();

        //对 texture 进行编码
        byte[] bytes = texture.EncodeToJPG(100);
        // Encodes as JPG at quality 100 from an RGB24 texture, so the image has no alpha.
        return bytes;
    }
}
