using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 炮台等级(VIP加成)列表中的一项：VIP图标、加成图标和锁定遮罩，解锁后点击回报等级
/// </summary>
public class UIGameItemCannonLevel : MonoBehaviour
{
    int m_iItemId = -1;
    Image m_imgVip;
    Image m_imgCannonLevel;
    GameObject m_goCover;
    Button m_btnItem;
    bool m_bInited = false;
    bool m_bUnlocked = false;

    Action<uint> AcClickCallBack;

    void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;

        m_imgVip = transform.FindChild("ImageVIP").GetComponent<Image>();
        m_imgCannonLevel = transform.FindChild("ImageCannonLeve").GetComponent<Image>();
        m_goCover = transform.FindChild("ImageCover").gameObject;
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
        m_btnItem.onClick.AddListener(() => { OnClick(m_btnItem); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        // 锁定中的等级不响应
        if (btn == m_btnItem && m_bUnlocked && m_iItemId >= 0 && AcClickCallBack != null)
        {
            AcClickCallBack((uint)m_iItemId);
        }
    }

    public void Set(int iItemID, string sRMBCount, bool bUnLocked, Action<uint> AcClickCallBack)
    {
        CheckInit();
        m_iItemId = iItemID;
        m_bUnlocked = bUnLocked;
        this.AcClickCallBack = AcClickCallBack;

        string sKey = iItemID.ToString();
        Util.MatchingSpriteFromDty(m_imgVip, sKey, AssetsLoadCtr.s_dtyVipSp);
        Util.MatchingSpriteFromDty(m_imgCannonLevel, sKey, AssetsLoadCtr.s_dtyVipPlusSp);
        m_goCover.SetActive(!bUnLocked);
    }
}
