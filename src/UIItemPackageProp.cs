/*
 * Shows one inventory slot for a prop: icon, count text, buy marker and selection highlight, and
 * reports the slot and prop ID on click. CheckInit hides everything, so a slot stays blank until
 * Set supplies a prop. Set then shows the icon and button and hands the count to UpdateCount,
 * which later calls can also use to adjust the count by a delta. SetOnSelect highlights the slot
 * whose prop ID matches the one given.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIItemPackageProp : MonoBehaviour
{
    Image m_imgProp;
    GameObject m_goImageBuy;
    Text m_txCount;
    Button m_btnProp;

    bool m_bInited = false;

    int m_iItemID = -1;
    int m_iPropID = -1;
    GlobalDef.tagPropItem m_PropItem = new GlobalDef.tagPropItem();

    Action<int,int> AcClickCallBack;
    GameObject m_goOnSelect;

    int m_nPropCount;

    /// <summary>
    /// 初始化
    /// </summary>
    void CheckInit()
    {
        if (m_bInited == true)
            return;
        m_bInited = true;
        m_imgProp = transform.FindChild("ImageProp").GetComponent<Image>();
        m_goImageBuy = transform.FindChild("ImageBuy").gameObject;
        m_txCount = transform.FindChild("TextCount").GetComponent<Text>();
        m_btnProp = transform.FindChild("ButtonProp").GetComponent<Button>();
        m_goOnSelect = transform.FindChild("ImageSelect").gameObject;
        m_btnProp.onClick.AddListener(()=> { OnClick(m_btnProp); });
        m_goOnSelect.SetActive(false);
        ClearProp();
    }
    void OnClick(Button btn)
    {
        //点击按钮音效  
        AudioCtr.instance.PlayKeySound();  
        if (btn == m_btnProp)
        {
            if (AcClickCallBack != null)
                AcClickCallBack(m_iItemID, m_iPropID);
        }
    }

    public void ClearProp()
    {
        m_imgProp.gameObject.SetActive(false);
        m_goImageBuy.SetActive(false);
        m_txCount.gameObject.SetActive(false);
        m_btnProp.gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置道具信息
    /// </summary>
    /// <param name="iItemID">格子id</param>
    /// <param name="PropItem">道具信息</param>
    /// <param name="iPropCount">道具数量</param>
    /// <param name="AcClickCallBack">点击回调</param>
    public void Set(int iItemID, GlobalDef.tagPropItem PropItem, int iPropCount, Action<int, int> AcClickCallBack)
    {
        CheckInit();
        m_iItemID = iItemID;
        m_PropItem = PropItem;
        m_iPropID = (int)m_PropItem.dwPropID;
        this.AcClickCallBack = AcClickCallBack;

        Util.MatchingSpriteFromDty(m_imgProp, m_iPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        m_imgProp.gameObject.SetActive(true);
        m_btnProp.gameObject.SetActive(true);

        m_nPropCount = iPropCount;
        UpdateCount(iPropCount, true);
    }
    public void SetOnSelect(int nPropID)
    {
        // Only the slot holding the given prop lights up, so calling this on every slot moves the
        // highlight.
        m_goOnSelect.SetActive(nPropID == m_iPropID ? true : false);
    }
    public void UpdateCount(int nPropCount,bool bReset)
    {
        // With bReset the value replaces the count; otherwise it is added. For example, a count of
        // 3 followed by UpdateCount(-1, false) becomes 2.
        m_nPropCount = bReset?nPropCount:m_nPropCount+nPropCount;
        if(m_nPropCount>0)
        {
            m_txCount.gameObject.SetActive(true);
            m_txCount.text = "" + m_nPropCount;
            m_goImageBuy.SetActive(false);
        }
        else if(m_PropItem.cbCanBuySys>0)//数量为0 可购买
        {
            m_txCount.gameObject.SetActive(false);
            // When Constant.s_bCanBuyLeiByGold is false, props 11 and 12 get no buy marker even
            // though they are buyable.
            if( !Constant.s_bCanBuyLeiByGold )
            {
                if( m_iPropID == 12 || m_iPropID == 11 )
                {
                    m_goImageBuy.SetActive(false);
                    return;
                }
            }
            
            m_goImageBuy.SetActive(true);
        }
        else
        {
            // Props that cannot be bought show an explicit 0, and this also applies when the count
            // has gone negative.
            m_txCount.gameObject.SetActive(true);
            m_txCount.text = "" + 0;
            m_goImageBuy.SetActive(false);
        }
    }
}
