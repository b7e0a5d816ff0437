/*
 * Local player's seat view. It adds an auto-fire button that asks GameLogic to toggle auto fire,
 * plus buttons that open the VIP bonus panel and chat. A click only sends the request; the
 * on-marker changes only when SetAutoFireState is called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 本家的玩家信息，多一个自动开炮按钮（发 220，服务器回 108 后切换自动开炮）
/// </summary>
public class UIGamePanelPlayerInfoSelf : UIGamePanelPlayerInfoBase
{
    private Button m_btnAutoFire;
    private GameObject m_goAutoFireOn;

    protected override void CheckInit()
    {
        // The auto-fire button serves as the init flag, so listeners are added once even though
        // Awake and every public method call CheckInit.
        if (m_btnAutoFire) return;
        base.CheckInit();
        m_btnAutoFire = transform.FindChild("ButtonAutoFire").GetComponent<Button>();
        m_goAutoFireOn = m_btnAutoFire.transform.FindChild("ImageOn").gameObject;
        m_goAutoFireOn.SetActive(false);
        m_btnAutoFire.onClick.AddListener(() =>
        {
            AudioCtr.instance.PlayKeySound();
            GameLogic.instance.ClientAutoFire();
        });
        transform.FindChild("ButtonVipPlus").GetComponent<Button>().onClick.AddListener(() => UIGamePanelVipPlus.instance.Show());
        transform.FindChild("ButtonChat").GetComponent<Button>().onClick.AddListener(() => UIGamePanelChat.instance.Show(Util.IsPlayerLeft(GameLogic.s_iSelfChairID)));
    }

    public override void SetAutoFireState(bool bAutoFire)
    {
        CheckInit();
        m_goAutoFireOn.SetActive(bAutoFire);
    }
}
