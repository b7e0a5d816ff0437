/*
 * The same keyed registry as TimerManager, but its TimerUnAffectItem timers run on real time.
 * Register replaces any timer with the same key, and UnRegister stops and destroys it. Each item
 * reports the seconds remaining at every interval until the total time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System;

public class TimerUnAffectMgr
{
    static Dictionary<string, TimerUnAffectItem> dictList = new Dictionary<string, TimerUnAffectItem>();

    //指定总次数，每次间隔延迟，每次回调，结束回调
    public static void Register(string timerKey, float totalTime, float delayTime, Action<float> callback, System.Action endCallback)
    {
        TimerUnAffectItem item = null;
        if (dictList.ContainsKey(timerKey))
        {
            // UnRegister keeps the key, so it is removed here before Add, which throws on
            // duplicates.
            UnRegister(timerKey);
            dictList.Remove(timerKey);
        }
        GameObject go = new UnityEngine.GameObject();
        go.name = timerKey;
        item = go.AddComponent<TimerUnAffectItem>();
        dictList.Add(timerKey, item);

        if (item != null)
        {
            item.Run(totalTime, delayTime, callback, endCallback);
        }
    }

    public static void UnRegister(string timerKey)
    {
        if (!dictList.ContainsKey(timerKey))
            return;

        TimerUnAffectItem item = dictList[timerKey];
        if (item != null)
        {
            item.Stop();
            GameObject.Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// 清除所有计时器
    /// </summary>
    public static void ClearAllTimer()
    {
        if (dictList.Keys.Count == 0)
            return;
        List<string> keys = new List<string>(dictList.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            TimerUnAffectItem item = dictList[keys[i]];
            if (item != null)
            {
                item.Stop();
                GameObject.Destroy(item.gameObject);
            }
        }
    }
}

class TimerUnAffectItem : MonoBehaviour
{
    private float startTime;
    private float totalTime;
    private float delayTime;
    private Action<float> callback;
    private Action endCallback;

    public void Run(float totalTime, float delayTime, Action<float> callback, System.Action endCallback)
    {
        // Stopping first ends any chain from an earlier Run on this item, because StopCoroutine by
        // name stops every coroutine started under that name here.
        Stop();
        startTime = Time.realtimeSinceStartup;
        this.totalTime = totalTime;
        this.delayTime = delayTime;
        this.callback = callback;
        this.endCallback = endCallback;

        StartCoroutine("EnumeratorAction");
    }

    public void Stop()
    {
        StopCoroutine("EnumeratorAction");
    }

    /// <summary>
    /// Each tick waits delayTime, then either reports the time left and starts a fresh copy of
    /// itself, or calls endCallback once the time elapsed since Run reaches totalTime. With
    /// totalTime 3 and delayTime 1, the callback gets about 2 and then about 1 second left, and the
    /// end callback follows on the third tick. Because elapsed time is measured from Run, the total
    /// stays tied to wall time rather than to the number of ticks.
    /// </summary>
    IEnumerator EnumeratorAction()
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so intervals and total are real time.
        yield return new WaitForSecondsRealtime(delayTime);
        float curTotalTime = Time.realtimeSinceStartup - startTime;
        if (curTotalTime < totalTime)
        {
            if (callback != null)
            {
                callback(totalTime - curTotalTime);
            }
            StartCoroutine("EnumeratorAction");
        }
        else
        {
            if (endCallback != null)
            {
                endCallback();
            }
        }
        yield break;
    }
}
