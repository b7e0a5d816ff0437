/*
 * Fills one row of the VIP level list and reports clicks on it. CheckInit caches the child widgets
 * and adds the click listener once, whether Awake or Set runs first. Set stores the row ID, level
 * and callback, then picks the level sprite from the VIP sprite table, writes the experience text
 * and toggles the reached marker. A click plays the key sound and passes the stored ID, the level
 * and transform.localPosition to the callback. The Vector3 becomes a Vector2 by Unity's implicit
 * conversion, so z is dropped.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VIP等级列表中的一项：等级、所需经验，已达到时高亮；点击回报自己的位置用于弹出描述
/// </summary>
public class UIItemVip : MonoBehaviour
{
    private int m_iItemID;
    private uint m_uVipLevel;
    private Button m_btnItem;
    private Image m_imgVip;
    private Text m_txExperience;
    private GameObject m_goReached;
    /// <summary>
    /// Gets the item ID, the VIP level and the row's local position. It stays null until Set runs,
    /// and OnClick checks for that.
    /// </summary>
    private Action<int, uint, Vector2> AcClickCallBack;
    private bool m_bInited = false;

    void Awake()
    {
        CheckInit();
    }

    void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
        m_imgVip = transform.FindChild("ImageVip").GetComponent<Image>();
        m_txExperience = transform.FindChild("TextExperience").GetComponent<Text>();
        m_goReached = transform.FindChild("ImageReached").gameObject;
        m_btnItem.onClick.AddListener(() => { OnClick(m_btnItem); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnItem && AcClickCallBack != null)
        {
            AcClickCallBack(m_iItemID, m_uVipLevel, transform.localPosition);
        }
    }

    public void Set(int iItemID, uint uVipLevel, string sExperience, bool bReached, Action<int, uint, Vector2> AcClickCallBack)
    {
        CheckInit();
        m_iItemID = iItemID;
        m_uVipLevel = uVipLevel;
        this.AcClickCallBack = AcClickCallBack;
        Util.MatchingSpriteFromDty(m_imgVip, uVipLevel.ToString(), AssetsLoadCtr.s_dtyVipSp);
        m_txExperience.text = sExperience;
        m_goReached.SetActive(bReached);
    }
}
