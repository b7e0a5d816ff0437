/*
 * Guides the player through a dropped power prop with IDs 3 to 6 in three stages. The first stage
 * is a model3 pop-up introducing the prop, the second highlights the prop's button in the scene,
 * and the third clears that highlight. The pop-up waits one second, then checks for open pages, an
 * active guide and the prop's seen bit, and records that bit. Skip, the timer or a full-screen
 * click each close the pop-up. The timer and the click both move on to the button highlight, and
 * either pressing the button or a second timer ends it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIPublicPanelXSYD : UIPanelBase
{
    public void ShowGuideType2_DropProp(int nPropID)
    {
        // GetGuideType2_DropProp maps prop 3 to 16, 4 to 32, 5 to 64 and 6 to 128.
        var enType = GetGuideType2_DropProp(nPropID);
        if (enType == EnGuideType2.None)
        {
            return;
        }
        // The coroutine runs on this component, so it stops if the component is disabled or
        // destroyed.
        StartCoroutine(IEShowGuideType2_DropPropFour(enType, nPropID));
    }

    /// <summary>
    /// 显示聚.减.急.快.道具，使用指引
    /// 先打开弹出框，到时或点击蒙版后继续
    /// 1：弹出框，介绍当前道具
    /// 2：高亮道具，点击使用
    /// </summary>
    IEnumerator IEShowGuideType2_DropPropFour(EnGuideType2 enGuideType, int nPropID)
    {
        // The checks below see the state as it is one second after the drop, not at the moment of
        // the drop.
        yield return new WaitForSeconds(1f);
        //弹窗界面打开时
        if (HasShowPage())
        {
            yield break;
        }
        //有引导时
        if (GuideState)
        {
            yield break;
        }
        if (!CanShowType2(enGuideType))
        {
            yield break;
        }
        Init();
        HideAllTip();
        ClearCurGuideType();

        m_enCurGuideType2 = enGuideType;
        // The enum value is itself the bit. For example, prop 4 gives DropPropFreeze, so 32 is
        // sent.
        MsgHallDeal.instance.SendUpdateFresherGuide(0, (int)enGuideType, 0, 0);
        DataStorage.UpdateFresherGuide(0, (int)enGuideType, 0, 0);
        GuideState = true;
        CheckModel3();
        m_goModel3.SetActive(true);
        UIItemXSYDModel3 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel3>(m_goModel3);
        uiItemModel.Reset();
        uiItemModel.SetShowBg(true);

        //进来显示弹出面板
        uiItemModel.SetProp(true, false, nPropID, nPropID, new Vector2(0f, -101f));
        uiItemModel.SetTip(true, new Vector2(-247f, 130f), "恭喜获得神力道具！它将助你\n一臂之力！");
        // Skip clears both the click and timer callbacks, so neither of them can start stage two
        // afterwards.
        uiItemModel.SetSkipButton(true, () =>
        {
            uiItemModel.ClearClickCallBack();
            uiItemModel.ClearTimeCallBack();
            GuideState = false;
            m_goModel3.SetActive(false);
            ClearCurGuideType();
        });
        // The timer and the full-screen click each clear the other's callback, so stage two starts
        // only once.
        uiItemModel.SetTimeCallBack(m_fPublicTipTime, false, () =>
        {
            GuideState = false;
            uiItemModel.ClearClickCallBack();
            //隐藏当前界面，显示高亮场景中道具
            ShowGuideType2_DropPropFour_2(nPropID);
        });
        uiItemModel.SetClickCallBack(true, Vector3.zero, new Vector2(1280f, 720f), () =>
        {
            GuideState = false;
            uiItemModel.ClearTimeCallBack();
            //隐藏当前界面，显示高亮场景中道具
            ShowGuideType2_DropPropFour_2(nPropID);
        });
    }

    /// <summary>
    /// 显示场景中道具说明
    /// </summary>
    private void ShowGuideType2_DropPropFour_2(int nPropID)
    {
        // HideAllTip hides model3, which is then reactivated below. It also resets GuideState,
        // which is set again just after. The current type is kept.
        Init();
        HideAllTip();
        GuideState = true;
        CheckModel3();
        UIItemXSYDModel3 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel3>(m_goModel3);
        uiItemModel.gameObject.SetActive(true);
        uiItemModel.Reset();

        string strContent = GetPropDescribe(nPropID);
        Vector2 v2PropBtnPos = UIGamePanelProp.instance.GetPropBtnPos(nPropID);

        // A zero position means the button was not found. The tip and finger are then skipped, but
        // both callbacks below are still registered.
        if (v2PropBtnPos != Vector2.zero)
        {
            // GetPropDescribe returns empty text for IDs other than 3 to 6, so only the finger is
            // shown.
            if (!strContent.Equals(string.Empty))
            {
                uiItemModel.SetTip2_WorldPos(true, v2PropBtnPos + new Vector2(0f, 19f), strContent);
            }
            uiItemModel.SetFinger_WorldPos(true, v2PropBtnPos + new Vector2(0f, 10f));
        }
        // Pressing the button or the timer both end the guide. Whichever comes first ends it, and
        // the other later runs stage three again.
        UIGamePanelProp.instance.SetGuidePropBtnClickCallBack(nPropID, () =>
        {
            ShowGuideType2_DropPropFour_3(nPropID);
        });
        uiItemModel.SetTimeCallBack(m_fPublicTipTime, false, () =>
        {
            ShowGuideType2_DropPropFour_3(nPropID);
        });
    }

    /// <summary>
    /// HideAllTip leaves GuideState false, and the guide callback is removed from the prop button.
    /// </summary>
    private void ShowGuideType2_DropPropFour_3(int nPropID)
    {
        Init();
        HideAllTip();
        UIGamePanelProp.instance.ClearGuidePropBtnClickCallBack(nPropID);
    }

    /// <summary>
    /// Builds the tip by putting the prop's display name into a fixed sentence for each ID from 3
    /// to 6.
    /// </summary>
    private string GetPropDescribe(int nPropID)
    {
        string strName = DataStorage.GetPropName(nPropID);
        if (nPropID == 3)
        {
            return "使用【" + strName + "】，可以锁定任意鱼，让鱼无处可逃";
        }
        else if (nPropID == 4)
        {
            return "使用【" + strName + "】，可以冻住屏幕中所有鱼";
        }
        else if (nPropID == 5)
        {
            return "使用【" + strName + "】，捕鱼概率双倍提升";
        }
        else if (nPropID == 6)
        {
            return "使用【" + strName + "】，提高子弹发射速度";
        }
        return string.Empty;
    }
}
