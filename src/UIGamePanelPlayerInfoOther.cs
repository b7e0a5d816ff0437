/*
 * Another player's seat view. It adds a head button that plays the key sound and opens a personal
 * info box, filled from the stored user data and moving between the box's start position and the
 * PosPersonInfoBox marker.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 其他玩家的信息，点头像（或入座时）弹出他的资料框，可加好友
/// </summary>
public class UIGamePanelPlayerInfoOther : UIGamePanelPlayerInfoBase
{
    private Button m_btnHead;
    private UIGamePanelPlayerPersonInfoBox m_PersonInfoBox;
    private Vector3 m_v3BoxStartPos;
    private Vector3 m_v3BoxEndPos;

    protected override void CheckInit()
    {
        // The head button doubles as the init flag, so base.CheckInit runs inside this first pass
        // and the listener is added only once.
        if (m_btnHead) return;
        base.CheckInit();
        m_btnHead = transform.FindChild("ButtonHead").GetComponent<Button>();
        m_btnHead.onClick.AddListener(() =>
        {
            AudioCtr.instance.PlayKeySound();
            ShowPersonInfoBox();
        });
        Transform trBox = transform.FindChild("PanelPersonInfoBox");
        m_v3BoxStartPos = trBox.position;
        m_v3BoxEndPos = transform.FindChild("PosPersonInfoBox").position;
        m_PersonInfoBox = Util.AddAnyComponent<UIGamePanelPlayerPersonInfoBox>(trBox);
        trBox.gameObject.SetActive(false);
    }

    public override void ShowPersonInfoBox()
    {
        CheckInit();
        m_PersonInfoBox.SetPlayerInfo(m_UserData, m_v3BoxStartPos, m_v3BoxEndPos, null);
        m_PersonInfoBox.Show();
    }
}
