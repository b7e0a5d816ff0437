/*
 * Shows a list of VIP items built from the VIP describe data, one item for each distinct nVipPlus
 * value, and lets the player pick one. The items are built on the first SetPanel call and reused
 * after that; later calls only refresh which item is selected. Show works as a toggle: it places
 * the content on the left or right depending on the player's seat and opens the panel, or hides
 * the panel if it is already shown. Clicking an item sends the level change to GameLogic,
 * refreshes the selection and hides the panel 0.2 s later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class UIGamePanelVipPlus : UIPanelBase
{
    /// <summary>
    /// Only the first instance to run Awake is stored here.
    /// </summary>
    public static UIGamePanelVipPlus instance;

    private Transform m_trSelfPanel;
    private Transform trContent;

    private RectTransform m_rtrPanelVipPlusList;
    private GameObject m_goItemVipPlus;
    private List<GameObject> m_liItemVipPlus = new List<GameObject>();
    private List<UIGameItemVipPlus> m_liScriptItemVipPlus = new List<UIGameItemVipPlus>();
    private Button m_btnBlack;

    /// <summary>
    /// Anchored positions for the content; Show picks one by which side the player's own chair is
    /// on.
    /// </summary>
    private Vector3 m_v3LeftVec3 = new Vector3(-535f, -75f, 0f);
    private Vector3 m_v3RightVec3 = new Vector3(532f, -75f, 0f);

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        m_trSelfPanel = transform.FindChild("PanelVipPlus");
        m_btnBlack = m_trSelfPanel.FindChild("ButtonBlack").GetComponent<Button>();

        trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.None, Ease.Linear);

        m_rtrPanelVipPlusList = trContent.FindChild("PanelVipPlusList").GetComponent<RectTransform>();
        // The first child of the list is the template that items are cloned from. It is
        // deactivated so that only the clones, placed beside it, are shown.
        m_goItemVipPlus = m_rtrPanelVipPlusList.GetChild(0).gameObject;
        m_goItemVipPlus.SetActive(false);

        m_trSelfPanel.gameObject.SetActive(false);
        m_btnBlack.onClick.AddListener(() =>
        {
            OnClick(m_btnBlack);
        });
    }

    void OnClick(Button btn)
    {
        if (btn == m_btnBlack)
        {
            Hide(true);
        }
    }

    public override void Show()
    {
        // If the panel is already showing, this call hides it instead of showing it.
        if (!ShowState)
        {
            SetPanel();

            if (Util.IsPlayerLeft(GameLogic.s_iSelfChairID))
            {
                trContent.transform.GetComponent<RectTransform>().anchoredPosition = m_v3LeftVec3;
            }
            else
            {
                trContent.transform.GetComponent<RectTransform>().anchoredPosition = m_v3RightVec3;
            }

            base.Show();
        }
        else
        {
            Hide(true);
        }
    }

    void SetPanel()
    {
        // Items already exist, so only the selection is refreshed. The third argument passed to
        // Set was computed when the items were first built.
        if (m_liScriptItemVipPlus.Count > 0)
        {
            SetItemList();
        }
        else
        {
            var mapScr = DataStorage.VIPDescribeInfoDty; ;
            var fish = DataStorage.FishParamResult;
            int nVip = fish.nVipOrder;

            ClearItemList();
            m_liScriptItemVipPlus.Clear();

            // Holds the nVipPlus values already used, so only the first entry for each value gets
            // an item. For example, entries with nVipPlus 1, 1, 2 give two items, using the
            // nVipLevel of the first entry with 1 and of the entry with 2.
            List<uint> liCheck = new List<uint>();

            uint nLevel = 0;
            uint nVipPlus = 1;
            for (int i = 0; i < mapScr.Values.Count; i++ )
            {
                if (liCheck.Contains(mapScr.Values[i].nVipPlus))
                {
                    continue;
                }

                nLevel = mapScr[mapScr.Keys[i]].nVipLevel;
                nVipPlus = mapScr[mapScr.Keys[i]].nVipPlus;
                liCheck.Add(nVipPlus);

                GameObject go = Instantiate(m_goItemVipPlus);
                go.transform.SetParent(m_goItemVipPlus.transform.parent);
                go.GetComponent<RectTransform>().localScale = Vector3.one;
                // Reparenting can leave a non-zero z, so z is reset to 0.
                Vector3 v3 = go.transform.localPosition;
                v3.z = 0f;
                go.transform.localPosition = v3;
                go.SetActive(true);

                m_liItemVipPlus.Add(go);

                UIGameItemVipPlus scr = go.GetComponent<UIGameItemVipPlus>();
                m_liScriptItemVipPlus.Add(scr);

                // The flag is true when the player's nVipOrder is at least this entry's level. For
                // example, nVipOrder 3 and level 5 give false.
                scr.Set(nLevel, nVipPlus, nVip >= nLevel, (level) =>
                {
                    ItemClickCallBack(level);
                }, () =>
                {
                    ItemHideCallBack();
                });
            }

            SetItemList();
        }
    }

    void SetItemList()
    {
        // Each item compares itself against the current cannon level of the player's own chair.
        int nLevel = GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].GetCannonLevel();
        if (m_liItemVipPlus != null)
        {
            foreach (UIGameItemVipPlus scr in m_liScriptItemVipPlus)
            {
                // The Unity null check skips scripts whose objects have been destroyed.
                if (scr)
                {
                    scr.SetSelect(nLevel);
                }
            }
        }
    }

    private void ItemHideCallBack()
    {
        Hide(true);
    }

    private void ItemClickCallBack(uint uVipLevel)
    {
        DataeyeStatistic.Record("游戏-VipPlus-" + uVipLevel);

        GameLogic.instance.ClientChangeVipPlusLevel(uVipLevel);
        SetItemList();
        // DelayHide closes the panel 0.2 s after the selection has been refreshed.
        Invoke("DelayHide", 0.2f);
    }

    private void ClearItemList()
    {
        // Destroys the cloned items and empties the object list; SetPanel clears the matching
        // script list itself.
        if (m_liItemVipPlus != null)
        {
            foreach (GameObject go in m_liItemVipPlus)
            {
                if (go)
                {
                    Destroy(go);
                }
            }
            m_liItemVipPlus.Clear();
        }
    }

    private void DelayHide()
    {
        Hide(true);
    }
}
