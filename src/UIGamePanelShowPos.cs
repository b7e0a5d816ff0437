/*
 * Shows the "PanelShowPos" hint with its content placed at a left or right offset, then hides it
 * after m_nLastTime seconds through Invoke. Awake caches the panel and hides it.
 */
using UnityEngine;

public class UIGamePanelShowPos : MonoBehaviour
{
    public static UIGamePanelShowPos instance;
    private Transform m_trSelfPanel;
    private RectTransform m_trContantRect;
    private float m_nLastTime = 2.5f;

    Vector3 Leftv3 = new Vector3(-319f, 0f, 0);
    Vector3 Rightv3 = new Vector3(322f, 0f, 0);

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        m_trSelfPanel = transform.FindChild("PanelShowPos");
        m_trContantRect = m_trSelfPanel.FindChild("Contant").GetComponent<RectTransform>();
        m_trSelfPanel.gameObject.SetActive(false);
    }
    
    public void SetPosition(bool IsLeft)
    {
        // On iPhone, when the target version is 1 and the check flag is set, the hint is not
        // shown.
        if (Application.platform == RuntimePlatform.IPhonePlayer && Constant.s_nTargetVersion==1&&Constant.s_bIsCheck)
        {
            return;
        }
        if (IsLeft)
        {
            m_trContantRect.localPosition = Leftv3;
            m_trSelfPanel.gameObject.SetActive(true);
            SetDelayHide();
        }
        else
        {
            m_trContantRect.localPosition = Rightv3;
            m_trSelfPanel.gameObject.SetActive(true);
            SetDelayHide();
        }
    }
    public void SetDelayHide()
    {
        // Schedules SetHide 2.5 seconds after the hint is shown.
        Invoke("SetHide",m_nLastTime);
    }
    private void SetHide(){
        m_trSelfPanel.gameObject.SetActive(false);
    }
}
