/*
 * Runs a three-step lottery guide in a fixed order: highlight the prize-ticket button, then the
 * central wheel, then a closing text tip. Each Show method returns early if a guide is active or
 * if CanShowType2 finds the step's bit already set. Steps two and three also require the step
 * before them to be the current type. Each step reports its bit (2, 4 and 8) to the server and to
 * DataStorage before showing the shared model1 overlay. The first two steps hand their Hide method
 * to a lottery panel as a callback, and the third hides itself after a timer.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIPublicPanelXSYD : UIPanelBase
{
    /// <summary>
    /// 显示抽奖界面指引
    /// </summary>
    public void ShowGuideType2_JiangQuanBtn()
    {
        // Only the first step waits for open pop-up pages; the later steps run inside the lottery
        // flow itself.
        if (HasShowPage())
        {
            return;
        }
        if (GuideState)
        {
            return;
        }
        if (!CanShowType2(EnGuideType2.JiangQuanBtn))
        {
            return;
        }
        // Init does nothing after its first run, and HideAllTip clears GuideState, so GuideState
        // is set again further down.
        Init();
        HideAllTip();
        ClearCurGuideType();

        m_enCurGuideType2 = EnGuideType2.JiangQuanBtn;
        // The second argument, 2, equals EnGuideType2.JiangQuanBtn, the bit that CanShowType2
        // tests against nFishGuide1.
        MsgHallDeal.instance.SendUpdateFresherGuide(0, 2, 0, 0);
        DataStorage.UpdateFresherGuide(0, 2, 0, 0);
        GuideState = true;
        CheckModel1();
        m_goModel1.SetActive(true);
        UIItemXSYDModel1 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel1>(m_goModel1);
        uiItemModel.Reset();
        uiItemModel.SetBox(true, new Vector2(-490.4f, 32.3f), new Vector2(302.6f, 97f));
        uiItemModel.SetFinger(true, new Vector2(-355f, -76f));
        uiItemModel.SetTip(true, new Vector2(-323, 169f), "哇塞！捕获奖金鱼可以抽奖\n让我们来看看有哪些大奖吧！");
        // Assigning the callback replaces any callback the button panel held before.
        UIGameShowChouJiangBtn.instance.AcGuideCallBack = () =>
        {
            HideGuideType2_JiangQuanBtn();
        };
    }

    public void HideGuideType2_JiangQuanBtn()
    {
        // Checking the type keeps a late callback from closing a different guide.
        // m_enCurGuideType2 is left as JiangQuanBtn, which ShowGuideType2_ChouJiang requires
        // before it runs.
        if (GuideState && m_enCurGuideType2 == EnGuideType2.JiangQuanBtn)
        {
            GuideState = false;
            if (m_goModel1)
            {
                m_goModel1.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 抽奖点击中央转盘
    /// </summary>
    public void ShowGuideType2_ChouJiang()
    {
        if (GuideState)
        {
            return;
        }
        if (!CanShowType2(EnGuideType2.ChouJiang))
        {
            return;
        }
        // This makes the wheel guide run only straight after the button guide.
        if (m_enCurGuideType2 != EnGuideType2.JiangQuanBtn)
        {
            return;
        }
        Init();
        HideAllTip();
        ClearCurGuideType();

        m_enCurGuideType2 = EnGuideType2.ChouJiang;
        MsgHallDeal.instance.SendUpdateFresherGuide(0, 4, 0, 0);
        DataStorage.UpdateFresherGuide(0, 4, 0, 0);
        GuideState = true;
        CheckModel1();
        m_goModel1.SetActive(true);
        UIItemXSYDModel1 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel1>(m_goModel1);
        uiItemModel.Reset();
        // This step only has a box and a finger, with no tip text.
        uiItemModel.SetBox(true, new Vector2(348.9f, -223.6f), new Vector2(270.5f, 109.3f));
        uiItemModel.SetFinger(true, new Vector2(480f, -329f));
        UIGamePanelChouJiangNew.instance.AcGuideCallBack = () =>
        {
            HideGuideType2_ChouJiang();
        };
    }

    public void HideGuideType2_ChouJiang()
    {
        if (GuideState && m_enCurGuideType2 == EnGuideType2.ChouJiang)
        {
            GuideState = false;
            if (m_goModel1)
            {
                m_goModel1.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 显示继续游戏的文字
    /// </summary>
    public void ShowGuideType2_JiangQuanTip()
    {
        if (GuideState)
        {
            return;
        }
        if (!CanShowType2(EnGuideType2.JiangQuanTip))
        {
            return;
        }
        // m_enCurGuideType2 still holds ChouJiang after its Hide method runs, so this check passes
        // only in sequence.
        if (m_enCurGuideType2 != EnGuideType2.ChouJiang)
        {
            return;
        }
        Init();
        HideAllTip();
        ClearCurGuideType();

        m_enCurGuideType2 = EnGuideType2.JiangQuanTip;
        MsgHallDeal.instance.SendUpdateFresherGuide(0, 8, 0, 0);
        DataStorage.UpdateFresherGuide(0, 8, 0, 0);
        GuideState = true;
        CheckModel1();
        m_goModel1.SetActive(true);
        UIItemXSYDModel1 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel1>(m_goModel1);
        uiItemModel.Reset();
        uiItemModel.SetTip(true, new Vector2(-323f, -130), "捕鱼还能兑话费，猴赛雷~\n还有各种实物大奖哦，加油吧！");
        // The timer callback clears itself before hiding, so it does not fire again.
        uiItemModel.SetTimeCallBack(5f, false, () =>
        {
            uiItemModel.ClearTimeCallBack();
            HideGuideType2_JiangQuanTip();
        });
    }

    public void HideGuideType2_JiangQuanTip()
    {
        if (GuideState && m_enCurGuideType2 == EnGuideType2.JiangQuanTip)
        {
            GuideState = false;
            if (m_goModel1)
            {
                m_goModel1.SetActive(false);
            }
        }
    }
}
