/*
 * Shows queued text messages one after another as a horizontal marquee on a panel that is visible
 * only while something is rolling. AddMsg filters, rewrites and queues each message, and CheckMsg
 * starts a roll for the next one. Each roll's DOTween sequence calls back once its item has moved
 * far enough, so the next message can follow. The flags m_bShowed, m_bCanFollow and m_bAllShowed
 * are shared by these callbacks and decide when a new roll may start and when the panel hides.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class UIPublicRollMessage : MonoBehaviour
{
    private static UIPublicRollMessage _instance;
    private Transform m_trSelfPanel;
    private GameObject m_goItemModel;
    private RectTransform m_rtrImageTextArea;
    private float m_fAreaWidth;
    private bool m_bShowed;

    private Queue<string> m_quMsg = new Queue<string>();
    private bool m_bOpenState = true;
    /// <summary>
    /// True when a new roll may start at once: set false as each roll starts and true again when
    /// that roll's follow callback fires.
    /// </summary>
    private bool m_bCanFollow;
    /// <summary>
    /// Set once a follow callback finds the queue empty; the panel hides only when this is set and
    /// no sequences remain.
    /// </summary>
    private bool m_bAllShowed;
    private bool m_bInited;

    private int m_nRollSpeed = 100;//滚动速度
    private int m_nRollInterval = 100;//滚动间隔（下一条消息滚动之前要符合的条件：当前这条消息滚动到显示间距之外）

    private List<int> m_liCanRollSceneID = new List<int>();
    private string m_sReplaceText = "快乐捕鱼大师";

    /// <summary>
    /// Running roll sequences and their item objects, tracked so ClearMsg can kill and destroy
    /// them.
    /// </summary>
    private List<Sequence> m_liAllSequence = new List<Sequence>();
    private List<GameObject> m_liItemObj = new List<GameObject>();

    public static UIPublicRollMessage instance
    {
        get
        {
            // Init does its work only on the first access because of m_bInited; later reads just
            // return the first instance kept by Awake.
            _instance.Init();
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void Init()
    {
        if (m_bInited)
            return;
        m_bInited = true;
        // Uses an existing child panel if there is one; otherwise loads the prefab and places a
        // 700 by 40 panel 220 units above the parent's centre.
        m_trSelfPanel = transform.FindChild("PanelRollMessage");
        if (m_trSelfPanel == null)
        {
            var obj = AssetsLoadCtr.GetUIPrefab("Public/PanelRollMessage");
            var goPanel = GameObject.Instantiate(obj);
            goPanel.SetActive(false);
            goPanel.name = "PanelRollMessage";
            goPanel.transform.SetParent(transform);
            goPanel.transform.localScale = Vector3.one;

            var rt = goPanel.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0.5f, 0.5f);
            rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(700, 40);
            rt.anchoredPosition3D = new Vector3(0, 220, 0);
            m_trSelfPanel = goPanel.transform;
        }
        
        m_rtrImageTextArea = m_trSelfPanel.FindChild("ImageTextArea").GetComponent<RectTransform>();
        // The text area's width is part of every roll's travel distance in StartRoll.
        m_fAreaWidth = m_rtrImageTextArea.sizeDelta.x;

        m_goItemModel = m_rtrImageTextArea.FindChild("ItemText").gameObject;
        m_goItemModel.SetActive(false);
        m_bOpenState = true;

        ShowPanel(false);

        // AddMsg accepts messages only while GameScene.s_iCurSceneID is 3 or 4.
        m_liCanRollSceneID = new List<int>();
        m_liCanRollSceneID.Add(3);
        m_liCanRollSceneID.Add(4);
    }

    public void OpenRoll(bool bOpen)
    {
        m_bOpenState = bOpen;
        if (!bOpen)
        {
            // Closing also drops queued messages and stops rolls already on screen; AddMsg ignores
            // new messages until the roll is reopened.
            ClearMsg();
        }
    }

    private void CheckMsg()
    {
        if (m_quMsg.Count > 0)
        {
            m_bAllShowed = false;
            m_bCanFollow = false;
            StartCoroutine(StartRoll(m_quMsg.Dequeue()));
        }
        else
        {
            m_bAllShowed = true;
        }
    }

    public void AddMsg(string sMsg)
    {
        if (!m_bOpenState)
            return;
        if (!m_liCanRollSceneID.Contains(GameScene.s_iCurSceneID))
            return;

        // A message carrying this marker passes only in its 3D form, which is rewritten to the
        // plain marker; other marked messages are dropped.
        if (sMsg.Contains("】渔场"))
        {
            if (sMsg.Contains("3D】渔场"))
            {
                sMsg = sMsg.Replace("3D】渔场", "】渔场");
            }
            else
            {
                return;
            }
        }
        if (sMsg.Contains(m_sReplaceText))
        {
            sMsg = sMsg.Replace(m_sReplaceText, "快乐渔夫");
        }

        sMsg = DataConvert.FilterColorMsg(sMsg);

        m_quMsg.Enqueue(sMsg);
        // On a hidden panel the first message starts at once. While rolling, a message starts at
        // once only if the last roll already passed its follow point with an empty queue;
        // otherwise it waits for the next follow callback.
        if (!m_bShowed)
        {
            m_bCanFollow = true;
            m_bAllShowed = false;
            ShowPanel(true);
            CheckMsg();
        }
        else if (m_bCanFollow)
        {
            CheckMsg();
        }
    }

    IEnumerator StartRoll(string sMsg)
    {
        GameObject goItem = Instantiate(m_goItemModel);
        goItem.transform.SetParent(m_rtrImageTextArea);
        goItem.GetComponent<Text>().text = sMsg;

        RectTransform rtrItem = goItem.GetComponent<RectTransform>();
        rtrItem.localScale = Vector3.one;
        rtrItem.anchoredPosition = Vector2.zero;
        goItem.SetActive(true);

        // The width is read only after this short wait that follows setting the text, and both the
        // roll time and the follow delay depend on it.
        yield return new WaitForSeconds(0.1f);

        float fWidth = rtrItem.sizeDelta.x;
        float fTotalLength = fWidth + m_fAreaWidth;

        Sequence sequence = DOTween.Sequence();

        // Example at speed 100: item width 300 and area width 600 give a 900-unit move lasting 9
        // s, and a follow callback at (300 + 100) / 100 = 4 s, when a 100-unit gap trails the
        // item.
        Tweener twMove = rtrItem.DOAnchorPos(new Vector2(-fTotalLength, 0), fTotalLength / m_nRollSpeed);
        sequence.Append(twMove);
        sequence.InsertCallback((fWidth + m_nRollInterval) / m_nRollSpeed, OnCanRollFollow);
        sequence.OnComplete(()=> { OnRollComplete(goItem, sequence); });

        m_liAllSequence.Add(sequence);
        m_liItemObj.Add(goItem);
    }

    void OnCanRollFollow()
    {
        m_bCanFollow = true;
        CheckMsg();
    }

    void OnRollComplete(GameObject goItem, Sequence sequence)
    {
        // Removal comes before the hide check, so the count covers only rolls still moving.
        if (m_liAllSequence.Contains(sequence))
            m_liAllSequence.Remove(sequence);

        if (goItem != null)
        {
            if (m_liItemObj.Contains(goItem))
            m_liItemObj.Remove(goItem);

            Destroy(goItem);
        }

        if (m_bAllShowed && m_liAllSequence.Count == 0)
        {
            ShowPanel(false);
        }
    }

    private void ShowPanel(bool bShow)
    {
        m_bShowed = bShow;
        if (m_trSelfPanel)
            m_trSelfPanel.gameObject.SetActive(bShow);
    }

    public void ClearMsg()
    {
        // Kill(false) stops each sequence without completing it, so OnRollComplete is not called
        // for it, and its item is destroyed here instead.
        ShowPanel(false);

        m_quMsg.Clear();
        for (int i = 0; i < m_liAllSequence.Count; i++)
        {
            if (m_liAllSequence[i] != null)
                m_liAllSequence[i].Kill(false);
        }
        m_liAllSequence.Clear();
        for (int i = 0; i < m_liItemObj.Count; i++)
        {
            if (m_liItemObj [i] != null)
                Destroy(m_liItemObj[i]);
        }
        m_liItemObj.Clear();
    }

    void OnDestroy()
    {
        ClearMsg();
    }
}
