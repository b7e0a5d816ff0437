/*
 * Drives one cannon-level cell: it sets two images for an item ID from VIP sprite tables, shows a
 * cover while the cell is locked, and passes the ID to a callback when an unlocked cell is
 * clicked. Set must be called before a click can do anything.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIItemCannonLevel : MonoBehaviour
{
    int m_iItemId = -1;
    Image m_imgVip;
    Image m_ImageCannonLeve;
    GameObject m_goCover;
    Button m_btnItem;
    bool m_bInited = false;
    bool m_bUnocked = false;

    System.Action<int> AcClickCallBack;

    /// <summary>
    /// Children are found on the first Set instead of in Awake. m_bInited turns later calls into
    /// no-ops, so the click listener is added only once.
    /// </summary>
    void CheckInit()
    {
        if (m_bInited) return;

        m_bInited = true;

        m_imgVip = transform.FindChild("ImageVIP").GetComponent<Image>();
        m_ImageCannonLeve = transform.FindChild("ImageCannonLeve").GetComponent<Image>();
        m_goCover = transform.FindChild("ImageCover").gameObject;
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
        m_btnItem.onClick.AddListener(() =>
        {
            OnClick(m_btnItem);
        });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnItem)
        {
            // A click always plays the key sound, but calls back only when the cell is unlocked, a
            // callback exists and the ID is not the initial -1.
            if (m_bUnocked && AcClickCallBack != null)
            {
                if (m_iItemId >= 0)
                {
                    AcClickCallBack(m_iItemId);
                }
            }
        }
    }

    public void Set(int iItemID, string sRMBCount, bool bUnLocked, Action<int> AcClickCallBack)
    {
        CheckInit();
        m_bUnocked = bUnLocked;
        m_iItemId = iItemID;
        string sKey = iItemID.ToString();
        // Both images use the same ID string as their key, but from two different sprite tables.
        Util.MatchingSpriteFromDty(m_imgVip, sKey, AssetsLoadCtr.s_dtyVipSp);
        Util.MatchingSpriteFromDty(m_ImageCannonLeve, sKey, AssetsLoadCtr.s_dtyVipPlusSp);

        this.AcClickCallBack = AcClickCallBack;

        m_goCover.SetActive(!bUnLocked);
    }
}
