/*
 * Lottery entry button. Set shows caught bonus fish against the fish needed for the relevant
 * raffle step, the gold pool and a can-draw marker. Show opens it, refreshes the ticket count and,
 * if a draw is possible, shows a guide pointer. A click runs the one-shot guide callback, then
 * opens the raffle detail only once raffle steps exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏界面的抽奖按钮：显示奖金鱼进度、奖池和奖券数，点击打开抽奖界面
/// </summary>
public class UIGameShowChouJiangBtn : MonoBehaviour
{
    public static UIGameShowChouJiangBtn instance;

    public Action AcGuideCallBack;

    private GameObject m_goSelfPanel;
    private Button m_btnChouJiang;
    private Text m_txFishCount;
    private Text m_txGoldPool;
    private Text m_txJiangQuan;
    private GameObject m_goCanChouJiang;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Transform trSelf = transform.FindChild("PanelChouJiangBtn");
        m_goSelfPanel = trSelf.gameObject;
        m_btnChouJiang = trSelf.FindChild("ButtonChouJiang").GetComponent<Button>();
        m_txFishCount = trSelf.FindChild("TextFishCount").GetComponent<Text>();
        m_txGoldPool = trSelf.FindChild("TextGoldPool").GetComponent<Text>();
        m_txJiangQuan = trSelf.FindChild("TextJiangQuan").GetComponent<Text>();
        m_goCanChouJiang = trSelf.FindChild("ImageCanChouJiang").gameObject;
        m_btnChouJiang.onClick.AddListener(OnClick);
        // The marker and the panel both start hidden until Set and Show.
        m_goCanChouJiang.SetActive(false);
        m_goSelfPanel.SetActive(false);
    }

    /// <summary>
    /// 进度对着能抽的那一档，不能抽时对着第一档
    /// </summary>
    public UIGameShowChouJiangBtn Set(uint uFishCount, uint uGoldPool, List<CMD_GameScene.CMD_S_Golden_Raffle_Step> liStep)
    {
        int nStep = GameLogic.s_bCanChouJiang ? GameLogic.s_nChouJiangStep : 0;
        // An index past the step list shows 0 needed; for example, step 3 with three steps gives
        // "uFishCount/0", and an empty list does too.
        uint uNeedFish = nStep < liStep.Count ? liStep[nStep].fish_count_ : 0;
        m_txFishCount.text = uFishCount + "/" + uNeedFish;
        m_txGoldPool.text = uGoldPool.ToString();
        m_goCanChouJiang.SetActive(GameLogic.s_bCanChouJiang);
        return this;
    }

    public void Show()
    {
        m_goSelfPanel.SetActive(true);
        UpdateJiangQuan();
        if (GameLogic.s_bCanChouJiang)
        {
            UIPublicPanelXSYD.instance2.ShowGuideType2_JiangQuanBtn();
        }
    }

    public void UpdateJiangQuan()
    {
        // Read from stored prop counts, so call this again after tickets change while the button
        // is shown.
        m_txJiangQuan.text = DataStorage.GetUserPropCount((int)CMD_GameScene.EmItemType.JIANG_QUAN).ToString();
    }

    private void OnClick()
    {
        AudioCtr.instance.PlayKeySound();
        if (AcGuideCallBack != null)
        {
            AcGuideCallBack();
            // Cleared after running, so each assigned guide callback fires once.
            AcGuideCallBack = null;
        }
        // 还没收到抽奖配置时不打开
        if (DataStorage.GoldenRaffleStepList.Count == 0)
        {
            return;
        }
        UIGamePanelChouJiangNew.instance.ShowDetail();
    }
}
