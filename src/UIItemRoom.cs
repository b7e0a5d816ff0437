/*
 * One room entry. Set stores the room ID and minimum cannon rate, and sets the name image from the
 * given sprite or, when none is given, from room-name sprites by room ID. It then writes the name
 * and rate digits and refreshes the lock. OnClick plays the sound and a bounce and reports the
 * room ID to the stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 房间列表中的一个房间：房间名、最低炮倍，炮倍不够时显示锁
/// </summary>
public class UIItemRoom : MonoBehaviour
{
    private int m_nRoomID;
    private int m_nMinRate;         //最低炮倍
    private Image m_imgName;
    private Text m_txName;
    private ChildList m_CLRate;
    private GameObject m_goLock;
    private Action<int> AcClickCallBack;
    private bool m_bInited = false;

    void Awake()
    {
        CheckInit();
    }

    void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;
        m_imgName = transform.FindChild("ImageName").GetComponent<Image>();
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_CLRate = Util.AddChildListComponent(transform.FindChild("PanelRate").gameObject);
        m_goLock = transform.FindChild("ImageLock").gameObject;
    }

    public void Set(int nRoomID, Sprite spName, string sName, int nMinRate, Action<int> AcClickCallBack)
    {
        CheckInit();
        m_nRoomID = nRoomID;
        m_nMinRate = nMinRate;
        this.AcClickCallBack = AcClickCallBack;
        if (spName != null)
        {
            m_imgName.sprite = spName;
        }
        else
        {
            Util.MatchingSpriteFromDty(m_imgName, nRoomID.ToString(), AssetsLoadCtr.s_dtyRoomNameSp);
        }
        m_txName.text = sName;
        m_CLRate.SetList(nMinRate.ToString(), AssetsLoadCtr.s_dtyRoomCannonRateNumSp);
        UpdateLockState();
    }

    //点击效果
    public void OnClick()
    {
        AudioCtr.instance.PlayKeySound();
        // Completing the previous tween and resetting the scale keeps quick repeat clicks from
        // drifting the size; the bounce goes to 1.1 and back over 0.2 seconds.
        transform.DOKill(true);
        transform.localScale = Vector3.one;
        transform.DOScale(Vector3.one * 1.1f, 0.1f).SetLoops(2, LoopType.Yoyo);
        if (AcClickCallBack != null)
        {
            AcClickCallBack(m_nRoomID);
        }
    }

    //炮倍不够进入时加锁
    public void UpdateLockState()
    {
        CheckInit();
        // Locked while the player's cannon value is below the room minimum, such as 50 against
        // 100; equal values unlock.
        m_goLock.SetActive(DataStorage.FishParamResult.nBulletValue < m_nMinRate);
    }
}
