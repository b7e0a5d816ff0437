/*
 * Shows an incoming-fish warning over the game. Set stores the tip type and fish type, and Show
 * fades in a background. For a boss it clones the matching model from m_trPanelBigFish and plays a
 * warning sound, and for a fish group it fades the group image in and out. Four seconds later
 * DelayHideContent fades the background out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGamePanelTipFishCome : MonoBehaviour
{
    public static UIGamePanelTipFishCome instance;
    private Transform m_trSelfPanel;
    private Transform m_trContent;
    private GameObject m_goPanelGroupFish;
    private Image m_imgBg;
    private Image m_imgGroupFish;
    public Transform m_trPanelBigFish;

    /// <summary>
    /// Alpha 0 start colour, so every fade-in begins fully transparent.
    /// </summary>
    private Color m_colorShow = new Color(0, 0, 0, 0);
    Tweener m_twContentBg;
    private EmTipType m_emTipType;
    private int m_nFishType;
    private Transform m_trBigFishModel;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        m_trSelfPanel = transform.FindChild("PanelTipFishCome");
        m_trContent = m_trSelfPanel.FindChild("PanelContent");
        m_imgBg = m_trContent.GetComponent<Image>();

        Transform trGroupFish = m_trContent.FindChild("PanelGroupFish");
        m_goPanelGroupFish = trGroupFish.gameObject;
        m_imgGroupFish = trGroupFish.FindChild("ImageGroupFish").GetComponent<Image>();

        m_trSelfPanel.gameObject.SetActive(true);
        m_trContent.gameObject.SetActive(true);
        m_imgBg.enabled = false;
        ShowContent(false);
    }

    /// <summary>
    /// Kills any running background tween first so a fade-in and fade-out never overlap; on hide
    /// the image is disabled only after the fade finishes.
    /// </summary>
    private void ShowContent(bool bShow)
    {
        if (m_twContentBg != null)
        {
            m_twContentBg.Kill(false);
            m_twContentBg = null;
        }
        if (bShow)
        {
            m_imgBg.color = m_colorShow;
            m_imgBg.enabled = bShow;
            m_twContentBg = m_imgBg.DOFade(1, 1f);
        }
        else
        {
            m_twContentBg = m_imgBg.DOFade(0, 1f).OnComplete(delegate()
            {
                m_imgBg.enabled = false;
            });
        }
    }

    private void DelayHideContent()
    {
        ShowContent(false);
    }

    public UIGamePanelTipFishCome Set(EmTipType emTipType, int nFishType)
    {
        m_emTipType = emTipType;
        m_nFishType = nFishType;
        return instance;
    }

    public void Show()
    {
        switch (m_emTipType)
        {
            case EmTipType.BossFish://boss鱼
                {
                    // Cancelling the pending hide before re-showing restarts the 4-second window.
                    CancelInvoke("DelayHideContent");
                    ShowContent(true);
                    // The boss model is the child named after the fish type, so type 25 looks up
                    // child "25".
                    m_trBigFishModel = m_trPanelBigFish.FindChild(m_nFishType.ToString());
                    if (m_trBigFishModel == null)
                    {
                        Debug.LogError("BOSS鱼提示，鱼种未找到：" + m_nFishType);
                        return;
                    }
                    GameObject goBigFish = UnityEngine.Object.Instantiate(m_trBigFishModel.gameObject);
                    UIGameItemFishComeBoss uiFishCome = goBigFish.GetComponent<UIGameItemFishComeBoss>();
                    uiFishCome.SetCallBack(null, null);
                    goBigFish.transform.SetParent(m_trContent);
                    goBigFish.transform.localScale = Vector3.one;
                    goBigFish.transform.localPosition = Vector3.zero;
                    goBigFish.SetActive(true);

                    AudioCtr.instance.PlayEffectAudio("warning");
                    Invoke("DelayHideContent", 4);
                }
                break;
            case EmTipType.GroupFish://鱼群
                {
                    CancelInvoke("DelayHideContent");
                    ShowContent(true);
                    m_goPanelGroupFish.gameObject.SetActive(true);
                    // The group image follows its own tween, separate from the background fade.
                    CreateImageTween(m_imgGroupFish);
                    Invoke("DelayHideContent", 4);
                }
                break;
        }
    }

    private void CreateImageTween(Image image, System.Action AcComplete = null)
    {
        Color orginColor = image.color;
        Color transparentColor = image.color;
        transparentColor.a = 0;
        Color showcolor = image.color;
        showcolor.a = 1;

        // The sequence fades in over 2 seconds from alpha 0, holds for 2 seconds and fades out
        // over 2 seconds, 6 seconds in all, keeping the image's RGB.
        Sequence mySequence = DOTween.Sequence();
        image.color = transparentColor;
        Tween t1 = image.DOColor(showcolor, 2);
        mySequence.Append(t1);
        mySequence.AppendInterval(2);
        Tween t2 = image.DOColor(transparentColor, 2);
        mySequence.Append(t2);
        if (AcComplete != null)
        {
            mySequence.OnComplete(() => { AcComplete(); });
        }
    }
    public enum EmTipType
    {
        BossFish = 0,
        GroupFish = 1,

    }
}
