/*
 * A static registry that gives each named timer its own new GameObject with a TimerItem and passes
 * the count, interval and callbacks to TimerItem.Run. Registering a key that already exists first
 * stops and destroys the old timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System;

public class TimerManager
{
    static Dictionary<string, TimerItem> dictList = new Dictionary<string, TimerItem>();

    //指定总次数，每次间隔延迟，每次回调，结束回调
    public static void Register(string timerKey, int totalNum, float delayTime, Action<int> callback, System.Action endCallback)
    {
        TimerItem item = null;
        if (dictList.ContainsKey(timerKey))
        {
            // UnRegister leaves the key in the dictionary, so it is removed here. Otherwise the
            // Add below would throw on the duplicate key.
            UnRegister(timerKey);
            dictList.Remove(timerKey);
        }

        GameObject go = new UnityEngine.GameObject();
        go.name = timerKey;
        item = go.AddComponent<TimerItem>();
        dictList.Add(timerKey, item);

        if (item != null)
        {
            item.Run(totalNum, delayTime, callback, endCallback);
        }
    }

    public static void UnRegister(string timerKey)
    {
        if (!dictList.ContainsKey(timerKey))
            return;

        TimerItem item = dictList[timerKey];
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
        // The keys stay in the dictionary after clearing.
        if (dictList.Keys.Count == 0)
            return;
        List<string> keys = new List<string>(dictList.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            TimerItem item = dictList[keys[i]];
            if (item != null)
            {
                item.Stop();
                GameObject.Destroy(item.gameObject);
            }
        }
    }
}
