/*
 * Base class for popup panels that shows and hides them in one of four styles. A subclass
 * registers its root and content with SetSelfAndContent. It can also set a separate style for the
 * first Show, up and down positions, or scale eases before calling Show and Hide. Show activates
 * the root at once and then starts DOTween tweens on the background alpha, content scale or
 * content position. Animated Hide runs the reverse tweens and deactivates the root through a
 * delayed coroutine, and ShowState follows that activation.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class UIPanelBase : MonoBehaviour {

    //展示方式
    public enum EmShowType
    {
        None,           //直接出现与消失
        Shadow,         //后面出现一个阴影
        Scale1,         //后面一个阴影，自己这个界面由小变大出现,也有这个概念的消失
        UpDown,         //这个界面的出现时从上往下落下，消失是从下往上
    }

    //节点
    private Transform _trSelf = null;           //整个的界面
    private Transform _trContent = null;        //你的内容 例如Content
    private Image _imgBase = null;              //后面的背景图片
    /// <summary>
    /// These hold the background colour captured at registration and the same colour at zero alpha;
    /// every fade runs between the two.
    /// </summary>
    private Color _ColorOri;
    private Color _ColorEnd;
    private bool _bShowState = false;           //是否展示

    #region  自己的状态
    private EmShowType _emShowType = EmShowType.None;

    /// <summary>
    /// When set, the first Show uses _emFirstShowType; later Shows and every Hide use _emShowType.
    /// </summary>
    private bool _bHasFirstShow = false;                    //是否第一次展示有特殊的展示方式
    private EmShowType _emFirstShowType = EmShowType.None;

    private Ease _easeScale1Show = Ease.OutBack;
    private Ease _easeScale1Hide = Ease.InBack;
    /// <summary>
    /// Used only by UpDown. The content starts at _v2UpPos, slides to _v2ShowPos, and slides back
    /// on hide. Both default to zero, so no movement is seen until SetUpDownPos is called.
    /// </summary>
    private Vector2 _v2UpPos = Vector2.zero;
    private Vector2 _v2ShowPos = Vector2.zero;
    #endregion
    private bool _bFirstShow = true;

    #region 外部访问

    public bool ShowState
    {get{ return _bShowState; }}

    protected UIPanelBase SetFirstShowType(EmShowType emShowType)
    {
        _bHasFirstShow = true;
        _emFirstShowType = emShowType;
        return this;
    }

    //设置自己界面的入口和自己要展示的Content
    protected UIPanelBase SetSelfAndContent(Transform trSelf, Transform trContent, EmShowType emShowType = EmShowType.Shadow,Ease ease = Ease.Linear)
    {
        _trSelf = trSelf;
        _trContent = trContent;
        _emShowType = emShowType;

        if (_trSelf)
        {
            // Without an Image on the root, the fade steps are skipped, and only scale or position
            // tweens run.
            _imgBase = trSelf.GetComponent<Image>();
            if (_imgBase)
            {
                _ColorOri = _imgBase.color;
                _ColorEnd = _ColorOri;
                _ColorEnd.a = 0.0f;
            }
        }
        return this;
    }

    public UIPanelBase SetUpDownPos(Vector2 v2UpPos,Vector2 v2ShowPos)
    {
        _v2UpPos = v2UpPos;
        _v2ShowPos = v2ShowPos;
        return this;
    }

    public UIPanelBase SetScale1Ease(Ease easeShow, Ease easeHide)
    {
        _easeScale1Show = easeShow;
        _easeScale1Hide = easeHide;
        return this;
    }

    //显示
    public virtual void Show()
    {
        EmShowType emShowType = _emShowType;
        // The first-show style is used only once; the root is activated before any tween starts,
        // so the animation is visible.
        if (_bHasFirstShow && _bFirstShow)
        {
            _bFirstShow = false;
            emShowType = _emFirstShowType;
        }
        Show(true);
        switch (emShowType)
        {
            case EmShowType.None:
                break;
            case EmShowType.Shadow:
                ShowWithShadow();
                break;
            case EmShowType.Scale1:
                ShowContentScale1();
                break;
            case EmShowType.UpDown:
                ShowUpDown();
                break;
        }
    }

    //隐藏
    public  virtual void Hide(bool bHasAni = true)
    {
        // Without animation, the root is deactivated at once. The animated styles deactivate it
        // only after their tween time, and ShowState stays true until then.
        if (bHasAni)
        {
            switch (_emShowType)
            {
                case EmShowType.None:
                    Show(false);
                    break;
                case EmShowType.Shadow:
                    HideWithShadow();
                    break;
                case EmShowType.Scale1:
                    HideContentScale1();
                    break;
                case EmShowType.UpDown:
                    HideUpDown();
                    break;
            }
        }
        else
        {
            Show(false);
        }
        
    }
    #endregion

    #region 自己的函数
    //直接更改状态
    void Show(bool bShow)
    {
        if (_trSelf)
        {
            _trSelf.gameObject.SetActive(bShow);
        }

        // ShowState changes here even when no root was registered.
        _bShowState = bShow;
    }

    IEnumerator DelayHide(float fTime)
    {
        yield return new WaitForSeconds(fTime);
        Show(false);
    }

    //显示  阴影效果
    void ShowWithShadow()
    {
        float time = 0.5f;
        
        if (_imgBase)
        {
           // Alpha is reset to zero before fading, so the fade starts from transparent even if a
           // hide fade was cut short.
           _imgBase.color = _ColorEnd;
           _imgBase.DOColor(_ColorOri, time).SetEase(Ease.Linear);
        }
    }

    //显示  阴影 + Container 缩放1
    void ShowContentScale1()
    {
        float time = 0.3f;
        float timeAlpha = 0.5f;
        if (_trContent)
        {
            // The content grows from zero to full scale in 0.3 s while the shadow fades in over
            // 0.5 s.
            _trContent.localScale = Vector3.zero;
            _trContent.DOScale(Vector3.one, time).SetEase(_easeScale1Show);
        }

        if (_imgBase)
        {
            _imgBase.color = _ColorEnd;
            _imgBase.DOColor(_ColorOri, timeAlpha).SetEase(Ease.Linear);
        }
    }

    //上下方向的动
    void ShowUpDown()
    {
        float time = 0.4f;
        float timeAlpha = 0.5f;
        if (_trContent)
        {
            // Scale is set to one; the content jumps to the up position and eases to the show
            // position in 0.4 s.
            _trContent.localScale = Vector3.one;
            RectTransform rect = _trContent.GetComponent<RectTransform>();
            rect.anchoredPosition = _v2UpPos;
            rect.DOAnchorPos(_v2ShowPos, time).SetEase(Ease.OutBack);
        }

        if (_imgBase)
        {
            _imgBase.color = _ColorEnd;
            _imgBase.DOColor(_ColorOri, timeAlpha).SetEase(Ease.Linear);
        }
    }
    //隐藏  阴影效果
    void HideWithShadow()
    {
        float time = 0.15f;
        if (_imgBase)
        {
            _imgBase.DOColor(_ColorEnd, time).SetEase(Ease.Linear);
        }
        // Deactivation waits the same 0.15 s as the fade, so the panel disappears as the shadow
        // reaches transparent.
        this.StartCoroutine(DelayHide(time));
    }

    //隐藏  阴影 + Container 缩放1
    void HideContentScale1()
    {
        float time = 0.3f;
        if (_trContent)
        {
            _trContent.DOScale(Vector3.zero, time).SetEase(_easeScale1Hide);
        }

        if (_imgBase)
        {
            // This fade uses DOTween's default ease, while the show fades use a linear ease.
            _imgBase.DOColor(_ColorEnd, time);
        }

        this.StartCoroutine(DelayHide(time));
    }

    //上下方向的动
    void HideUpDown()
    {
        float time = 0.4f;
        if (_trContent)
        {
            RectTransform rect = _trContent.GetComponent<RectTransform>();
            rect.DOAnchorPos(_v2UpPos, time).SetEase(Ease.InBack);
        }

        if (_imgBase)
        {
            _imgBase.DOColor(_ColorEnd, time);
        }

        this.StartCoroutine(DelayHide(time));
    }

    public bool GetShowState()
    {
        return _bShowState;
    }

    void OnDestroy()
    {
        if (_trContent)
        {
            // Stops scale and position tweens still running on the content when the panel is
            // destroyed.
            _trContent.DOKill(false);
        }
    }
    #endregion
}
