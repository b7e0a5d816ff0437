/*
 * Highlights the gun-unlock button with model1, a finger and a tip. It is skipped while a page is
 * open, while a guide is active, or once bit 1 is set. The open-fire guide's closing click chains
 * to it. UIGamePanelUnlockGun receives the Hide method as a callback. That method acts only while
 * this guide is the current one.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIPublicPanelXSYD : UIPanelBase
{
    /// <summary>
    /// 升级炮台指引，手指点击解锁位置
    /// </summary>
    public void ShowGuideType2_UnlockGun()
    {
        if (HasShowPage())
        {
            return;
        }
        if (GuideState)
        {
            return;
        }
        if (!CanShowType2(EnGuideType2.UnlockGun))
        {
            return;
        }
        Init();
        HideAllTip();
        ClearCurGuideType();

        m_enCurGuideType2 = EnGuideType2.UnlockGun;
        // Reports bit 1, the UnlockGun flag.
        MsgHallDeal.instance.SendUpdateFresherGuide(0, 1, 0, 0);
        DataStorage.UpdateFresherGuide(0, 1, 0, 0);
        GuideState = true;
        CheckModel1();
        m_goModel1.SetActive(true);
        UIItemXSYDModel1 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel1>(m_goModel1);
        uiItemModel.Reset();
        uiItemModel.SetBox(true, new Vector2(-487f, -69f), new Vector2(301.4f, 89f));
        uiItemModel.SetFinger(true, new Vector2(-346f, -168f));
        uiItemModel.SetTip(true, new Vector2(-322f, 100), "云钻可用于升级炮台哦！\n看看升级后的炮台威力吧！");
        UIGamePanelUnlockGun.instance.AcGuideCallBack = () =>
        {
            HideGuideType2_UnlockGun();
        };
    }

    public void HideGuideType2_UnlockGun()
    {
        // Matching the current type keeps a late unlock callback from hiding some other guide that
        // uses model1.
        if (GuideState && m_enCurGuideType2 == EnGuideType2.UnlockGun)
        {
            GuideState = false;
            if (m_goModel1)
            {
                m_goModel1.SetActive(false);
            }
        }
    }
}
