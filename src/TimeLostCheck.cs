/*
 * Compares how many FixedUpdate calls real time says should have run with how many actually ran.
 * When the shortfall exceeds fixedTimeLostCount, it reports the missing seconds to the callback
 * set through SetTimeLostCallBack and then catches its own count up.
 */
using System;
using UnityEngine;

#region 防止帧同步丢失的计算脚本

public class TimeLostCheck : MonoBehaviour
{
    /// <summary>
    /// 该计算脚本的单例
    /// </summary>
    public static TimeLostCheck instance;

    /// <summary>
    /// 计时
    /// </summary>
    private float firstTime;

    /// <summary>
    /// 使用FixedUpdate的总计时次数
    /// </summary>
    private int fixedCount;

    /// <summary>
    /// 正确的时间，随每一帧递增，不受丢失时间影响
    /// </summary>
    private int fixedupdate;

    /// <summary>
    /// 丢失时间的回调
    /// </summary>
    private Action<float> timeLostAction;

    #region INSPECTOR字段

    /// <summary>
    /// 开始计时对游戏时间造成的稍微影响，以秒为单位
    /// </summary>
    [HideInInspector]
    public float m_fTimePix = 0.2f;

    /// <summary>
    /// 每隔几次调用FixedUpdate计算一次前后调用时间，设置过大的话会忽略丢失时间
    /// </summary>
    [HideInInspector]
    public int m_iFixedTimeCount = 2;

    /// <summary>
    /// 帧同步丢失几次FixedUpdate的调用间隔
    /// </summary>
    [HideInInspector]
    public int fixedTimeLostCount = 8;

    #endregion INSPECTOR字段

    private void Awake()
    {
        instance = GetComponent<TimeLostCheck>();
    }

    private void FixedUpdate()
    {
        // The baseline is fixed only on the first call, m_fTimePix seconds later than now, so the
        // expected count starts slightly behind.
        firstTime = fixedupdate == 0 ? Time.realtimeSinceStartup + m_fTimePix : firstTime;
        fixedupdate++;
        //计时一定次数后判断游戏是否停止响应指定时间
        if (fixedupdate % m_iFixedTimeCount == 0)
        {
            // For example, with 0.02 s steps and 1 s elapsed since the baseline, 50 calls are
            // expected. If 30 ran, 20 exceeds 8, so the callback gets 0.4 s and the count jumps to
            // 50. m_iFixedTimeCount must not be zero, because it is used as a modulus.
            fixedCount = (int)((Time.realtimeSinceStartup - firstTime) / Time.fixedDeltaTime);
            if (fixedCount - fixedupdate > fixedTimeLostCount)
            {
                TimeLost((Time.fixedDeltaTime * (fixedCount - fixedupdate)));
                fixedupdate = fixedCount;
            }
        }
    }

    private void TimeLost(float losttime)
    {
        if (timeLostAction != null) timeLostAction(losttime);
    }

    public void SetTimeLostCallBack(Action<float> callback)
    {
        timeLostAction = callback;
    }
}

#endregion 防止帧同步丢失的计算脚本
