/*
 * Set fills the emoticon sprite by ID and shows a VIP badge only when AssetsLoadCtr lists a
 * required level above zero. A click plays the key sound and passes the stored ID to the callback.
 * Child lookups and the click hook run once, on the first Set.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 聊天面板中的一个表情：表情图和所需VIP等级标记，点击回报表情ID(VIP限制由面板判断)
/// </summary>
public class UIGameItemChatEmoticon : MonoBehaviour
{
    private int m_nEmoticonID;
    private Image m_imgEmoticon;
    private GameObject m_goVip;
    private Image m_imgVip;
    private bool m_bInited;
    private Action<int> AcChooseCallBack;

    private void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;

        m_imgEmoticon = transform.FindChild("ImageEmoticon").GetComponent<Image>();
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
            AcChooseCallBack(m_nEmoticonID);
        }
    }

    public void Set(int nEmoticonID, Action<int> AcChooseCallBack)
    {
        CheckInit();
        m_nEmoticonID = nEmoticonID;
        this.AcChooseCallBack = AcChooseCallBack;

        Util.MatchingSpriteFromDty(m_imgEmoticon, nEmoticonID.ToString(), AssetsLoadCtr.s_dtyChatEmoticons);
        // An ID missing from the VIP table counts as 0, which hides the badge.
        int nNeedVip = AssetsLoadCtr.s_dtyChatEmoticonsVip.ContainsKey(nEmoticonID) ? AssetsLoadCtr.s_dtyChatEmoticonsVip[nEmoticonID] : 0;
        m_goVip.SetActive(nNeedVip > 0);
        if (nNeedVip > 0)
        {
            Util.MatchingSpriteFromDty(m_imgVip, nNeedVip.ToString(), AssetsLoadCtr.s_dtyVipSp);
        }
    }
}
