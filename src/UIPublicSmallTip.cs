/*
 * Shows short tips one at a time in a single reused item that fades in, stays and fades out.
 * AddMsg trims and queues the text and starts a repeating CheckMsg poll. The poll dequeues the
 * next tip only when no fade is running, sizes the background to the text and plays one of two
 * reusable DOTween sequences. It stops itself once the queue is empty. The shorter sequence is
 * chosen whenever more tips are waiting, and its end callback clears m_bTweenState so the poll can
 * move on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class UIPublicSmallTip : MonoBehaviour
{
    struct StMsg
    {
        public string sMsg;
        public int nIgnoreLength;
    }
    private static UIPublicSmallTip _instance;
    private Transform m_trSelfPanel;
    private GameObject m_goItemModel;
    private Text m_txTip;
    private Image m_imgTextBg;
    private float m_fShowAndHideTime = 0.4f;
    private float m_fStayTime = 1.5f;
    private int m_nMaxLength = 60;

    private Color m_colorImageBgOri;
    private Color m_colorTextOri;

    /// <summary>
    /// Fade targets are the original colours with alpha 0, and for the quick sequence with alpha
    /// 0.5.
    /// </summary>
    private Color m_colorImageBgTar;
    private Color m_colorTextTar;

    private Color m_colorTextTarQuick;
    private Color m_colorImageBgTarQuick;
    /// <summary>
    /// True from dequeue until the playing sequence completes; CheckMsg starts nothing while it is
    /// set.
    /// </summary>
    private bool m_bTweenState;

    private float m_fQuickRate = 0.6f;
    /// <summary>
    /// Set while the CheckMsg poll is scheduled, so repeated AddMsg calls do not schedule it twice.
    /// </summary>
    private bool bInvokeState;
    private bool m_bInited;

    private Queue<StMsg> m_quMsg = new Queue<StMsg>();
    private Sequence m_SequenceNormal;
    private Sequence m_SequenceQuick;

    /// <summary>
    /// Last accepted tip, which AddMsg compares against to skip repeats.
    /// </summary>
    private string m_sLastMsg = string.Empty;

    public static UIPublicSmallTip instance
    {
        get
        {
            // Init does its work only once because of m_bInited; this returns the instance kept by
            // Awake.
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
        m_trSelfPanel = this.transform.FindChild("PanelSmallTip");
        if (m_trSelfPanel == null)
        {
            var obj = AssetsLoadCtr.GetUIPrefab("Public/PanelSmallTip");
            var goPanel = Instantiate(obj);
            goPanel.SetActive(false);
            goPanel.name = "PanelSmallTip";
            goPanel.transform.SetParent(transform);
            goPanel.transform.localScale = Vector3.one;

            var rt = goPanel.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0.5f, 0.5f);
            rt.anchorMax = new Vector2(0.5f, 0.5f);
            // A loaded panel becomes a 1 by 1 rect at the parent's centre.
            rt.sizeDelta = new Vector2(1, 1);
            rt.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = goPanel.transform;
        }

        m_goItemModel = m_trSelfPanel.FindChild("PanelItem").gameObject;
        m_imgTextBg = m_goItemModel.transform.FindChild("ImageBg").GetComponent<Image>();
        m_txTip = m_goItemModel.transform.FindChild("TextTip").GetComponent<Text>();

        m_colorImageBgOri = m_imgTextBg.color;
        m_colorTextOri = m_txTip.color;

        m_colorImageBgTar = m_colorImageBgOri;
        m_colorImageBgTar.a = 0;
        m_colorTextTar = m_colorTextOri;
        m_colorTextTar.a = 0;

        m_colorTextTarQuick = m_colorTextOri;
        m_colorTextTarQuick.a = 0.5f;

        m_colorImageBgTarQuick = m_colorImageBgOri;
        m_colorImageBgTarQuick.a = 0.5f;

        // The panel stays active; only the item is switched on and off for each tip.
        m_trSelfPanel.gameObject.SetActive(true);
        m_goItemModel.SetActive(false);
    }

    public void AddMsg(string sMsg, int nIgnoreLength = 0)
    {
        // Keeps at most 60 + nIgnoreLength characters, so nIgnoreLength 20 allows 80.
        if (sMsg.Length > m_nMaxLength + nIgnoreLength)
        {
            sMsg = sMsg.Substring(0, m_nMaxLength + nIgnoreLength);
        }
        // A tip equal to the last accepted one is dropped only while tips are still queued; once
        // the queue has drained, the same text may show again.
        if (m_quMsg.Count > 0 && m_sLastMsg.Equals(sMsg))
        {
            return;
        }
        m_sLastMsg = sMsg;
        StMsg msg = new StMsg();
        msg.sMsg = sMsg;
        msg.nIgnoreLength = nIgnoreLength;
        m_quMsg.Enqueue(msg);
        CheckInvokeState();
    }

    void CheckInvokeState()
    {
        if (!bInvokeState)
        {
            bInvokeState = true;
            // Polls first after 0.1 s, then every 0.2 s.
            InvokeRepeating("CheckMsg", 0.1f, 0.2f);
        }
    }

    void CheckMsg()
    {
        if (!m_bTweenState)
        {
            if (m_quMsg.Count > 0)
            {
                m_bTweenState = true;
                var msg = m_quMsg.Dequeue();
                m_txTip.text = msg.sMsg;

                float fWidth = m_txTip.preferredWidth;
                Vector2 szBg = m_imgTextBg.rectTransform.sizeDelta;
                // The background width is the text's preferred width plus 40, so 200 gives 240;
                // its height is kept.
                szBg.x = fWidth + 40;
                m_imgTextBg.rectTransform.sizeDelta = szBg;

                PlayTween();
            }
            else
            {
                // Polling ends only when nothing is fading and the queue is empty.
                StopInvoke();
            }
        }
    }

    private void StopInvoke()
    {
        bInvokeState = false;
        CancelInvoke("CheckMsg");
    }

    private void CreateSequence()
    {
        // Normal sequence: fade in for 0.4 s, stay for 1.5 s, fade out for 0.4 s, 2.3 s in all.
        if (m_SequenceNormal == null)
        {
            m_SequenceNormal = DOTween.Sequence();
            Tween t1 = m_imgTextBg.DOColor(m_colorImageBgOri, m_fShowAndHideTime);
            Tween t2 = m_txTip.DOColor(m_colorTextOri, m_fShowAndHideTime);
            m_SequenceNormal.Append(t1);
            m_SequenceNormal.Join(t2);
            m_SequenceNormal.AppendInterval(m_fStayTime);//间隔时间
            Tween t3 = m_imgTextBg.DOColor(m_colorImageBgTar, m_fShowAndHideTime);
            Tween t4 = m_txTip.DOColor(m_colorTextTar, m_fShowAndHideTime);
            m_SequenceNormal.Append(t3);
            m_SequenceNormal.Join(t4);
            m_SequenceNormal.OnComplete(OnSequenceComplete);
            // With auto-kill off, each sequence survives for reuse by Restart, and Rewind at
            // creation returns it to its start instead of leaving it playing.
            m_SequenceNormal.SetAutoKill(false);
            m_SequenceNormal.Rewind(true);
        }
        if (m_SequenceQuick == null)
        {
            // The quick sequence scales every time by 0.6, giving 0.24 s, 0.9 s and 0.24 s, 1.38 s
            // in all. It fades only to alpha 0.5 before the item is hidden.
            m_SequenceQuick = DOTween.Sequence();
            Tween t1 = m_imgTextBg.DOColor(m_colorImageBgOri, m_fShowAndHideTime * m_fQuickRate);
            Tween t2 = m_txTip.DOColor(m_colorTextOri, m_fShowAndHideTime * m_fQuickRate);
            m_SequenceQuick.Append(t1);
            m_SequenceQuick.Join(t2);
            m_SequenceQuick.AppendInterval(m_fStayTime * m_fQuickRate);//间隔时间
            Tween t3 = m_imgTextBg.DOColor(m_colorImageBgTarQuick, m_fShowAndHideTime * m_fQuickRate);
            Tween t4 = m_txTip.DOColor(m_colorTextTarQuick, m_fShowAndHideTime * m_fQuickRate);
            m_SequenceQuick.Append(t3);
            m_SequenceQuick.Join(t4);
            m_SequenceQuick.OnComplete(OnSequenceComplete);
            m_SequenceQuick.SetAutoKill(false);
            m_SequenceQuick.Rewind(true);
        }
    }

    private void PlayTween()
    {
        m_goItemModel.SetActive(true);

        // Colours start transparent, so every play fades in from the same state.
        m_imgTextBg.color = m_colorImageBgTar;
        m_txTip.color = m_colorTextTar;
        CreateSequence();

        // The quick sequence is used when more tips are waiting behind this one.
        if (m_quMsg.Count > 0)
        {
            m_SequenceQuick.Restart(true);
        }
        else
        {
            m_SequenceNormal.Restart(true);
        }
    }

    void OnSequenceComplete()
    {
        m_bTweenState = false;
        m_goItemModel.SetActive(false);
    }

    void OnDestroy()
    {
        // The sequences are never auto-killed, so they are killed here along with the object.
        if (m_SequenceNormal != null)
        {
            m_SequenceNormal.Kill(false);
            m_SequenceNormal = null;
        }
        if (m_SequenceQuick != null)
        {
            m_SequenceQuick.Kill(false);
            m_SequenceQuick = null;
        }
    }
}
