/*
 * Set fills the phrase text by ID and shows a VIP badge only when AssetsLoadCtr lists a required
 * level above zero. A click plays the key sound and passes the stored ID to the callback. Child
 * lookups and the click hook run once, on the first Set.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 聊天面板中的一条短语：短语文字和所需VIP等级标记，点击回报短语ID(VIP限制由面板判断)
/// </summary>
public class UIGameItemChatPhrases : MonoBehaviour
{
    private int m_nPhrasesID;
    private Text m_txPhrases;
    private GameObject m_goVip;
    private Image m_imgVip;
    private bool m_bInited;
    private Action<int> AcChooseCallBack;

    private void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;

        m_txPhrases = transform.FindChild("TextPhrases").GetComponent<Text>();
        m_goVip = transform.FindChild("ImageVip").gameObject;
        m_imgVip = m_goVip.GetComponent<Image>();
        // The trigger is hooked once, so reusing the item with a new Set changes only the ID and
        // the callback.
        CustomEventTrigger.Get(gameObject, 0.3f).onClick += OnClick;
    }

    private void OnClick(GameObject go)
    {
        AudioCtr.instance.PlayKeySound();
        if (AcChooseCallBack != null)
        {
            AcChooseCallBack(m_nPhrasesID);
        }
    }

    public void Set(int nPhrasesID, Action<int> AcChooseCallBack)
    {
        CheckInit();
        m_nPhrasesID = nPhrasesID;
        this.AcChooseCallBack = AcChooseCallBack;

        // An ID with no phrase shows empty text, and an ID missing from the VIP table counts as 0.
        m_txPhrases.text = AssetsLoadCtr.s_dtyChatPhrases.ContainsKey(nPhrasesID) ? AssetsLoadCtr.s_dtyChatPhrases[nPhrasesID] : string.Empty;
        int nNeedVip = AssetsLoadCtr.s_dtyChatPhrasesVip.ContainsKey(nPhrasesID) ? AssetsLoadCtr.s_dtyChatPhrasesVip[nPhrasesID] : 0;
        m_goVip.SetActive(nNeedVip > 0);
        if (nNeedVip > 0)
        {
            Util.MatchingSpriteFromDty(m_imgVip, nNeedVip.ToString(), AssetsLoadCtr.s_dtyVipSp);
        }
    }
}
