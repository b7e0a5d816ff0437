/*
 * Each torpedo use clones the hidden ItemYuLeiUse template under the panel, attaches a
 * UIGameItemYuLeiUse, starts it and keeps the script in a public list. A fire message is converted
 * to the self-type ID and passed, with the chair ID and target, to every listed item.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 鱼雷使用：每次使用复制一个 UIGameItemYuLeiUse（瞄准、倒计时、飞行、爆炸），开火消息转给对应的那个
/// </summary>
public class UIGamePanelYuLeiUse : UIPanelBase
{
    public static UIGamePanelYuLeiUse instance;

    public List<UIGameItemYuLeiUse> m_liScriptItemYuleiUse = new List<UIGameItemYuLeiUse>();

    private Transform m_trSelfPanel;
    private GameObject m_goItemYuLeiUse;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        m_trSelfPanel = transform.FindChild("PanelYuLeiUse");
        m_goItemYuLeiUse = m_trSelfPanel.FindChild("ItemYuLeiUse").gameObject;
        m_goItemYuLeiUse.SetActive(false);
    }

    public void UseYuLei(int nYuLeiType, int nCount, int nChairID)
    {
        GameObject goItem = Instantiate(m_goItemYuLeiUse);
        goItem.transform.SetParent(m_trSelfPanel);
        goItem.transform.localPosition = Vector3.zero;
        goItem.transform.localScale = Vector3.one;
        goItem.SetActive(true);
        UIGameItemYuLeiUse item = Util.AddAnyComponent<UIGameItemYuLeiUse>(goItem);
        m_liScriptItemYuleiUse.Add(item);
        item.UseYuLei(nYuLeiType, nCount, nChairID);
    }

    public void YuLeiFire(int nChairID, int nYuLeiType, int nCount, Vector3 v3TargetPos)
    {
        int nYuLeiID = Util.GetYuLeiSelfTypeID(nYuLeiType);
        // Iterates over a copy, so an item may change the list during its call without breaking
        // the loop.
        foreach (UIGameItemYuLeiUse item in m_liScriptItemYuleiUse.ToArray())
        {
            item.SetYuLeiFire(nChairID, nYuLeiID, v3TargetPos);
        }
    }
}
