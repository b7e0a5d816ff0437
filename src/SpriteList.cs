/*
 * Shows an integer as a row of digit sprites on this object's child Images and animates them with
 * DOTween. SetNum or SetNumEx takes a sprite for each character from a caller's dictionary keyed
 * by digit strings, records how many slots are used, and passes that count to ListToLine for
 * placement. ShowAni2 animates only the used slots, so one of the setters must run first.
 * ShowAni1, ShowAni3 and the delayed ShowAni4 path end by destroying this object or its parent.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SpriteList : MonoBehaviour
{
    public enum EmListType
    {
        Left,
        Center,
        Right
    }

    public EmListType m_emListType = EmListType.Center;

    private int m_iTotalCount;

    private Image[] m_spNum;
    private RectTransform[] m_rtrNum;

    private Animator m_aniSelf;

    public Vector2 m_v2StartPos;

    public float m_fPix = 35;

    private bool m_bInit;

    private int m_iEffectNum;

    private Sequence m_seqCur;

    private Action m_acCallBack;

    private float m_fDelayChangeAddPerTime = 0.05f;

    private float m_fAutoHideTime = 3f;

    private float m_fBaseAutoHideTime = 3f;

    private float m_fPerReduceTime = 0.5f;


    void Awake()
    {
        Init();
    }

    void Start()
    {


    }



    /// <summary>
    /// Every child must carry an Image, because the RectTransform and the Image are cached by child
    /// index. Slots that are not used are later hidden by disabling only their Image.
    /// </summary>
    void Init()
    {

        m_bInit = true;

        m_iTotalCount = transform.childCount;
        m_spNum = new Image[m_iTotalCount];
        m_rtrNum = new RectTransform[m_iTotalCount];
        for (int i = 0; i < m_iTotalCount; i++)
        {
            m_rtrNum[i] = transform.GetChild(i).GetComponent<RectTransform>();
            m_spNum[i] = m_rtrNum[i].GetComponent<Image>();
            m_rtrNum[i].gameObject.SetActive(true);
        }
        m_aniSelf = transform.GetComponent<Animator>();
    }

    public void SetNum(int iNum, Dictionary<string, Sprite> dtySprite,int nfPix = 35)
    {
        if (m_bInit == false)
        {
            Init();
        }

        int iLength = iNum.ToString().Length;
        // A number too long for the slots becomes all nines, so 12345 with 3 slots shows 999.
        if (iLength > m_iTotalCount)
        {
            iLength = m_iTotalCount;
            iNum = (int)Mathf.Pow(10.0f, m_iTotalCount) - 1;
        }

        m_iEffectNum = iLength;

        m_fPix = nfPix;
        for (int i = iLength; i < m_iTotalCount; i++)
        {
            m_spNum[i].enabled = false;
        }
        // Digits are taken from the least significant end and written right to left. For 42 with 3
        // slots, 2 goes to slot 1, 4 goes to slot 0, and slot 2 stays disabled. A digit with no
        // sprite in the dictionary leaves its slot as it was.
        for (int i = 0; i < iLength; i++)
        {
            int nNum = iNum % 10;
            string sNum = nNum.ToString();


            if (dtySprite.ContainsKey(sNum))
            {
                m_spNum[iLength - i - 1].sprite = dtySprite[sNum];
                m_spNum[iLength - i - 1].enabled = true;
            }
            iNum /= 10;
        }
        ListToLine(iLength);
    }


    public void SetNumEx(int iNum, Dictionary<string, Sprite> dtySprite)
    {
        if (m_bInit == false)
        {
            Init();
        }

        // The sign takes one extra slot, so slot 0 holds "+" or "-" and the digits start at slot
        // 1.
        int iLength = iNum.ToString().TrimStart('-').Length;
        int iLengthEx = iLength + 1;

        if (iLengthEx > m_iTotalCount)
        {
            iLengthEx = m_iTotalCount - 1;
            iNum = (int)Mathf.Pow(10.0f, iLength) - 1;
        }
        m_iEffectNum = iLengthEx;
        for (int i = iLengthEx; i < m_iTotalCount; i++)
        {
            m_spNum[i].enabled = false;
        }
        string sSymbol = string.Empty;
        if (Mathf.Sign(iNum) >= 0)
        {
            sSymbol = "+";
        }
        else
        {
            sSymbol = "-";
        }

        if (dtySprite.ContainsKey(sSymbol))
        {
            m_spNum[0].sprite = dtySprite[sSymbol];
            m_spNum[0].enabled = true;
        }


        // Abs keeps the remainders of negative numbers non-negative. For -37, 7 goes to slot 2 and
        // 3 goes to slot 1, after slot 0 has received "-".
        for (int i = 1; i < iLengthEx; i++)
        {
            int nNum = Mathf.Abs(iNum % 10);
            string sNum = nNum.ToString();


            if (dtySprite.ContainsKey(sNum))
            {
                m_spNum[iLengthEx - i].sprite = dtySprite[sNum];

                m_spNum[iLengthEx - i].enabled = true;
            }
            iNum /= 10;
        }
        ListToLine(iLengthEx);
    }

    /// <summary>
    /// Places the first iTotalLength slots m_fPix apart around m_v2StartPos. With 3 slots and 35
    /// pixels, Left gives offsets 0, 35, 70, Center gives -35, 0, 35, and Right gives -70, -35, 0.
    /// </summary>
    void ListToLine(int iTotalLength)
    {
        for (int i = 0; i < iTotalLength; i++)
        {
            switch (m_emListType)
            {
                case EmListType.Left:
                    m_rtrNum[i].anchoredPosition = m_v2StartPos + new Vector2(m_fPix * i, 0);
                    break;
                case EmListType.Center:
                    m_rtrNum[i].anchoredPosition = m_v2StartPos + new Vector2(-m_fPix / 2 * (iTotalLength - 1) + m_fPix * i, 0);
                    break;
                case EmListType.Right:
                    m_rtrNum[i].anchoredPosition = m_v2StartPos + new Vector2(-m_fPix * (iTotalLength - i - 1), 0);
                    break;
            }
        }
    }

    private List<UIGameItemShowGetGold> m_liItemShowGetGold = new List<UIGameItemShowGetGold>();

    public void ShowAni3()
    {
        Vector2 v2CurScale = new Vector3(0.3f, 0.3f);
        Vector2 v2MovedScale = new Vector2(1, 1);

        transform.localScale = v2CurScale;

        float fAniTime = 0.3f;

        Tweener twBig = transform.DOScale(v2MovedScale, fAniTime).SetEase(Ease.OutBack);

        Destroy(gameObject, 1);
    }

    public void ShowAni1()
    {

        Vector2 v2CurScale = new Vector3(0.5f, 0.5f);
        Vector2 v2MovedScale = new Vector2(1, 1);

        transform.localScale = v2CurScale;


        float fAniScaleTime = 0.2f;
        float fAniTotalTime = 0.5f;
        float fAniHideTime = 0.3f;
        // The sequence waits a random time of up to 0.1 s, rises 5 world units while growing to
        // full size over 0.2 s, and holds for 0.5 s. It then rises to 10 units above the start
        // height while shrinking back over 0.3 s, and destroys the object.
        Sequence seqSeprites = DOTween.Sequence();

        Tweener twMoveUp = transform.DOMoveY(transform.position.y + 5, fAniScaleTime);
        Tweener twMoveUpEx = transform.DOMoveY(transform.position.y + 10, fAniHideTime);
        Tweener twBig = transform.DOScale(v2MovedScale, fAniScaleTime);
        Tweener twSmall = transform.DOScale(v2CurScale, fAniHideTime);


        seqSeprites.AppendInterval(UnityEngine.Random.Range(0.0f, 0.1f));
        seqSeprites.Append(twMoveUp);
        seqSeprites.Join(twBig);

        seqSeprites.AppendInterval(fAniTotalTime);
        seqSeprites.Append(twMoveUpEx);
        seqSeprites.Join(twSmall);
        seqSeprites.OnComplete(() =>
        {
            AniDone();
        });

    }

    public void ShowAni2(Action acCallBack = null)
    {
        // Killing without completing skips the old sequence's OnComplete, so the previous callback
        // is dropped.
        if(m_seqCur != null)
        {
            m_seqCur.Kill(false);
        }

        m_acCallBack = acCallBack;

        m_seqCur = DOTween.Sequence();



        m_seqCur.AppendInterval(0.5f);

        int iCount = 2;
        // There are two passes in which each used slot jumps 20 units in place for 0.3 s, one
        // after another, with a 0.3 s pause after each pass. With 3 digits the sequence lasts 0.5
        // + 2 × (3 × 0.3 + 0.3) = 2.9 s.
        for (int i = 0; i < iCount; i++)
        {
            for (int j = 0; j < m_iEffectNum; j++)
            {
                Vector3 v3Cur = m_rtrNum[j].localPosition;
                Tween tw = m_rtrNum[j].DOLocalJump(v3Cur, 20, 1, 0.3f);
                m_seqCur.Append(tw);
            }
            m_seqCur.AppendInterval(0.3f);
        }

        m_seqCur.OnComplete(Ani2DoneCallBack);

    }

    void Ani2DoneCallBack()
    {
        // This is cleared before the callback runs, so a callback that starts ShowAni2 again finds
        // no running sequence.
        m_seqCur = null;

        if (m_acCallBack != null)
        {
            m_acCallBack();
        }
    }

    public void StopAni2()
    {
        if(m_seqCur != null)
        {
            m_seqCur.Kill(false);
            m_seqCur = null;
        }
        
    }


    void AniDone()
    {
        Destroy(gameObject);
    }

    public void DeLayShowAni4(int nNum, int nCount, Action acCallBack = null)
    {
        StartCoroutine(ShowAni4(1.2f, nNum, nCount, acCallBack));
    }
    /// <summary>
    /// After the delay, shows the number with 50-pixel spacing and attaches a UIGameItemShowGetGold
    /// to each digit slot. Each slot gets a delay of m_fDelayChangeAddPerTime times the number of
    /// digits from that slot to the end, so 3 digits get 0.15, 0.10 and 0.05 s from left to right.
    /// </summary>
    IEnumerator ShowAni4(float fDelayTime, int nLuckyNum, int nCount, Action acCallBack = null)
    {
        yield return new WaitForSeconds(fDelayTime);
        
        string sNumStr = nLuckyNum.ToString();

        SetNum(nLuckyNum, AssetsLoadCtr.s_dtyBaojiNumSp, 50);
        if (sNumStr.Length > m_iEffectNum)
        {
            sNumStr = new string('9', m_iEffectNum);
        }

        for (int i = 0; i < sNumStr.Length; i++)
        {
            GameObject go = m_rtrNum[i].gameObject;
            m_liItemShowGetGold.Add(Util.AddAnyComponent<UIGameItemShowGetGold>(go));

            m_liItemShowGetGold[i].gameObject.SetActive(true);

            m_liItemShowGetGold[i].SetLuckyNum(int.Parse(sNumStr.Substring(i, 1)),
                1.5f, m_fDelayChangeAddPerTime * (sNumStr.Length - i), true);
        }

        m_acCallBack = acCallBack;

        StartCoroutine(MoveAndHide());
    }

    IEnumerator MoveAndHide()
    {
        yield return new WaitForSeconds(2.5f);
        // These calls move and scale the parent, not this object. The parent is then destroyed,
        // and since this object is its child it goes too.
        gameObject.transform.parent.gameObject.transform.DOLocalMove(new Vector3(0, 100, 0), 0.5f);

        gameObject.transform.parent.gameObject.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.5f);
        yield return new WaitForSeconds(0.6f);
        if (m_acCallBack != null)
        {
            m_acCallBack();
        }

        Destroy(gameObject.transform.parent.gameObject, 0.01f);
    }


}
