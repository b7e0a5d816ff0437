/*
 * Burst-period total. Set writes the gold total and returns this for chaining into Show, which
 * opens the panel and hides it after m_fShowTime (3 seconds). A second Show restarts that timer
 * instead of stacking hides.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 暴击时段结束时显示这段时间共得的金币，几秒后自动隐藏
/// </summary>
public class UIGameShowBaoJiEnd : MonoBehaviour
{
    public static UIGameShowBaoJiEnd instance;

    private GameObject m_goSelfPanel;
    private Text m_txGold;
    private float m_fShowTime = 3f;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Transform trSelf = transform.FindChild("PanelBaoJiEnd");
        m_goSelfPanel = trSelf.gameObject;
        m_txGold = trSelf.FindChild("TextGold").GetComponent<Text>();
        Hide();
    }

    public UIGameShowBaoJiEnd Set(uint uTotalGold)
    {
        m_txGold.text = uTotalGold.ToString();
        return this;
    }

    public void Show()
    {
        m_goSelfPanel.SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", m_fShowTime);
    }

    public void Hide()
    {
        CancelInvoke("Hide");
        m_goSelfPanel.SetActive(false);
    }
}
