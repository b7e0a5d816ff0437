/*
 * Fills the dropped-torpedo display with one row per prop item, then turns the back light on. Each
 * row clones the hidden Item template under the same parent, sets its icon by prop ID and shows
 * "x" plus the count. ShowLight can later switch the light separately, and both entry points run
 * CheckInit first, so either may be called first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 掉落鱼雷展示框：每种鱼雷一个图标和数量，展示时背后有光效，飞向座位前关闭光效
/// </summary>
public class UIGameItemDropModelYulei : MonoBehaviour
{
    private GameObject m_goLight;
    private GameObject m_goItemModel;
    private List<GameObject> m_liGoItem = new List<GameObject>();
    private bool m_bInited;

    private void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;

        m_goLight = transform.FindChild("PanelLight").gameObject;
        m_goItemModel = transform.FindChild("PanelItemList").FindChild("Item").gameObject;
        // The template stays inactive; only its clones are shown.
        m_goItemModel.SetActive(false);
    }

    public void Set(List<GlobalDef.tagPropItemInfo> liItem)
    {
        CheckInit();
        // 对象池复用，先清掉上次的
        foreach (GameObject go in m_liGoItem)
        {
            if (go) Destroy(go);
        }
        m_liGoItem.Clear();

        foreach (GlobalDef.tagPropItemInfo item in liItem)
        {
            GameObject goItem = Instantiate(m_goItemModel);
            goItem.transform.SetParent(m_goItemModel.transform.parent);
            goItem.transform.localScale = Vector3.one;
            goItem.transform.localPosition = Vector3.zero;
            goItem.SetActive(true);
            Util.MatchingSpriteFromDty(goItem.transform.FindChild("ImageIcon").GetComponent<Image>(), item.dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
            goItem.transform.FindChild("TextCount").GetComponent<Text>().text = "x" + item.dwCount;
            m_liGoItem.Add(goItem);
        }
        ShowLight(true);
    }

    public void ShowLight(bool bShow)
    {
        CheckInit();
        m_goLight.SetActive(bShow);
    }
}
