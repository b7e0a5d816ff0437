/*
 * Plays a background transition: it spawns the wave effect prefab under the PanelWave child and
 * plays the "zhuanchangshuibowen" clip on the Animation of the scene object named Beijingniuqu.
 */
using UnityEngine;

public class UIGamePanelWave : MonoBehaviour
{
    const string TAG = "UIGamePanelWave-> ";

    public static UIGamePanelWave instance;
    Transform m_trSelfPanel;

    GameObject m_goWaveEffect;

    Animation m_aniBeiJingNiuQu;

    void Awake()
    {
        // Later instances return early and leave their fields unset.
        if (instance != null)
            return;

        instance = this;

        m_trSelfPanel = transform.FindChild("PanelWave");
        m_trSelfPanel.gameObject.SetActive(true);

        // The object is looked up by name once; StarMove skips the clip if the component is
        // missing.
        m_aniBeiJingNiuQu = GameObject.Find("Beijingniuqu").GetComponent<Animation>();
    }

    void OnDestroy()
    {
    }
    
    void CreateWave()
    {
        GameObject Wave = AssetsLoadCtr.GetPrefab("Game/Wave");
        if (Wave)
        {
            GameObject go = UnityEngine.Object.Instantiate(Wave);
            go.transform.SetParent(m_trSelfPanel);
            // The effect is scaled by 7 and tilted -90° on X.
            go.transform.localScale = new Vector3(7f, 7f, 7f);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = new Vector3(-90f, 0,0);
            go.SetActive(true);
            // Each wave destroys itself after 5 s, so repeated calls do not pile up effects.
            Destroy(go, 5f);
        }
    }

    public  void  StarMove()
    {
        CreateWave();

        if (m_aniBeiJingNiuQu)
        {
            m_aniBeiJingNiuQu.Play("zhuanchangshuibowen");  
        }
    }
}
