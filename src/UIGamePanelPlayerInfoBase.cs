/*
 * Base seat info view shared by the self and other-player variants. It writes the name, gold,
 * diamond and VIP bonus text, exposes the world positions that flying gold and diamonds aim at,
 * and flashes an arrival effect for each. Every public entry calls CheckInit, so it works even
 * before Awake. Subclasses override CheckInit to add their own lookups and may override the two
 * empty hooks.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 座位上的玩家信息（名字、金币、钻石、VIP加成），以及金币、钻石飞到这里的目标点和到达特效
/// </summary>
public class UIGamePanelPlayerInfoBase : MonoBehaviour
{
    /// <summary>
    /// Kept for subclasses; for example, the other-player view passes it to its info box.
    /// </summary>
    protected GlobalDef.TagUserData m_UserData;

    private Text m_txName;
    private Text m_txGold;
    private Text m_txDiamond;
    private Text m_txVipPlus;
    private Transform m_trCoinsTarget;
    private Transform m_trDiamondTarget;
    private GameObject m_goGoldEffect;
    private GameObject m_goDiamondEffect;
    /// <summary>
    /// Each arrival effect stays on this many seconds after its latest trigger.
    /// </summary>
    private float m_fEffectTime = 0.5f;
    private bool m_bInited;

    protected virtual void Awake()
    {
        CheckInit();
    }

    protected virtual void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_txGold = transform.FindChild("TextGold").GetComponent<Text>();
        m_txDiamond = transform.FindChild("TextDiamond").GetComponent<Text>();
        m_txVipPlus = transform.FindChild("TextVipPlus").GetComponent<Text>();
        m_trCoinsTarget = transform.FindChild("CoinsTarget");
        m_trDiamondTarget = transform.FindChild("DiamondTarget");
        m_goGoldEffect = transform.FindChild("GoldMoveDoneEffect").gameObject;
        m_goDiamondEffect = transform.FindChild("DiamondMoveDoneEffect").gameObject;
    }

    public void SetPlayerInfo(GlobalDef.TagUserData userData)
    {
        CheckInit();
        m_UserData = userData;
        m_txName.text = DataConvert.ByteToString(userData.szNickName, true);
    }

    public void UpdateGold(long lGold)
    {
        CheckInit();
        m_txGold.text = lGold.ToString();
    }

    public void UpdateDiamond(long lDiamond)
    {
        CheckInit();
        m_txDiamond.text = lDiamond.ToString();
    }

    public void SetVipPlus(int nVipPlusRate)
    {
        CheckInit();
        m_txVipPlus.text = "x" + nVipPlusRate;
    }

    public virtual void SetAutoFireState(bool bAutoFire)
    {
    }

    public virtual void ShowPersonInfoBox()
    {
    }

    public Transform GetCoinsTarget()
    {
        CheckInit();
        return m_trCoinsTarget;
    }

    public Vector3 GetCoinsTargetPos()
    {
        CheckInit();
        // Falls back to the world origin when the target child was not found.
        return m_trCoinsTarget ? m_trCoinsTarget.position : Vector3.zero;
    }

    public Vector3 GetDiamondTargetPos()
    {
        CheckInit();
        return m_trDiamondTarget ? m_trDiamondTarget.position : Vector3.zero;
    }

    public void ShowGoldMoveDoneEffect()
    {
        CheckInit();
        m_goGoldEffect.SetActive(true);
        // Cancelling the pending hide before rescheduling lets repeated arrivals extend the
        // effect: coins landing at 0.0s and 0.3s keep it on until 0.8s.
        CancelInvoke("HideGoldEffect");
        Invoke("HideGoldEffect", m_fEffectTime);
    }

    public void ShowDiamondMoveDoneEffect()
    {
        CheckInit();
        m_goDiamondEffect.SetActive(true);
        CancelInvoke("HideDiamondEffect");
        Invoke("HideDiamondEffect", m_fEffectTime);
    }

    public void HideGoldAndDiamondMoveDoneEffect()
    {
        CheckInit();
        HideGoldEffect();
        HideDiamondEffect();
    }

    private void HideGoldEffect()
    {
        // Cancelling here also drops a timed hide still queued when this is called directly from
        // HideGoldAndDiamondMoveDoneEffect.
        CancelInvoke("HideGoldEffect");
        m_goGoldEffect.SetActive(false);
    }

    private void HideDiamondEffect()
    {
        CancelInvoke("HideDiamondEffect");
        m_goDiamondEffect.SetActive(false);
    }
}
