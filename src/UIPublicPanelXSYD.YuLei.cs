/*
 * Runs the torpedo guide as three flagged stages: 256 for the drop pop-up, 512 for using a torpedo
 * from the list, and 1024 for the tip shown when stock remains. The pop-up waits one second and
 * applies the usual checks. Its skip button also marks 512 and 1024, which ends the whole chain.
 * The timer or a full-screen click instead starts stage two. Stage two needs DropYuLei to be the
 * current type, opens the torpedo list, and points at the button that GuideUseYuLei reports. Stage
 * three is shown later by another caller once UseYuLei1 is current, and it stays up until
 * HideGuideType2_DropPropYuLei_3 is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIPublicPanelXSYD : UIPanelBase
{
    /// <summary>
    /// 显示鱼雷道具使用指引
    /// 先打开弹出框，到时或点击蒙版后继续
    /// </summary>
    public IEnumerator IEShowGuideType2_DropPropYuLei(int nPropID)
    {
        // This is an iterator, so its body runs only when a caller passes it to StartCoroutine.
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
        if (!CanShowType2(EnGuideType2.DropYuLei))
        {
            yield break;
        }
        Init();
        HideAllTip();
        ClearCurGuideType();
        m_enCurGuideType2 = EnGuideType2.DropYuLei;
        MsgHallDeal.instance.SendUpdateFresherGuide(0, 256, 0, 0);
        DataStorage.UpdateFresherGuide(0, 256, 0, 0);
        GuideState = true;
        CheckModel3();
        m_goModel3.SetActive(true);
        UIItemXSYDModel3 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel3>(m_goModel3);
        uiItemModel.Reset();
        uiItemModel.SetShowBg(true);
        uiItemModel.SetSkipButton(true, () =>
        {
            uiItemModel.ClearClickCallBack();
            uiItemModel.ClearTimeCallBack();
            GuideState = false;
            m_goModel3.SetActive(false);
            // 512 + 1024 = 1536, the UseYuLei1 and UseYuLei2 bits, so CanShowType2 rejects both
            // later stages.
            int nType = 512 + 1024;
            MsgHallDeal.instance.SendUpdateFresherGuide(0, nType, 0, 0);
            DataStorage.UpdateFresherGuide(0, nType, 0, 0);
            ClearCurGuideType();
        });

        //进来显示弹出面板
        uiItemModel.SetProp(true, true, -1, nPropID, new Vector2(0f, -101f));
        uiItemModel.SetTip(true, new Vector2(-247f, 130f), "恭喜获得" + DataStorage.GetPropName(nPropID) + "\n赶紧来试试威力如何吧！");
        uiItemModel.SetTimeCallBack(m_fPublicTipTime, false, () =>
        {
            //置为空，不然其他影响
            uiItemModel.ClearSkipCallBack();
            uiItemModel.ClearClickCallBack();


            // GuideState must be false before stage two starts, because that coroutine exits at
            // once when GuideState is set.
            GuideState = false;
            m_goModel3.SetActive(false);
            //隐藏当前界面，显示高亮场景中道具
            StartCoroutine(IEShowGuideType2_DropPropYuLei_2(nPropID));
        });
        uiItemModel.SetClickCallBack(true, Vector3.zero, new Vector2(1280f, 720f), () =>
        {
            uiItemModel.ClearSkipCallBack();
            GuideState = false;
            uiItemModel.ClearTimeCallBack();
            m_goModel3.SetActive(false);
            //隐藏当前界面，显示高亮场景中道具
            StartCoroutine(IEShowGuideType2_DropPropYuLei_2(nPropID));
        });
    }

    /// <summary>
    /// 显示场景中道具说明
    /// </summary>
    IEnumerator IEShowGuideType2_DropPropYuLei_2(int nPropID)
    {
        if (GuideState)
        {
            yield break;
        }
        if (!CanShowType2(EnGuideType2.UseYuLei1))
        {
            yield break;
        }
        // Skip clears the current type, but the timer and click callbacks do not, so only they can
        // reach this point.
        if(m_enCurGuideType2 != EnGuideType2.DropYuLei)
        {
            yield break;
        }
        // GuideState is set right after HideAllTip, so no other type-2 guide can start during the
        // half-second wait below.
        HideAllTip();
        GuideState = true;
        ClearCurGuideType();
        m_enCurGuideType2 = EnGuideType2.UseYuLei1;
        MsgHallDeal.instance.SendUpdateFresherGuide(0, 512, 0, 0);
        DataStorage.UpdateFresherGuide(0, 512, 0, 0);
        // The list stays open for 15 seconds. The guide's timer below is 15 - 1 = 14, so the
        // highlight closes a second before the list.
        float fShowTime = 15f;
        UIGamePanelYuLei.instance.ShowPanelYuLeiList(fShowTime);
        yield return new WaitForSeconds(0.5f);
        CheckModel2();
        m_goModel2.SetActive(true);
        UIItemXSYDModel2 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel2>(m_goModel2);
        uiItemModel.Reset();

        Vector2 v2PropBtnPos = Vector2.zero;

        // GuideUseYuLei returns the button position and registers the callback for using the
        // torpedo. When it returns zero, nothing is placed and no timer is set, although the
        // callback is still registered.
        v2PropBtnPos = UIGamePanelYuLei.instance.GuideUseYuLei(nPropID, () =>
         {
             GuideState = false;
             m_goModel2.SetActive(false);
             uiItemModel.ClearTimeCallBack();
             UIGamePanelYuLei.instance.ClearGuideCallBack();
         });
        if (v2PropBtnPos != Vector2.zero)
        {
            uiItemModel.SetTip(true, new Vector2(254f, 155f), "赶紧看看我的运气能炸出\n多少鱼币！");
            uiItemModel.SetBox_WorldPos(true, v2PropBtnPos, new Vector2(100f, 100f));
            uiItemModel.SetFinger_WorldPos(true, v2PropBtnPos + new Vector2(6f, -8f));
            uiItemModel.SetTimeCallBack(fShowTime - 1f, false, () =>
            {
                GuideState = false;
                m_goModel2.SetActive(false);
                uiItemModel.ClearTimeCallBack();
                UIGamePanelYuLei.instance.ClearGuideCallBack();
            });
        }
    }

    /// <summary>
    /// 显示使用完后还有库存时的提示
    /// </summary>
    public void ShowGuideType2_DropPropYuLei_3()
    {
        if (GuideState)
        {
            return;
        }
        if (!CanShowType2(EnGuideType2.UseYuLei2))
        {
            return;
        }
        // The type stays UseYuLei1 after stage two closes, because neither of its callbacks clears
        // it.
        if (m_enCurGuideType2 != EnGuideType2.UseYuLei1)
        {
            return;
        }
        Init();
        HideAllTip();
        ClearCurGuideType();
        m_enCurGuideType2 = EnGuideType2.UseYuLei2;
        MsgHallDeal.instance.SendUpdateFresherGuide(0, 1024, 0, 0);
        DataStorage.UpdateFresherGuide(0, 1024, 0, 0);
        GuideState = true;
        CheckModel2();
        m_goModel2.SetActive(true);
        UIItemXSYDModel2 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel2>(m_goModel2);
        uiItemModel.Reset();
        // This stage sets no timer or click callback.
        uiItemModel.SetTip(true, new Vector2(-324f, 128f), "点击屏幕任意位置投放鱼雷\n随机获得海量鱼币哦！");
    }

    public void HideGuideType2_DropPropYuLei_3()
    {
        // Hides the model and clears GuideState, so other guides can show again.
        if (m_goModel2 && GuideState)
        {
            m_goModel2.SetActive(false);
            GuideState = false;
        }
    }
}
