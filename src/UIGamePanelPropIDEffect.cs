/*
 * Spawns short-lived visual effects for props and critical-hit frames from a lazily initialised
 * singleton. CreatPropIDEffect keeps at most one prop effect per chair, replacing the previous
 * one, and each effect expires after three seconds. CreateBaoJiKuang gives every crit frame a
 * rising ID and registers a named timer whose callback destroys that frame. OnDestroy unregisters
 * the timers of the frames still tracked.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGamePanelPropIDEffect : MonoBehaviour
{
    private static UIGamePanelPropIDEffect _instance;
    public static UIGamePanelPropIDEffect instance
    {
        get
        {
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
    private Transform m_trSelfPanel;

    private bool m_bInited;
    private int m_nBaoJiKuangID=0;
    Dictionary<int, GameObject> m_dtyCurPropEffect = new Dictionary<int, GameObject>();
    Dictionary<int, GameObject> m_dtyBaoJiKuang = new Dictionary<int, GameObject>();
    public void Init()
    {
        if (m_bInited)
            return;
        m_bInited = true;
        m_trSelfPanel = transform.FindChild("PanelPropIDEffect");
        m_nBaoJiKuangID = 0;
        m_dtyBaoJiKuang = new Dictionary<int,GameObject>();
    }
    /// <summary>
    /// 创建道具特效
    /// </summary>
    /// <param name="nPropID">道具ID(3,·····,6)</param>
    /// <param name="nChairID">椅子ID</param>
    public void CreatPropIDEffect(int nPropID, ushort nChairID)
    {
        if (nPropID < 3 || nPropID >6)
        {
            Debug.Log("nPropID::" + nPropID);
            return;
        }
        // Chair 65535 is mapped to the local player's chair ID.
        if (nChairID == 65535)
            nChairID = (ushort)GameLogic.s_iSelfChairID;
        if (!GameLogic.s_dtyPlayers.ContainsKey(nChairID))
            return;
        // Unity's bool check skips entries whose object was already removed by the three-second
        // Destroy.
        if (m_dtyCurPropEffect.ContainsKey(nChairID) && m_dtyCurPropEffect[nChairID])
            Destroy(m_dtyCurPropEffect[nChairID]);
        bool bIsSelf = nChairID == GameLogic.s_iSelfChairID;
        // Props 3 to 6 become prefab suffixes 0 to 3; for example, prop 5 for the local player
        // loads Game/PropIDSelf2.
        nPropID = nPropID -3;
        GameObject goEffectPrefab;
        Vector3 v3CreatPos = Vector3.zero;
        if (bIsSelf)
        {
            goEffectPrefab = AssetsLoadCtr.GetPrefab("Game/PropIDSelf" + nPropID);
            v3CreatPos = m_trSelfPanel.position;
        }
        else
        {
            goEffectPrefab = AssetsLoadCtr.GetPrefab("Game/PropIDOther" + nPropID);
            // Other players' effects appear at the position their player object reports. The local
            // player's effect uses this panel's position.
            v3CreatPos = GameLogic.s_dtyPlayers[nChairID].GetOtherPropPos();
        }

        // A missing prefab spawns nothing, though the chair's previous effect has already been
        // destroyed above.
        if (goEffectPrefab != null)
        {
            GameObject goEffect = GameObject.Instantiate(goEffectPrefab);
            goEffect.transform.position = v3CreatPos;
            goEffect.transform.localScale = Vector3.one;
            goEffect.SetActive(true);
            Destroy(goEffect, 3);
            if (m_dtyCurPropEffect.ContainsKey(nChairID))
                m_dtyCurPropEffect[nChairID] = goEffect;
            else
                m_dtyCurPropEffect.Add(nChairID, goEffect);
        }
    }
    /// <summary>
    /// 生成子弹暴击特效
    /// </summary>
    public void CreateBaoJiKuang(float fTime)
    {
        Vector3 v3CreatPos = m_trSelfPanel.position;
        GameObject goEffectPrefab = AssetsLoadCtr.GetPrefab("Game/BaoJiKuang");

        if (goEffectPrefab != null)
        {
            GameObject goBaoJiKuang = GameObject.Instantiate(goEffectPrefab);
            goBaoJiKuang.transform.position = v3CreatPos;
            goBaoJiKuang.transform.localScale = Vector3.one;
            goBaoJiKuang.SetActive(true);
            // IDs start at 1 after Init and only grow, so each timer name, BaoJiKuang followed by
            // the ID, is distinct.
            m_nBaoJiKuangID++;
            m_dtyBaoJiKuang.Add(m_nBaoJiKuangID, goBaoJiKuang);

            SetBaoJiKuangTimer(fTime,m_nBaoJiKuangID);
        }

    }
    /// <summary>
    /// 设置暴击框的时间
    /// </summary>
    /// <param name="fTime"></param>
    /// <param name="nBaoJiKuangID"></param>
    private void SetBaoJiKuangTimer(float fTime, int nBaoJiKuangID)
    {
        // When the timer's callback runs, the frame is destroyed if still alive and its entry is
        // removed, so the dictionary holds only frames still waiting.
        TimerUnAffectMgr.Register("BaoJiKuang" + nBaoJiKuangID, fTime, fTime, null, () =>   { 
            if (m_dtyBaoJiKuang.ContainsKey(nBaoJiKuangID))
                {
                    if (m_dtyBaoJiKuang[nBaoJiKuangID])
                        Destroy(m_dtyBaoJiKuang[nBaoJiKuangID]);
                    m_dtyBaoJiKuang.Remove(nBaoJiKuangID);
                }     
	    }); 
    }
    /// <summary>
    /// 取消设置暴击框的时间
    /// </summary>
    /// <param name="nBaoJiKuangID"></param>
    private void KillBaoJiKuangTimer(int nBaoJiKuangID)
    {
        TimerUnAffectMgr.UnRegister("BaoJiKuang" + nBaoJiKuangID);    
    }
    /// <summary>
    /// 暴击框销毁
    /// </summary>
    private void OnDestroy()
    {
        // Frames whose callback already ran were removed from the dictionary, so only timers still
        // pending are unregistered.
        foreach (var item in m_dtyBaoJiKuang)
        {
            KillBaoJiKuangTimer(item.Key);
        }
    }
}
