/*
 * Plays one fish's Mora animations and moves it in and out with DOTween sequences. Init finds the
 * Animation on the FishBody child and adds MoraOneFishAniHelp there, since animation events reach
 * components on the animated object; that helper sends OnShowPunch back here. StartShow sets the
 * fish type before AddPunchEvent and ResetPos, which both depend on it; it then moves the fish in
 * and plays the laugh. OnMora stores the callback that the punch event later runs. StartHide turns
 * the fish, moves it back to the hidden position and destroys it.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class MoraOneFish : MonoBehaviour {
    public enum EnFishType
    {   
        #region 我们自己的鱼
        LongXia         = 1,//龙虾
        JinGangDaXia    = 2,//金刚大虾
        JiDongXie       = 3,//机洞蟹
        HaiXiang        = 4,//海象
        HuJing          = 5,//虎精
        #endregion
    }

    private Animation m_aniOld;
    private bool m_bInited;
    private bool m_bAddPunchEvent;
    private Action AcPunchCallBack;
    private Sequence m_seqShow;
    private Vector3 m_v3HidePos;
    private Vector3 m_v3ShowPos;
    private EnFishType m_enFishType;

    private Action<int> AcOnLaughCallBack;

    private void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        Transform trFishBody = transform.FindChild("FishBody");
        m_aniOld = trFishBody.GetComponent<Animation>();
        MoraOneFishAniHelp aniHelp = Util.AddAnyComponent<MoraOneFishAniHelp>(trFishBody);
        // The animation event runs on the FishBody child, so this link is the only way OnShowPunch
        // reaches this component.
        aniHelp.AcShowPunchCallBack = OnShowPunch;
    }
    private void AddPunchEvent()
    {
        Init();
        if (m_bAddPunchEvent)
        {
            return;
        }

        // The flag is set before the type check below, so an unknown type is not tried again on
        // later calls.
        if (m_aniOld && m_aniOld["Mora"] != null)
        {
            m_bAddPunchEvent = true;

            bool bIsExit = false;
            // The clip is a shared asset, so an event added by another fish using the same clip is
            // already there; this check keeps it from being added twice.
            foreach (AnimationEvent aniEvent in m_aniOld["Mora"].clip.events)
            {
                if (aniEvent.functionName.Equals("OnShowPunch"))
                {
                    bIsExit = true;
                    break;
                }
            }

            if (bIsExit)
            {
                return;
            }

            AnimationEvent aniOnShowPunch = new AnimationEvent();
            aniOnShowPunch.functionName = "OnShowPunch";
            // The time is in seconds from the start of the Mora clip and differs by fish type; for
            // example JiDongXie fires at about 0.47 seconds.
            switch (m_enFishType)
            {
                case EnFishType.LongXia:
                    aniOnShowPunch.time = 0.6f;
                    break;
                case EnFishType.JinGangDaXia:
                    aniOnShowPunch.time = 0.6f;
                    break;
                case EnFishType.JiDongXie:
                    aniOnShowPunch.time = 0.46666667f;
                    break;
                case EnFishType.HaiXiang:
                    aniOnShowPunch.time = 0.8f;
                    break;
                case EnFishType.HuJing:
                    aniOnShowPunch.time = 0.93333334f;
                    break;
                default:
                    return;
            }
            m_aniOld["Mora"].clip.AddEvent(aniOnShowPunch);
        }
    }

    public void OnMoraSwim()
    {
        Init();
        if (m_aniOld["MoraSwim"] != null)
        {
            // CrossFade blends from the current clip rather than cutting to it.
            m_aniOld.CrossFade("MoraSwim");
        }
    }
    public void OnMora(Action AcPunchCallBack)
    {
        Init();
        // Stored before playing, so the punch event that fires part way through the clip runs this
        // callback.
        this.AcPunchCallBack = AcPunchCallBack;

        if (m_aniOld["Mora"] != null)
        {
            m_aniOld.CrossFade("Mora");

            if (m_aniOld["MoraSwim"] != null)
            {
                // Queued to start after Mora ends, so the fish goes back to swimming without
                // another call.
                m_aniOld.PlayQueued("MoraSwim");
            }
        }
    }
    public void OnMoraLaugh()
    {
        Init();
        if (m_aniOld["MoraLaugh"] != null)
        {
            m_aniOld.CrossFade("MoraLaugh");
            if (m_aniOld["MoraSwim"] != null)
            {
                m_aniOld.PlayQueued("MoraSwim");
            }
        }
        //因为是龙虾要张嘴巴内部隐藏的鱼需要出来，用事件不好实现，用逻辑来模拟分批出来的效果
        if (AcOnLaughCallBack != null)
        {
            // The fish type is passed as its integer value, for example LongXia gives 1.
            AcOnLaughCallBack((int)m_enFishType);
        }
    }
    public void OnMoraLose()
    {
        Init();
        if (m_aniOld["MoraLose"] != null)
        {
            m_aniOld.CrossFade("MoraLose");
            if (m_aniOld["MoraSwim"] != null)
            {
                m_aniOld.PlayQueued("MoraSwim");
            }
        }
    }
    public void OnMoraWin()
    {
        Init();
        if (m_aniOld["MoraWin"] != null)
        {
            m_aniOld.CrossFade("MoraWin");
            if (m_aniOld["MoraSwim"] != null)
            {
                m_aniOld.PlayQueued("MoraSwim");
            }
        }
    }
    public void OnShowPunch()
    {
        if (AcPunchCallBack != null)
        {
            AcPunchCallBack();
        }
    }

    public void ResetPos(Vector3 v3Pos)
    {
        Init();
        transform.position = v3Pos;
        transform.localScale = Vector3.one;
        // JiDongXie faces straight ahead, and every other type starts turned -40 degrees about y.
        if (m_enFishType == EnFishType.JiDongXie)
        {
            transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            transform.localEulerAngles = new Vector3(0, -40, 0);
        }
        OnMoraSwim();
    }

    public void StartShow(Vector3 v3HidePos, Vector3 v3TargetPos, EnFishType enFishType)
    {
        Init();
        m_v3HidePos = v3HidePos;
        m_v3ShowPos = v3TargetPos;

        m_enFishType = enFishType;
        AddPunchEvent();
        // Must follow the type assignment, since ResetPos chooses the start rotation from
        // m_enFishType.
        ResetPos(v3HidePos);

        m_seqShow = DOTween.Sequence();
        m_seqShow.Append(transform.DOMove(v3TargetPos, 2f));
        // Inserted at 1 second with a 1 second length, so the turn to zero ends together with the
        // 2 second move and the laugh starts right after.
        m_seqShow.Insert(1f, transform.DORotate(Vector3.zero, 1f));
        m_seqShow.OnComplete(() =>
        {
            OnMoraLaugh();
        });
    }

    public void StartHide()
    {
        Init();

        m_seqShow = DOTween.Sequence();

        //如果过机洞蟹有点问题，矫正它的转向
        if (m_enFishType == EnFishType.JiDongXie)
        {
            m_seqShow.Append(transform.DORotate(new Vector3(0, 40, 0), 0.5f));
        }
        else
        { 
            // The turn takes 0.5 seconds and the move 1.75 seconds, one after the other, so the
            // fish is destroyed about 2.25 seconds after this call.
            m_seqShow.Append(transform.DORotate(new Vector3(0, 90, 0), 0.5f));
        }

        m_seqShow.Append(transform.DOMove(m_v3HidePos, 1.75f));
        m_seqShow.OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    public void SetOnLaughCallBack(Action<int> AcOnLaughCallBack)
    {
        this.AcOnLaughCallBack = AcOnLaughCallBack;
    }
    void OnDestroy()
    {
        // Killing the sequence keeps its tweens and OnComplete from running on a destroyed
        // transform.
        if (m_seqShow != null)
        {
            m_seqShow.Kill();
            m_seqShow = null;
        }
    }
}
