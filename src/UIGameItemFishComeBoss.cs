/*
 * Runs one boss-warning cycle. On Start it calls the show callback, then after m_fShowTime (4
 * seconds) it calls the hide callback and destroys its own GameObject. SetCallBack must run before
 * Start, such as right after instantiation, or the instance stays idle.
 */
using UnityEngine;
using System;

/// <summary>
/// BOSS来袭提示中的BOSS模型：出现时回调，停留后回调并销毁自己(每次提示都会新实例化一个)
/// </summary>
public class UIGameItemFishComeBoss : MonoBehaviour
{
    private float m_fShowTime = 4f;
    private Action AcShowCallBack;
    private Action AcHideCallBack;
    private bool m_bSet;    // 只有设置过回调的实例才计时销毁，模板不动

    public void SetCallBack(Action AcShowCallBack, Action AcHideCallBack)
    {
        this.AcShowCallBack = AcShowCallBack;
        this.AcHideCallBack = AcHideCallBack;
        m_bSet = true;
    }

    void Start()
    {
        if (!m_bSet) return;
        if (AcShowCallBack != null)
        {
            AcShowCallBack();
        }
        Invoke("DelayHide", m_fShowTime);
    }

    private void DelayHide()
    {
        if (AcHideCallBack != null)
        {
            AcHideCallBack();
        }
        Destroy(gameObject);
    }
}
