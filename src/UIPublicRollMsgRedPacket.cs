/*
 * Rolls queued red-packet announcements across a panel as a marquee, using the same queue and
 * follow-callback scheme as the plain roll message. StringHelper splits each message into head,
 * body, VIP, money and trailing parts, which UIPublicItemRollMsgRedPacket lays out and measures.
 * AddMsg queues, and CheckMsg starts the next roll. OnCanRollFollow lets the next roll start once
 * the current item leaves a gap. OnRollComplete destroys finished items and hides the panel when
 * nothing is left.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.Text;

public class UIPublicRollMsgRedPacket : MonoBehaviour
{
    private static UIPublicRollMsgRedPacket _instance;
    private Transform m_trSelfPanel;
    private GameObject m_goItemModel;
    private RectTransform m_rtrImageTextArea;
    private float m_fAreaWidth;
    private bool m_bShowed;

    private Queue<string> m_quMsg = new Queue<string>();
    private bool m_bOpenState = true;
    private bool m_bCanFollow;
    private bool m_bAllShowed;
    private bool m_bInited;

    private int m_nRollSpeed = 100;//滚动速度
    private int m_nRollInterval = 100;//滚动间隔（下一条消息滚动之前要符合的条件：当前这条消息滚动到显示间距之外）

    private List<int> m_liCanRollSceneID = new List<int>();
    private string m_sReplaceText = "快乐捕鱼大师";

    private List<Sequence> m_liAllSequence = new List<Sequence>();
    private List<GameObject> m_liItemObj = new List<GameObject>();

    public static UIPublicRollMsgRedPacket instance
    {
        get
        {
            // Init does its work only on the first access because of m_bInited; later reads return
            // the instance kept by Awake.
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
        // Uses an existing child panel or loads the prefab as a 1284 by 742 panel centred on the
        // parent.
        m_trSelfPanel = transform.FindChild("PanelRollMsgRedPacket");
        if (m_trSelfPanel == null)
        {
            var obj = AssetsLoadCtr.GetUIPrefab("Public/PanelRollMsgRedPacket");
            var goPanel = GameObject.Instantiate(obj);
            goPanel.SetActive(false);
            goPanel.name = "PanelRollMsgRedPacket";
            goPanel.transform.SetParent(transform);
            goPanel.transform.localScale = Vector3.one;

            var rt = goPanel.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0.5f, 0.5f);
            rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(1284, 742);
            rt.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = goPanel.transform;
        }

        m_rtrImageTextArea = m_trSelfPanel.FindChild("ImageTextArea").GetComponent<RectTransform>();
        m_fAreaWidth = m_rtrImageTextArea.sizeDelta.x;

        m_goItemModel = m_rtrImageTextArea.FindChild("Item").gameObject;
        m_goItemModel.SetActive(false);
        m_bOpenState = true;

        ShowPanel(false);

        m_liCanRollSceneID = new List<int>();
        m_liCanRollSceneID.Add(3);
        m_liCanRollSceneID.Add(4);
    }

    public void OpenRoll(bool bOpen)
    {
        m_bOpenState = bOpen;
        if (!bOpen)
        {
            // Closing hides the panel and drops queued and rolling messages; AddMsg ignores new
            // ones until the roll is reopened.
            ShowPanel(false);
            ClearMsg();
        }
    }

    private void CheckMsg()
    {
        if (m_quMsg.Count > 0)
        {
            m_bAllShowed = false;
            m_bCanFollow = false;
            StartRoll(m_quMsg.Dequeue());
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
        Debug.Log("添加一条红包消息：" + sMsg);
        // No scene or marker filtering happens here; the only rewrite replaces the fixed name in
        // m_sReplaceText.
        if (sMsg.Contains(m_sReplaceText))
        {
            sMsg = sMsg.Replace(m_sReplaceText, "快乐渔夫");
        }

        m_quMsg.Enqueue(sMsg);
        // On a hidden panel the message starts at once; while rolling, it starts only if the last
        // follow callback found the queue empty, otherwise it waits in the queue.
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

    void StartRoll(string sMsg)
    {
        GameObject goItem = Instantiate(m_goItemModel);
        goItem.transform.SetParent(m_rtrImageTextArea);
        var item = Util.AddAnyComponent<UIPublicItemRollMsgRedPacket>(goItem);

        string sHead = string.Empty;
        StringBuilder sbBodyText = new StringBuilder();
        string sAfterMoney = string.Empty;

        string sVip = string.Empty;
        string sMoney = string.Empty;

        // Each step consumes the part of sMsg it parsed: Substring(nEndIndex + 1, Length -
        // nEndIndex - 1) keeps everything after the span, so length 20 with end index 7 keeps
        // characters 8 to 19.
        try
        {
            // Text before a VIP span becomes the head, and the span's content becomes the VIP
            // value.
            SpanStyleNormal sHeadVIP = StringHelper.ParsingSpanStyleNormal(sMsg, "VIP");
            if (sHeadVIP.bHas)
            {
                sVip = sHeadVIP.sAffect;
                sHead = sMsg.Substring(0, sHeadVIP.nStartIndex);
                sMsg = sMsg.Substring(sHeadVIP.nEndIndex + 1, sMsg.Length - sHeadVIP.nEndIndex - 1);
            }

            SpanStyleColor sUser = StringHelper.ParsingSpanStyleColor(sMsg);
            if (sUser.bHas)
            {
                // Without a VIP span, the text before the first colour span is the head; with one,
                // that text goes into the body.
                if (!sHeadVIP.bHas)
                {
                    sHead = sMsg.Substring(0, sUser.nStartIndex);
                }
                else
                {
                    sbBodyText.Append(sMsg.Substring(0, sUser.nStartIndex));
                }
                // The colour span is rebuilt with CombineColor from its colour and content before
                // it joins the body.
                sbBodyText.Append(StringHelper.CombineColor(sUser.sColor, sUser.sAffect));
                sMsg = sMsg.Substring(sUser.nEndIndex + 1, sMsg.Length - sUser.nEndIndex - 1);
            }
            // A second colour span, if present, joins the body together with the text in front of
            // it.
            SpanStyleColor sGame = StringHelper.ParsingSpanStyleColor(sMsg);
            if (sGame.bHas)
            {
                sbBodyText.Append(sMsg.Substring(0, sGame.nStartIndex));

                sbBodyText.Append(StringHelper.CombineColor(sGame.sColor, sGame.sAffect));
                sMsg = sMsg.Substring(sGame.nEndIndex + 1, sMsg.Length - sGame.nEndIndex - 1);
            }
            SpanStyleNormal sMoneyMsg = StringHelper.ParsingSpanStyleNormal(sMsg, "Money");
            // Text before the Money span ends the body, the span's content is the amount, and
            // everything after it becomes sAfterMoney.
            if (sMoneyMsg.bHas)
            {
                sbBodyText.Append(sMsg.Substring(0, sMoneyMsg.nStartIndex));
                sMoney = sMoneyMsg.sAffect;
                sAfterMoney = sMsg.Substring(sMoneyMsg.nEndIndex + 1, sMsg.Length - sMoneyMsg.nEndIndex - 1);
            }
        }
        catch(System.Exception e)
        {
            // A parse failure is logged, and the item is still set with whichever parts were
            // filled before the failure.
            Debug.LogError(e);
        }

        item.Set(sHead, sbBodyText.ToString(), sAfterMoney, sVip, sMoney);
        RectTransform rtrItem = goItem.GetComponent<RectTransform>();
        rtrItem.localScale = Vector3.one;
        rtrItem.anchoredPosition = Vector2.zero;
        goItem.SetActive(true);

        // The width comes from TotalLength right after Set, with no wait. The timing uses the same
        // formula as the plain roll: width 500 and area 1000 give a 15 s move and a follow
        // callback at 6 s.
        float fWidth = item.TotalLength;
        float fTotalLength = fWidth + m_fAreaWidth;

        Sequence sequence = DOTween.Sequence();

        Tweener twMove = rtrItem.DOAnchorPos(new Vector2(-fTotalLength, 0), fTotalLength / m_nRollSpeed);
        sequence.Append(twMove);
        sequence.InsertCallback((fWidth + m_nRollInterval) / m_nRollSpeed, OnCanRollFollow);
        sequence.OnComplete(() => { OnRollComplete(goItem, sequence); });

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
        if (m_liAllSequence.Contains(sequence))
            m_liAllSequence.Remove(sequence);

        if (goItem != null)
        {
            if (m_liItemObj.Contains(goItem))
                m_liItemObj.Remove(goItem);

            Destroy(goItem);
        }

        // The panel hides only after the last follow callback found the queue empty and every
        // sequence has finished.
        if (m_bAllShowed && m_liAllSequence.Count == 0)
        {
            ShowPanel(false);
        }
    }

    private void ShowPanel(bool bShow)
    {
        m_bShowed = bShow;
        m_trSelfPanel.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// Resets m_bShowed and m_bCanFollow and hides the panel directly; the null check lets this run
    /// from OnDestroy even if Init never set the panel.
    /// </summary>
    public void ClearMsg()
    {
        m_quMsg.Clear();
        // Kill(false) does not complete the sequences, so OnRollComplete is skipped and the items
        // are destroyed below.
        for (int i = 0; i < m_liAllSequence.Count; i++)
        {
            if (m_liAllSequence[i] != null)
                m_liAllSequence[i].Kill(false);
        }
        m_liAllSequence.Clear();
        for (int i = 0; i < m_liItemObj.Count; i++)
        {
            if (m_liItemObj[i] != null)
                Destroy(m_liItemObj[i]);
        }
        m_liItemObj.Clear();
        m_bShowed = false;
        m_bCanFollow = true;
        if (m_trSelfPanel != null)
            m_trSelfPanel.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        ClearMsg();
    }
}
