/*
 * Horn-item counter. Start loads the stored horn count. UpdateCount either replaces the count
 * (bReset) or adds nCount as a delta, so 3 followed by UpdateCount(-1, false) shows 2.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 召唤（号角）道具的数量显示
/// </summary>
public class UIGamePanelZhaohuan : MonoBehaviour
{
    public static UIGamePanelZhaohuan instance;

    private Text m_txCount;
    private int m_nCount;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        m_txCount = transform.FindChild("PanelZhaohuan").FindChild("TextCount").GetComponent<Text>();
    }

    private void Start()
    {
        UpdateCount(DataStorage.GetUserPropCount((int)CMD_GameScene.EmItemType.HAO_JIAO), true);
    }

    public void UpdateCount(int nCount, bool bReset)
    {
        m_nCount = bReset ? nCount : m_nCount + nCount;
        m_txCount.text = m_nCount.ToString();
    }
}
