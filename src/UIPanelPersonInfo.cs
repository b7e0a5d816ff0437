/*
 * Drives the lobby's personal info strip: avatar, VIP badge, nickname, level bar, gold, diamond
 * and red-packet totals, and a free red-packet countdown button. Awake looks up the child widgets
 * by hierarchy path and wires the buttons. Start fills them from GlobalUnits.s_gUserData and
 * DataStorage through SetUserInfo, and the public Update methods let other code refresh single
 * values later. SetFreeRedPackets picks the first free packet, and StartTimeDone registers a named
 * timer with TimerUnAffectMgr that ticks the countdown text and unlocks the button when it ends.
 * StopTimeDone cancels that timer before each restart and on destroy. Two web checks store
 * verification flags in DataStorage.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class UIPanelPersonInfo : MonoBehaviour {

    /// <summary>
    /// Prefixes the timer key so that StartTimeDone and StopTimeDone register and unregister under
    /// the same name.
    /// </summary>
    private const string TAG = "UIPanelPersonInfo-> ";

    /// <summary>
    /// Only the first instance is kept here, and later copies leave it unchanged.
    /// </summary>
    public static UIPanelPersonInfo instance;

    Transform m_trSelfPanel;
    Image m_imgHead;
    Button m_btnHead;
    Image m_imgHeadVipLevel;
    Text m_txUserName;
    Text m_txLevel;
    Image m_imgLevel;
    Button m_btnWXTeQuan;
    Text m_txGoldNum;
    Button m_btnGetGold;
    Text m_txDiamondNum;
    Button m_btnGetDiamond;
    Text m_txHongBao;
    Button m_btnDuiHuan;
    Transform m_trPanelGetHongBao;
    Button m_btnGetHongBao;
    Text m_txGetHongBaoTimeDone;
    GameObject m_goHongBaoFocus;

    Transform m_trPanelInfo;
    Transform trPanelHongBao;

    /// <summary>
    /// Copy of the first free packet found by SetFreeRedPackets; its dwID is sent when the packet
    /// button is clicked, and its unlock time feeds the countdown.
    /// </summary>
    GlobalDef.tagRedPacketsInfo m_FreeRedPacketsInfo;

    /// <summary>
    /// Display caps: a larger balance is shown as the cap, so 12,000,000,000 gold displays as
    /// 9999999999 before formatting.
    /// </summary>
    long m_lMaxShowGoldNum = 9999999999L;
    long m_lMaxShowDiamondNum = 99999999L;
    /// <summary>
    /// Last whole second written to the countdown text; -1 guarantees that the next SetTimeDoneText
    /// call writes.
    /// </summary>
    int m_nLastSecond = -1;

    void Awake() {
        if (instance == null) {
            instance = this;
        }

        // These paths must match the prefab hierarchy, because a missing child returns null and
        // the chained lookups after it throw.
        m_trSelfPanel = transform.FindChild("PanelMain/PanelPersonInfo");

        m_trPanelInfo = m_trSelfPanel.FindChild("PanelInfo");
        m_imgHead = m_trPanelInfo.FindChild("ButtonHead").GetComponent<Image>();
        m_btnHead = m_trPanelInfo.FindChild("ButtonHead").GetComponent<Button>();
        m_imgHeadVipLevel = m_trPanelInfo.FindChild("ImageHeadVip").GetComponent<Image>();
        m_txUserName = m_trPanelInfo.FindChild("TextName").GetComponent<Text>();
        m_txLevel = m_trPanelInfo.FindChild("TextLevel").GetComponent<Text>();
        m_imgLevel = m_trPanelInfo.FindChild("ImageLevel").GetComponent<Image>();
        m_btnWXTeQuan = m_trPanelInfo.FindChild("ButtonWXTeQuan").GetComponent<Button>();
        Transform trPanelGold = m_trSelfPanel.FindChild("PanelGold");
        m_txGoldNum = trPanelGold.FindChild("TextNum").GetComponent<Text>();
        m_btnGetGold = trPanelGold.FindChild("ButtonAddGold").GetComponent<Button>();
        Transform trPanelDiamond = m_trSelfPanel.FindChild("PanelDiamond");
        m_txDiamondNum = trPanelDiamond.FindChild("TextNum").GetComponent<Text>();
        m_btnGetDiamond = trPanelDiamond.FindChild("ButtonAddDiamond").GetComponent<Button>();
        trPanelHongBao = m_trSelfPanel.FindChild("PanelHongBao");
        m_txHongBao = trPanelHongBao.FindChild("TextNum").GetComponent<Text>();
        m_btnDuiHuan = trPanelHongBao.FindChild("ButtonDuiHuan").GetComponent<Button>();
        m_trPanelGetHongBao = m_trSelfPanel.FindChild("PanelGetHongBao");
        m_txGetHongBaoTimeDone = m_trPanelGetHongBao.FindChild("TextTimeDone").GetComponent<Text>();
        m_btnGetHongBao = m_trPanelGetHongBao.FindChild("ButtonGetHongBao").GetComponent<Button>();
        m_goHongBaoFocus = m_trPanelGetHongBao.FindChild("PanelFocus").gameObject;
        // The focus highlight stays hidden until SetCanOpenRedPackets marks the packet as
        // openable.
        m_goHongBaoFocus.SetActive(false);

        // 受用户信息回调控制，不开启
        m_imgHeadVipLevel.gameObject.SetActive(false);

        m_btnWXTeQuan.onClick.AddListener(() => { OnClick(m_btnWXTeQuan); });
        m_btnGetGold.onClick.AddListener(() => { OnClick(m_btnGetGold); });
        m_btnGetDiamond.onClick.AddListener(() => { OnClick(m_btnGetDiamond); });
        m_btnDuiHuan.onClick.AddListener(() => { OnClick(m_btnDuiHuan); });

        // The packet button goes through CustomEventTrigger instead of Button.onClick, so its
        // clicks reach the GameObject overload of OnClick.
        CustomEventTrigger.Get(m_btnGetHongBao.gameObject, 2.0f).onClick += OnClick;

        m_btnHead.onClick.AddListener(() => { OnClick(m_btnHead); });

        // Blanks the gold, diamond and packet texts so no stale numbers show before Start fills
        // them.
        ResetGold();
    }

    void Start() {
        SetUserInfo();

        // 由于删除红包总值更新请求，故一直显示
        trPanelHongBao.gameObject.SetActive(true);
    }

    /// <summary>
    /// Matches the sender by reference against the stored buttons, and each branch records a
    /// statistics event before opening the related panel.
    /// </summary>
    void OnClick(Button btn) {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnGetGold) {
            DataeyeStatistic.Record("大厅-主界面-加鱼币");
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold);
        } else if (btn == m_btnGetDiamond) {
            DataeyeStatistic.Record("大厅-主界面-加钻石");
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond);
        } else if (btn == m_btnHead) {
            DataeyeStatistic.Record("大厅-主界面-头像");
            UIPanelPersonAllInfo.instance.Show();
        } else if (btn == m_btnDuiHuan) {
            DataeyeStatistic.Record("大厅-主界面-领奖");
            UIPanelHuanFeiDuiHuan.instance.Show();
        } else if (btn == m_btnWXTeQuan) {
            DataeyeStatistic.Record("大厅-主界面-微信特权");
            UIPanelWXTeQuan.instance.Show();
        }
    }

    void OnClick(GameObject goBtn) {
        // Clicks are ignored while the button is disabled during the countdown, and a zero dwID
        // means no free packet was picked, so nothing is sent.
        if (goBtn == m_btnGetHongBao.gameObject && m_btnGetHongBao.enabled) {
            AudioCtr.instance.PlayKeySound();
            if (m_FreeRedPacketsInfo.dwID > 0) {
                DataeyeStatistic.Record("大厅-主界面-红包");
                MsgHallDeal.instance.SendOpenRedPacket(m_FreeRedPacketsInfo.dwID);
            }
        }
    }

    public void ResetGold() {
        m_txGoldNum.text = string.Empty;
        m_txDiamondNum.text = string.Empty;
        m_txHongBao.text = string.Empty;
    }

    void SetUserInfo() {
        // The face ID is used as a string key, and if no sprite is loaded for it the current head
        // image stays.
        string sFaceID = GlobalUnits.s_gUserData.wFaceID.ToString();
        if (AssetsLoadCtr.s_dtyHeadImgSp.ContainsKey(sFaceID)) {
            m_imgHead.sprite = AssetsLoadCtr.s_dtyHeadImgSp[sFaceID];
        }

        int nVipLevel = DataStorage.FishParamResult.nVipOrder;
        // Only a positive VIP order shows the badge, which overrides the hiding done in Awake.
        if (nVipLevel > 0) {
            Util.MatchingSpriteFromDty(m_imgHeadVipLevel, nVipLevel.ToString(), AssetsLoadCtr.s_dtyFriendVipSp);
            m_imgHeadVipLevel.gameObject.SetActive(true);
        } else {
            m_imgHeadVipLevel.gameObject.SetActive(false);
        }

        m_txUserName.text = GlobalUnits.s_gUserData.szNickName;

        UpdateGoldNum();
        UpdateDiamondNum();
        UpdateGameLevel();
        UpdateHongBaoNum();
        SetFreeRedPackets();

        // The WX privilege button is visible only for WX logins.
        m_btnWXTeQuan.gameObject.SetActive(DataStorage.LogonType == DataStorage.EmLogonType.WX);
    }

    /// <summary>
    /// 更新游戏等级经验
    /// </summary>
    public void UpdateGameLevel() {
        m_txLevel.text = "Lv." + DataStorage.FishParamResult.nGameLevel;

        long nExperience = DataStorage.FishParamResult.nExperience;
        long nUpValue = DataStorage.FishParamResult.nUpValue;
        if (nUpValue > 0) {
            // The fill is the ratio of experience to the next-level threshold, so 300 experience
            // against 1200 gives 0.25.
            m_imgLevel.fillAmount = (float)nExperience / (float)nUpValue;
        } else {
            // A zero or negative threshold shows a full bar and avoids dividing by zero.
            m_imgLevel.fillAmount = 1.0f;
        }
    }

    /// <summary>
    /// 更新游戏金币
    /// </summary>
    public void UpdateGoldNum() {
        // Clamped to m_lMaxShowGoldNum before formatting, so a very large balance cannot overflow
        // the label.
        long lCurGold = GlobalUnits.s_gUserData.lGameGold > m_lMaxShowGoldNum ? m_lMaxShowGoldNum : GlobalUnits.s_gUserData.lGameGold;
        m_txGoldNum.text = Util.NumToStrWithComma4(lCurGold);
    }

    public void UpdateDiamondNum() {
        long lCurDiamond = GlobalUnits.s_gUserData.lDiamond > m_lMaxShowDiamondNum ? m_lMaxShowDiamondNum : GlobalUnits.s_gUserData.lDiamond;
        m_txDiamondNum.text = Util.NumToStrWithComma4(lCurDiamond);
    }

    /// <summary>
    /// Despite its name, it also refreshes the red-packet total.
    /// </summary>
    public void UpdateGoldAndDiamondNum() {
        UpdateGoldNum();
        UpdateDiamondNum();
        UpdateHongBaoNum();
    }

    public void UpdateHongBaoNum() {
        // The red-packet total is written raw, with no cap or formatting, unlike gold and
        // diamonds.
        m_txHongBao.text = GlobalUnits.s_gUserData.lRedPackage.ToString();
    }

    //////////////////////////////////////////////////////////////////////////
    // 免费红包
    //////////////////////////////////////////////////////////////////////////

    public void SetFreeRedPackets() {
        // Cancels any countdown under the shared key before deciding whether to start a new one.
        StopTimeDone();

        bool bHasFreeRedpackets = false;
        // Takes the first entry of Free type in index order, and if none is found
        // m_FreeRedPacketsInfo keeps whatever it held before.
        for (int i = 0; i < DataStorage.RedPacketsDty.Count; ++i) {
            if (DataStorage.RedPacketsDty.Values[i].wType == (int)GlobalDef.EnPacketsType.Free) {
                bHasFreeRedpackets = true;
                m_FreeRedPacketsInfo = DataStorage.RedPacketsDty.Values[i];
                break;
            }
        }

        if (bHasFreeRedpackets) {
            // The cancel flag hides the panel even when a free packet exists, and no timer is
            // started.
            if (Constant.s_bCancelRedPacket) {
                m_trPanelGetHongBao.gameObject.SetActive(false);
                return;
            }
            m_trPanelGetHongBao.gameObject.SetActive(true);
            StartTimeDone();
        } else {
            m_trPanelGetHongBao.gameObject.SetActive(false);
        }
    }

    void StartTimeDone() {
        float fLeftTime = m_FreeRedPacketsInfo.dwUnLockTime;
        // A zero or negative unlock time makes the packet openable at once.
        if (fLeftTime <= 0) {
            SetCanOpenRedPackets();
            return;
        } else {
            // Padding keeps the first shown value whole: 5 becomes 5.2, which displays as 5 until
            // the timer drops below 5.
            fLeftTime += 0.2f;
        }

        // Stays disabled for the whole countdown, and the GameObject OnClick checks this flag.
        m_btnGetHongBao.enabled = false;
        m_goHongBaoFocus.SetActive(false);
        // Reset so the first SetTimeDoneText call below always writes, even if the same second was
        // shown by an earlier countdown.
        m_nLastSecond = -1;

        SetTimeDoneText((int)fLeftTime);
        // The tick callback runs at the 0.2f step with the time left, truncated to whole seconds,
        // and the completion callback unlocks the packet.
        TimerUnAffectMgr.Register(TAG + "FreeRedPackets", fLeftTime, 0.2f, (float fLeftTimer) => {
            SetTimeDoneText((int)fLeftTimer);
        }, () => {
            SetCanOpenRedPackets();
        });
    }

    void SetTimeDoneText(int nSecond) {
        // The text changes only when the whole second changes, so about five ticks share one
        // write.
        if (nSecond != m_nLastSecond) {
            m_nLastSecond = nSecond;
            m_txGetHongBaoTimeDone.text = TimeUtil.SecondToStrTime(nSecond);
        }
    }

    void StopTimeDone() {
        TimerUnAffectMgr.UnRegister(TAG + "FreeRedPackets");
    }

    void SetCanOpenRedPackets() {
        // Replaces the countdown text once the packet can be opened.
        m_txGetHongBaoTimeDone.text = "打开红包";
        m_btnGetHongBao.enabled = true;
        m_goHongBaoFocus.SetActive(true);
    }

    void OnDestroy() {
        // Removes the countdown registration along with this panel.
        StopTimeDone();
    }

    /// <summary>
    /// 检查是否实名认证
    /// </summary>
    public void CheckShiMingRenZheng() {
        // The success callback acts only if the reply parses. A success result sets
        // AlreadyShiMingRenZheng from IsCertification, where 1 means true and anything else false,
        // and any other result shows its message in a tip panel.
        WebInterface.instance.IsShiMingRenZheng((string strIsShiMingRenZhengResult) => {
            IsShiMingRenZheng isCertification = new IsShiMingRenZheng();
            if (ReadJson.ReadIsShiMingRenZhengResult(strIsShiMingRenZhengResult, ref isCertification)) {
                if (isCertification.Result == (int)GlobalDef.EnWebReturnValue.WebResultSuccess) {
                    if (isCertification.IsCertification == 1) {
                        DataStorage.AlreadyShiMingRenZheng = true;
                    } else {
                        DataStorage.AlreadyShiMingRenZheng = false;
                    }
                } else {
                    Debug.Log("isCertification.Message::" + isCertification.Message);
                    UIPublicPanelTip.instance.Show(isCertification.Message);
                }
            }
        }, (string sFailResult) => {
            // Request failures only show a small tip, and the stored flag is left unchanged.
            UIPublicSmallTip.instance.AddMsg(sFailResult, 0);
        });
    }

    /// <summary>
    /// 是否绑定手机
    /// </summary>
    public void CheckBangDingShouJi() {
        Debug.Log("检查是否绑定过手机");
        // Same flow as CheckShiMingRenZheng, but it stores AlreadyBangDingShouJi from IsPhoneBind,
        // where 1 means true.
        WebInterface.instance.IsBangDingShouJi((string strIsBangDingShouJiResult) => {
            Debug.Log("sShiMingRenZhengResult::" + strIsBangDingShouJiResult);
            IsBangDingShouJi isBangDingShouJi = new IsBangDingShouJi();
            if (ReadJson.ReadIsBangDingShouJiResult(strIsBangDingShouJiResult, ref isBangDingShouJi)) {
                if (isBangDingShouJi.Result == (int)GlobalDef.EnWebReturnValue.WebResultSuccess) {
                    if (isBangDingShouJi.IsPhoneBind == 1) {
                        DataStorage.AlreadyBangDingShouJi = true;
                    } else {
                        DataStorage.AlreadyBangDingShouJi = false;
                    }
                } else {
                    Debug.Log("isBangDingShouJi.Message::" + isBangDingShouJi.Message);
                    UIPublicPanelTip.instance.Show(isBangDingShouJi.Message);
                }
            }
        }, (string sFailResult) => {
            // Request failures only show a small tip, and the stored flag is left unchanged.
            UIPublicSmallTip.instance.AddMsg(sFailResult, 0);
        });
    }
}
