/*
 * Shows the first in-battle tip on how to fire, reporting bit 4 in the type-1 argument. The
 * background rect and the tip position are mirrored by seat: a left chair gets negative x offsets,
 * and any other chair gets positive ones. A click anywhere in the 1280×740 area closes the guide.
 * If UIGamePanelUnlockGun says a gun can be unlocked, the unlock-gun guide follows.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIPublicPanelXSYD : UIPanelBase
{
    /// <summary>
    /// 玩家炮台背后，手指点击位置
    /// </summary>
    public void ShowGuideType1_OpenFire()
    {
        Init();
        HideAllTip();
        ClearCurGuideType();
        m_enCurGuideType1 = EnGuideType1.OpenFire;
        MsgHallDeal.instance.SendUpdateFresherGuide(4, 0, 0, 0);
        DataStorage.UpdateFresherGuide(4, 0, 0, 0);
        GuideState = true;
        CheckModel2();
        m_goModel2.SetActive(true);
        UIItemXSYDModel2 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel2>(m_goModel2);
        uiItemModel.Reset();
        // Both positions use the same IsPlayerLeft test, so the highlight and the tip always sit
        // on the same side.
        Vector4 v4BgRectPos = Util.IsPlayerLeft(GameLogic.s_iSelfChairID) ? new Vector4(-240.50f, -229.40f, 0, 0f) : new Vector4(241.85f, -229.40f, 0, 0f);
        Vector2 v2TipPos = Util.IsPlayerLeft(GameLogic.s_iSelfChairID) ? new Vector2(-318f, -304.71f) : new Vector2(322.2f, -304.71f);
        uiItemModel.SetShowBg(true, 108, v4BgRectPos);
        uiItemModel.SetPosTip(true, v2TipPos);
        uiItemModel.SetBox(true, new Vector2(0f, -50f), new Vector2(150f, 150f));
        uiItemModel.SetFinger(true, new Vector2(100f, -153f));
        uiItemModel.SetTip(true, new Vector2(0, 110f), "点击屏幕中任意位置即可发炮\n长按屏幕，可连续发炮");
        uiItemModel.SetClickCallBack(true, new Vector2(0f, 0), new Vector2(1280f, 740f), () =>
        {
            uiItemModel.ClearClickCallBacl();
            m_goModel2.SetActive(false);
            GuideState = false;
            // GuideState is already false here, which the unlock-gun guide requires.
            if (UIGamePanelUnlockGun.instance.IfCanUnlock())
            {
                ShowGuideType2_UnlockGun();
            }
        });
    }
}
