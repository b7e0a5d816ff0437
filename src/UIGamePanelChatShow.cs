/*
 * Displays incoming chat above players' seats, keeping at most one emoticon or phrase item per
 * chair, each cloned from hidden templates in the PanelChatShow panel. Init finds or instantiates
 * the panel once, keeps it active and hides both templates. The instance getter calls Init, so
 * callers only need Awake to have run first. Each show method removes what that chair was showing,
 * places a new clone at the player's chat anchor, and passes it the ID, a flip flag and the
 * 5-second auto-hide time.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

//游戏内聊天显示面板
public class UIGamePanelChatShow : MonoBehaviour {
    private const string TAG = "UIGamePanelChatShow-> ";
    private static UIGamePanelChatShow _instance;

    //面板PanelChatShow
    private Transform m_trSelfPanel;

    //模板表情、短语
    private GameObject m_goModelEmoticon;
    private GameObject m_goModelPhrases;

    //是否已初始化界面
    private bool m_bInited;

    //自动隐藏时间
    private float m_fAutoHideTime = 5f;
    //上次排序时的vip等级
    private int m_nLastSortVipLevel = -1;

    //当前显示中的聊天内容
    private Dictionary<int, GameObject> m_dtyCurShowChatItem = new Dictionary<int, GameObject>();

    public static UIGamePanelChatShow instance {
        get {
            _instance.Init();
            return _instance;
        }
    }

    void Awake() {
        if(null == _instance) {
            _instance = this;
        }
    }

    public void Init() {
        if(m_bInited) {
            return;
        }
        m_bInited = true;

        m_trSelfPanel = transform.FindChild("PanelChatShow");

        if(null == m_trSelfPanel) {
            GameObject goTemp = AssetsLoadCtr.GetUIPrefab("Game/PanelChatShow");
            GameObject goThis = Instantiate(goTemp) as GameObject;
            goThis.name = "PanelChatShow";
            goThis.transform.SetParent(transform);
            goThis.transform.localScale = Vector3.one;
            RectTransform rtTranShow = goThis.GetComponent<RectTransform>();
            rtTranShow.anchorMin = new Vector2(0.5f, 0.5f);
            rtTranShow.anchorMax = new Vector2(0.5f, 0.5f);
            rtTranShow.sizeDelta = new Vector2(1284, 742);
            rtTranShow.anchoredPosition3D = new Vector3(0, 0, -200);

            m_trSelfPanel = goThis.transform;
        }

        // The panel itself stays active; only the templates are hidden, and clones are shown one
        // by one.
        m_trSelfPanel.gameObject.SetActive(true);

        m_goModelEmoticon = m_trSelfPanel.FindChild("PanelChatEmoticon").gameObject;
        m_goModelEmoticon.SetActive(false);

        m_goModelPhrases = m_trSelfPanel.FindChild("PanelChatPhrases").gameObject;
        m_goModelPhrases.SetActive(false);
    }

    public void ShowChatEmoticon(int nChairID,int nEmoticonID) {
        // The emoticon table is keyed by string and the phrase table by int. Unknown IDs are
        // ignored, as are calls made before Init has found the templates.
        if(null == m_goModelEmoticon || !AssetsLoadCtr.s_dtyChatEmoticons.ContainsKey(nEmoticonID.ToString())) {
            return;
        }

        // Destroys the chair's previous item and drops its key, so the Add further down does not
        // hit a duplicate key.
        if(m_dtyCurShowChatItem.ContainsKey(nChairID)) {
            GameObject goHideShow = m_dtyCurShowChatItem[nChairID];
            if(goHideShow) {
                Destroy(goHideShow);
            }
            m_dtyCurShowChatItem.Remove(nChairID);
        }

        if(GameLogic.s_dtyPlayers.ContainsKey(nChairID)) {
            Vector3 v3Pos = GameLogic.s_dtyPlayers[nChairID].PosChatEmoticon;
            int nUpOrDown = GameLogic.s_dtyPlayers[nChairID].m_iUpOrDown;

            // A zero anchor is treated as having no chat position. Nothing is shown, and the chair
            // stays absent from the dictionary.
            if(v3Pos != Vector3.zero) {
                GameObject goItem = Instantiate(m_goModelEmoticon) as GameObject;
                goItem.transform.SetParent(m_goModelEmoticon.transform.parent);
                goItem.transform.localScale = Vector3.one;
                // The clone is placed at the world anchor first, then its local z is zeroed so it
                // lies in the parent's plane whatever depth the anchor had.
                goItem.transform.position = v3Pos;

                Vector3 vTemp = goItem.transform.localPosition;
                vTemp.z = 0;
                goItem.transform.localPosition = vTemp;

                // The flip flag is true only when m_iUpOrDown equals 1.
                goItem.AddComponent<UIGameItemChatShowEmoticon>().Set(nEmoticonID, nUpOrDown == 1, m_fAutoHideTime);

                goItem.SetActive(true);

                m_dtyCurShowChatItem.Add(nChairID, goItem);
            }
        }
    }

    /// <summary>
    /// Follows the emoticon path, using the phrase template, the PosChatPhrase anchor and the
    /// int-keyed phrase table.
    /// </summary>
    public void ShowChatPhrases(int nChairID, int nPhrasesID) {
        if(null == m_goModelPhrases || !AssetsLoadCtr.s_dtyChatPhrases.ContainsKey(nPhrasesID)) {
            return;
        }

        if(m_dtyCurShowChatItem.ContainsKey(nChairID)) {
            GameObject goHideShow = m_dtyCurShowChatItem[nChairID];
            if(goHideShow) {
                Destroy(goHideShow);
            }
            m_dtyCurShowChatItem.Remove(nChairID);
        }

        if(GameLogic.s_dtyPlayers.ContainsKey(nChairID)) {
            Vector3 v3Pos = GameLogic.s_dtyPlayers[nChairID].PosChatPhrase;
            int nUpOrDown = GameLogic.s_dtyPlayers[nChairID].m_iUpOrDown;

            if(v3Pos != Vector3.zero) {
                GameObject goItem = Instantiate(m_goModelPhrases) as GameObject;
                goItem.transform.SetParent(m_goModelPhrases.transform.parent);
                goItem.transform.localScale = Vector3.one;
                goItem.transform.position = v3Pos;

                Vector3 vTemp = goItem.transform.localPosition;
                vTemp.z = 0;
                goItem.transform.localPosition = vTemp;

                goItem.AddComponent<UIGameItemChatShowPhrases>().Set(nPhrasesID, nUpOrDown == 1, m_fAutoHideTime);

                goItem.SetActive(true);

                m_dtyCurShowChatItem.Add(nChairID, goItem);
            }
        }
    }
}
