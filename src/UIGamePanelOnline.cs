/*
 * Online-reward panel. Show first recounts the claimable rewards, then opens. UpdateAlGet counts
 * how many masks in g_dwOnlineRewardType share a bit with the room logon flag, shows that count,
 * and enables claiming only above zero. Exit hides the panel; claim sends the claim-all request
 * through RoomView and leaves the panel open.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 在线奖励界面：显示可领的在线奖励数，一键领取（房间服 SUB_GR_GET_ONLINEREWARD）
/// </summary>
public class UIGamePanelOnline : UIPanelBase
{
    public static UIGamePanelOnline instance;

    private Button m_btnExit;
    private Button m_btnGet;
    private Text m_txCount;

    private void Awake()
    {
        // Only the first instance becomes the static instance; later ones still initialise but
        // can't be reached through it.
        if (instance == null)
        {
            instance = this;
        }
        Transform trSelf = transform.FindChild("PanelOnline");
        Transform trContent = trSelf.FindChild("PanelContent");
        SetSelfAndContent(trSelf, trContent, EmShowType.Scale1, Ease.Linear);
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnGet = trContent.FindChild("ButtonGet").GetComponent<Button>();
        m_txCount = trContent.FindChild("TextCount").GetComponent<Text>();
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnGet.onClick.AddListener(() => { OnClick(m_btnGet); });
        base.Hide(false);
    }

    public override void Show()
    {
        UpdateAlGet();
        base.Show();
    }

    /// <summary>
    /// 按房间登录时的可领标志（按位）刷新，返回是否还有没领的
    /// </summary>
    public bool UpdateAlGet()
    {
        int nLeft = 0;
        uint uFlag = FishGameCfg.RoomLogonSuccess.dwOnlineRewardFlag;
        for (int i = 0; i < GlobalDef.g_dwOnlineRewardType.Length; i++)
        {
            // Example: flag 5 with masks 1, 2 and 4 counts 2, because 1 and 4 overlap the flag and
            // 2 does not.
            if ((uFlag & GlobalDef.g_dwOnlineRewardType[i]) != 0)
            {
                nLeft++;
            }
        }
        m_txCount.text = nLeft.ToString();
        m_btnGet.interactable = nLeft > 0;
        return nLeft > 0;
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit)
        {
            Hide(true);
        }
        else if (btn == m_btnGet)
        {
            RoomView.m_RoomInstance.SendGetAllOnLineReward();
        }
    }
}
