/*
 * Starts the type-1 chain on the set-sail panel. It reports bit 1, darkens the screen with model1
 * and boxes the button. A click in the box hides the overlay and asks UIPanelQiHang to exit.
 * GuideState clears, and the room guide starts, only when that exit callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIPublicPanelXSYD : UIPanelBase
{
    public void ShowGuideType1_QiHang()
    {
        Init();
        HideAllTip();
        ClearCurGuideType();
        m_enCurGuideType1 = EnGuideType1.QiHang;
        MsgHallDeal.instance.SendUpdateFresherGuide(1, 0, 0, 0);
        DataStorage.UpdateFresherGuide(1, 0, 0, 0);
        GuideState = true;
        CheckModel1();
        m_goModel1.SetActive(true);
        UIItemXSYDModel1 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel1>(m_goModel1);
        uiItemModel.Reset();
        uiItemModel.SetShowBg(true);
        uiItemModel.SetBox(true, new Vector2(0f, -162.3f), new Vector2(275.79f, 114.2f));
        uiItemModel.SetFinger(true, new Vector2(117f, -248f));

        // The click area matches the box at (0, -162.3), so only the boxed button moves the guide
        // on.
        uiItemModel.SetClickCallBack(true, new Vector2(0, -162.3f), new Vector2(275.79f, 114.2f), () =>
        {
            uiItemModel.ClearClickCallBacl();
            m_goModel1.SetActive(false);
            UIPanelQiHang.instance.ClickExit(() =>
            {
                GuideState = false;
                // Runs after GuideState is reset, but the room guide does not depend on
                // GuideState.
                ShowGuideType1_InRoom();
            });
        });
    }
}
