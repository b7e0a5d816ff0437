using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Counts totalNum ticks delayTime seconds apart: each tick calls back with the ticks left, then
/// endCallback is called once. TimerManager holds one per key.
/// </summary>
public class TimerItem : MonoBehaviour
{
    private int totalNum;
    private float delayTime;
    private Action<int> callback;
    private Action endCallback;

    public void Run(int totalNum, float delayTime, Action<int> callback, Action endCallback)
    {
        Stop();
        this.totalNum = totalNum;
        this.delayTime = delayTime;
        this.callback = callback;
        this.endCallback = endCallback;
        StartCoroutine("EnumeratorAction");
    }

    public void Stop()
    {
        StopCoroutine("EnumeratorAction");
    }

    IEnumerator EnumeratorAction()
    {
        for (int i = totalNum - 1; i >= 0; i--)
        {
            yield return new WaitForSeconds(delayTime);
            if (callback != null)
                callback(i);
        }
        if (endCallback != null)
            endCallback();
    }
}
