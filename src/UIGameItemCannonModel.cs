/*
 * One cannon entry. Set fills the VIP badge, cannon and name sprites from AssetsLoadCtr by item
 * ID, shows the price cover while locked and stores the click callback. SetSelect shows the frame
 * when the given model equals the item ID. Child lookups run once, on the first Set or SetSelect,
 * so either may be called first.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 切换炮台界面中的一个炮台(每个VIP等级一个)：炮台图、炮名、解锁所需累计充值，
/// 解锁后点击回报炮台等级，当前使用的炮台显示选中框
/// </summary>
public class UIGameItemCannonModel : MonoBehaviour
{
    /// <summary>
    /// Stays -1 until Set runs, and OnClick ignores clicks while it is negative.
    /// </summary>
    int m_iItemId = -1;
    Image m_imgVip;
    Image m_imgCannon;
    Image m_imgCannonName;
    GameObject m_goCover;
    GameObject m_goSelect;
    Text m_txRMBCount;
    Button m_btnItem;
    bool m_bInited = false;
    bool m_bUnlocked = false;

    Action<int> AcClickCallBack;

    void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;

        m_imgVip = transform.FindChild("ImageVIP").GetComponent<Image>();
        m_imgCannon = transform.FindChild("ImageCannon").GetComponent<Image>();
        m_imgCannonName = transform.FindChild("ImageCannonName").GetComponent<Image>();
        m_goCover = transform.FindChild("ImageCover").gameObject;
        m_txRMBCount = m_goCover.transform.FindChild("TextRMBCount").GetComponent<Text>();
        m_goSelect = transform.FindChild("ImageSelect").gameObject;
        m_goSelect.SetActive(false);
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
        // The listener is added once here, so repeated Set calls replace the callback without
        // stacking listeners.
        m_btnItem.onClick.AddListener(() => { OnClick(m_btnItem); });
    }

    void OnClick(Button btn)
    {
        // The key sound plays even when a locked cannon is clicked.
        AudioCtr.instance.PlayKeySound();
        // 锁定中的炮台不响应
        if (btn == m_btnItem && m_bUnlocked && m_iItemId >= 0 && AcClickCallBack != null)
        {
            AcClickCallBack(m_iItemId);
        }
    }

    public void Set(int iItemID, string sRMBCount, bool bUnLocked, Action<int> AcClickCallBack)
    {
        CheckInit();
        m_iItemId = iItemID;
        m_bUnlocked = bUnLocked;
        this.AcClickCallBack = AcClickCallBack;

        string sKey = iItemID.ToString();
        Util.MatchingSpriteFromDty(m_imgVip, sKey, AssetsLoadCtr.s_dtyVipSp);
        Util.MatchingSpriteFromDty(m_imgCannon, sKey, AssetsLoadCtr.s_dtyVipPaoSp, true);
        Util.MatchingSpriteFromDty(m_imgCannonName, sKey, AssetsLoadCtr.s_dtyVipPaoNameSp, true);
        m_txRMBCount.text = sRMBCount;
        m_goCover.SetActive(!bUnLocked);
    }

    /// <summary> 当前使用的炮台等级与本项相同时显示选中 </summary>
    public void SetSelect(int nCurModel)
    {
        CheckInit();
        // Before any Set, m_iItemId is -1, so the frame shows only if nCurModel is also -1.
        m_goSelect.SetActive(m_iItemId == nCurModel);
    }
}
