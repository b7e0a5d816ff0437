/*
 * Shows a small tip about one room's entry requirements, placed at a marker child named "Pos_"
 * plus the room id. The panel is found or built once in Init, which the instance getter forces.
 * ShowMsg fills and shows the tip and HideMsg hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelRoomMsg : MonoBehaviour
{
    private const string TAG = "UIPanelRoomMsg-> ";

    private static UIPanelRoomMsg _instance;
    public static UIPanelRoomMsg instance
    {
        get
        {
            // Init returns at once after its first run, so each access costs one flag check.
            _instance.Init();
            return _instance;
        }
    }

    private Transform m_trSelfPanel;

    private RectTransform m_rtrRoomItem;
    private Image m_imgRoomName;
    private Text m_txRoomRate;
    private Text m_txRoomGold;

    private bool m_bInited = false;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    public void Init()
    {
        if (m_bInited) { return; }
        m_bInited = true;
        m_trSelfPanel = transform.FindChild("PanelRoomMsg");
        if (m_trSelfPanel == null)//创建
        {
            GameObject goModelPanel = AssetsLoadCtr.GetUIPrefab("Plaza/PanelRoomMsg");
            GameObject goInsObj = Instantiate(goModelPanel) as GameObject;
            goInsObj.SetActive(false);
            goInsObj.name = "PanelRoomMsg";
            goInsObj.transform.SetParent(this.transform);
            goInsObj.transform.localScale = Vector3.one;
            RectTransform rtr = goInsObj.GetComponent<RectTransform>();
            rtr.anchorMin = new Vector2(0.5f, 0.5f);
            rtr.anchorMax = new Vector2(0.5f, 0.5f);
            rtr.sizeDelta = new Vector2(1284, 742);
            rtr.anchoredPosition3D = Vector3.zero;
            this.m_trSelfPanel = goInsObj.transform;
        }
        // The panel itself is activated while its tip child starts hidden, so nothing shows until
        // ShowMsg finds a position marker.
        m_trSelfPanel.gameObject.SetActive(true);
        m_rtrRoomItem = m_trSelfPanel.FindChild("PanelItem").GetComponent<RectTransform>();
        m_rtrRoomItem.gameObject.SetActive(false);
        m_imgRoomName = m_rtrRoomItem.FindChild("PanelImage/Image").GetComponent<Image>();
        m_txRoomRate = m_rtrRoomItem.FindChild("TextPao").GetComponent<Text>();
        m_txRoomGold = m_rtrRoomItem.FindChild("TextGold").GetComponent<Text>();
    }
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 显示提示信息
    /// </summary>
    public void ShowMsg(int nRoomID, int nMinRate, int nMaxRate, long lMinGold, long lMaxGold)
    {
        // A room id without a marker leaves the tip unchanged, hidden or still at its last
        // position.
        Transform trPos = m_trSelfPanel.FindChild("Pos_" + nRoomID);
        if (trPos)
        {
            m_rtrRoomItem.anchoredPosition3D = trPos.GetComponent<RectTransform>().anchoredPosition3D;
            m_rtrRoomItem.gameObject.SetActive(true);

            Util.MatchingSpriteFromDty(m_imgRoomName, nRoomID.ToString(), AssetsLoadCtr.s_dtyRoomIslandNameSp, false);
            m_txRoomRate.text = nMinRate + "倍炮以上";
            // Gold is shown in units of ten thousand with integer division. A minimum of 50000
            // with no maximum gives a minimum-only text starting "5". Minimum 15000 and maximum
            // 30000 give a range from 1 to 3. With both limits zero the gold line is hidden.
            if (lMaxGold == 0)
            {
                if (lMinGold == 0)
                {
                    m_txRoomGold.gameObject.SetActive(false);
                }
                else
                {
                    m_txRoomGold.gameObject.SetActive(true);
                    m_txRoomGold.text = lMinGold / 10000 + "万鱼币以上";
                }
            }
            else
            {
                m_txRoomGold.gameObject.SetActive(true);
                m_txRoomGold.text = lMinGold / 10000 + "万-" + lMaxGold / 10000 + "万鱼币";
            }
        }
    }
    /// <summary>
    /// 收起提示信息
    /// </summary>
    public void HideMsg()
    {
        m_rtrRoomItem.gameObject.SetActive(false);
    }
}
