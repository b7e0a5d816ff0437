/*
 * Shows the claim record list. ShowDetail requests the records. When the reply parses with Result
 * 10000, it switches between the list view and the empty view, rebuilds one row per
 * DataStorage.ListLingQuJiLuInfo entry from a hidden template, and only then shows the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIPanelLingJiangJiLu : UIPanelBase {
    public static UIPanelLingJiangJiLu instance;
    private Transform m_trSelfPanel;

    private Button m_btnExit;
    private Button m_btnBlack;
    private List<GameObject> m_liGoLingQuJiLuItem = new List<GameObject >();

    private GameObject m_goLingJiLuQuItem;
    private Transform m_trHaveJiLU;
    private Transform m_trNoJiLU;

    void Awake()
    {
        // The first instance wins. The shared PanelHuaFeiDuiHuanParent is looked up and activated
        // here, as in UIPanelHuanFeiDuiHuan.
        if (instance == null)
        {
            instance = this;
        }

        Transform trParent = transform.FindChild("PanelHuaFeiDuiHuanParent");
        trParent.gameObject.SetActive(true);
        m_trSelfPanel = trParent.FindChild("PanelLingJiangJiLu");

        if (m_trSelfPanel == null)
        {
            GameObject goPrefab = AssetsLoadCtr.GetUIPrefab("Plaza/PanelLingJiangJiLu");
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(goPrefab);
            go.SetActive(false);
            go.name = "PanelLingJiangJiLu";
            go.transform.SetParent(trParent);
            go.transform.localScale = Vector3.one;

            RectTransform l_rect = go.GetComponent<RectTransform>();
            l_rect.anchorMin = new Vector2(0.5f, 0.5f);
            l_rect.anchorMax = new Vector2(0.5f, 0.5f);
            l_rect.sizeDelta = new Vector2(1284, 742);
            l_rect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            m_trSelfPanel = go.transform;
        }

        Transform trContent = m_trSelfPanel.FindChild("PanelContent");

        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow);
        Hide(false);

        m_trHaveJiLU =  trContent.FindChild("PanelHaveJiLU");
        m_trNoJiLU = trContent.FindChild("PanelNoJiLu");
        ScrollRect scroll = m_trHaveJiLU.FindChild("ScrollView").GetComponent<ScrollRect>();
        // The template row stays inactive; CreatAndSet clones it into the same scroll content.
        m_goLingJiLuQuItem = scroll.content.FindChild("Item").gameObject;
        m_goLingJiLuQuItem.SetActive(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();

        m_btnExit.onClick.AddListener(delegate () { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(delegate () { OnClick(m_btnBlack); });

        // Both views start hidden, so neither appears until ShowDetail knows whether records
        // exist.
        m_trHaveJiLU.gameObject.SetActive(false);
        m_trNoJiLU.gameObject.SetActive(false);

    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        if (btn == m_btnExit || btn == m_btnBlack)
        {
            // Uses Hide(false), unlike the parameterless Hide of the other panels.
            Hide(false);
        }
    }

    /// <summary>
    /// The panel opens only on a parsed reply with Result 10000. A parse failure or any other code
    /// leaves it closed with no message, and a request failure shows a small tip.
    /// </summary>
    public void ShowDetail()
    {
        WebInterface.instance.GetLingQuJiLuInfo(
            (string strLingQuJiLuInfo) =>
            {
                UnityEngine.Debug.Log("strLingQuJiLuInfo::" + strLingQuJiLuInfo);
                GetHuaFeiLingQuJiLuInfoResult JsonLingquJiLuInfo = new GetHuaFeiLingQuJiLuInfoResult();
                if (ReadJson.ReadLingQuJiLuInfoResult(strLingQuJiLuInfo, ref JsonLingquJiLuInfo))
                {
                    if(JsonLingquJiLuInfo.Result == 10000)
                    {
                        if (DataStorage.ListLingQuJiLuInfo.Count > 0)
                        {
                            UnityEngine.Debug.Log("DataStorage.ListDuiHuanItemInfo.Count::" + DataStorage.ListLingQuJiLuInfo.Count);
                            // With records: the list view is shown and rows are rebuilt before
                            // Show, so they exist before the panel becomes visible.
                            showHaveJiLu(true);
                            CreatAndSet();
                            Show();
                        }
                        else
                        {
                            // With no records, the empty view is shown, and rows from an earlier
                            // call stay in the hidden list view.
                            showHaveJiLu(false);
                            Show();
                            return;
                        }
                    }
                    
                }
            },
            (string sFailResult) =>
            {
                UIPublicSmallTip.instance.AddMsg(sFailResult, EnSmallTipMsgType.Gold);
            });
    }

    /// <summary>
    /// Destroys the previous rows first, then adds one clone per record in list order, each filled
    /// by UIItemHuaFeiLingQuJiLuItem.Set. With zero records the list view is left empty but active.
    /// </summary>
    private void CreatAndSet()
    {
        showHaveJiLu(true);
        ClearItemList();
        for (int i = 0; i < DataStorage.ListLingQuJiLuInfo.Count; i++)
        {
            GameObject goNew = (GameObject)GameObject.Instantiate(m_goLingJiLuQuItem);
            goNew.transform.SetParent(m_goLingJiLuQuItem.transform.parent);
            goNew.transform.localScale = Vector3.one;
            goNew.SetActive(true);
            m_liGoLingQuJiLuItem.Add(goNew);

            UIItemHuaFeiLingQuJiLuItem l_ui = Util.AddAnyComponent<UIItemHuaFeiLingQuJiLuItem>(goNew);
            l_ui.Set(DataStorage.ListLingQuJiLuInfo[i]);
        }
    }

    /// <summary>
    /// Skips entries Unity already reports as destroyed and empties the list, so repeated
    /// ShowDetail calls do not stack rows.
    /// </summary>
    private void ClearItemList()
    {
        if (m_liGoLingQuJiLuItem != null)
        {
            foreach (GameObject go in m_liGoLingQuJiLuItem)
            {
                if (go)
                {
                    Destroy(go);
                }
            }
            m_liGoLingQuJiLuItem.Clear();
        }
    }

    /// <summary>
    /// Always shows exactly one of the two views: true gives the list view, false the empty view.
    /// </summary>
    public void showHaveJiLu(bool bShow) {
        m_trHaveJiLU.gameObject.SetActive(bShow);
        m_trNoJiLU.gameObject.SetActive(!bShow);
    }
}
