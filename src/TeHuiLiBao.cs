/*
 * Holds plain data holders for server replies and cached records, alongside the runtime pieces of
 * one fish. OneFish drives a pooled fish from spawn to release, OriFish forwards net collisions to
 * it, and ScaleToZ and TransparentCut adjust scale and fade from position and time. PlayPathTween
 * sets a fish up and hands movement to FishMove. When movement starts the fish shows itself and
 * spawns its clone, and FreeObj returns it to GameObjPoolCtr after it moves off, dies, changes
 * scene or is cleared. PathPointItem and ShapePoint parse comma-separated text into points. Timers
 * estimates server time from a round trip so packet delays can be measured.
 */
using LitJson;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


public class TeHuiLiBaoInfo
{
    public int Result;
    public string Message;
    public string Data;
}
public class ZhiShengLiBaoInfo
{
    public int Result;
    public string Message;
    public string Data;
}

public class TeHuiLiBaoDetailResult
{
    public int CommodityID;
    public int Rmb;
    public int IsReceive;
    public int OriginalPrice;
    public string Reward;
}
public class ZhiShengLiBaoDetailResult
{
    public int CommodityID;
    public int Rmb;
    public int OriginalPrice;
    public string Reward;
}
public class GetHuaFeiDuiHuanAllItemInfoResult
{
    public int Result;
    public string Message;
    public int RedPackage;
    public int RedSurplus;
    public int AllSurplus;
    public string RedList;
}
public class ItemHuaFeiDuiHuanResult
{
    public int Result;
    public string Message;
    public int RedPackage;
    public int RedSurplus;
    public int AllSurplus;
    public string RedList;
    public string RedCode;
    public int UnBindPhone;
}
public class ItemHuaFeiLingQuResult
{
    public int Result;
    public string Message;
    public int RedPackage;
    public int HuaFeiValue;
}
public class GetHuaFeiLingQuAllItemInfoResult
{
    public int Result;
    public string Message;
    public string SceneList;
}
public class GetHuaFeiLingQuJiLuInfoResult
{
    public int Result;
    public string Message;
    public int RecordCount;
    public string Data;
}

public class ClPropItemInfo
{
    public int nPropID;
    public int nCount;
}

/// <summary>
/// 场景开启状态
/// </summary>
public class SceneOnOffItem
{
    public int SceneID;
    public int Status;
}

/// <summary>
/// 场景开启配置
/// </summary>
public class SceneOnOffConfigResult
    {
        public int Result;
        public string Message;
        /// <summary>
        /// Starts as an empty list, so a newly constructed result has no entries instead of a null
        /// list.
        /// </summary>
        public List<SceneOnOffItem> Data = new List<SceneOnOffItem>();
    }

/// <summary>
/// 单条鱼类
/// </summary>
public class OneFish : MonoBehaviour
{

    /// <summary>
    /// Shared by every OneFish. Each spawn adds one and wraps from above 3000 back to 2000, so
    /// materials of fish spawned later get a later render queue and are drawn after earlier ones.
    /// </summary>
    private static int m_nRenderQueue = 2000;

    const string TAG = "OneFish-> ";

    public enum EnFlashColor
    {
        Color1,
        Color2,
        Color3,
        None,
    }

    [HideInInspector]
    public int m_iFishType = -1;

    private Animation m_aniOld;

    BoxCollider m_colliderFish;
    Vector3 m_v3ColliderSize = Vector3.zero;

    Fish m_fishData;
    int m_iFishID;

    GameObject m_goFishBody;

    bool m_bHasHit = false;
    bool m_bHitState = false;//能否触发击中动作的状态

    bool m_bHasJoy = false;

    /// <summary>
    /// Starts at -1 so the first hit can play its animation at once. CheckPlayJoy also reads it to
    /// hold off Joy for m_fPlayHitCD seconds after a hit.
    /// </summary>
    float m_fLastPlayHitTime = -1;
    float m_fPlayHitCD = 3f;

    /// <summary>
    /// Each new Joy wait is drawn between these bounds by ResetPlayJoyCD. PlayPathTween replaces
    /// the 10-second start value with such a draw.
    /// </summary>
    float m_fPlayJoyCDMin = 20;
    float m_fPlayJoyCDMax = 40;
    float m_fPlayJoyCD = 10f;
    float m_fLastPlayJoyTime = -1;

    float m_fLastShowDialogTime = -1;//上次显示对话的时间
    bool m_bCanShowDialog = true;
    bool m_bDialogShowed = false;

    bool m_bFrozen = false;
    bool m_bFishDied = false;

    FishMove m_FishMove;

    FishDialogCtr m_FishDialogCtr;

    CloneFishCtr m_CloneFishCtr;

    FishAddObjCtr m_FishAddObjCtr;

    AddFishCtr m_AddFishCtr;

    FishLayerCtr.StFishLayer m_FishLayer;

    /// <summary>
    /// Set while the object sits in the pool; FreeFish uses it so a fish is handed back only once,
    /// and PlayPathTween clears it on reuse.
    /// </summary>
    bool m_bInPool;

    void Awake()
    {
        Init();

        // Init runs first so the materials exist. The switch then picks the hit-flash tint; None
        // gives black, the same as the default colour, so a hit shows no tint.
        switch (m_enFlashColor)
        {
            case OneFish.EnFlashColor.Color1:
                m_bEnableColorFlash = true;
                m_colorFlash = new Color(0.46f, 0.35f, 0f, 1f);
                break;
            case OneFish.EnFlashColor.Color2:
                m_bEnableColorFlash = true;
                m_colorFlash = new Color(0.53f, 0.1f, 0f, 1f);
                break;
            case OneFish.EnFlashColor.Color3:
                m_bEnableColorFlash = true;
                m_colorFlash = new Color(0.46f, 0.13f, 0f, 1f);
                break;
            default:
                m_bEnableColorFlash = false;
                m_colorFlash = Color.black;
                break;
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    bool m_bInit = false;
    public OneFish.EnFlashColor m_enFlashColor;

    /// <summary>
    /// Guarded by m_bInit because both Awake and PlayPathTween call it. The first call collects
    /// per-renderer material instances (Renderer.material gives each renderer its own copy), so
    /// tint and render queue changes touch only this fish.
    /// </summary>
    void Init()
    {
        if (m_bInit == false)
        {
            m_bInit = true;

            // Requires a child named FishBody; without it, reading gameObject from the null result
            // throws.
            m_goFishBody = transform.FindChild("FishBody").gameObject;

            int Tmpi = m_goFishBody.transform.childCount;

            m_matAll = new List<Material>();
            SkinnedMeshRenderer[] arSkinnedMeshRenderer = m_goFishBody.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int i = 0; i < arSkinnedMeshRenderer.Length; i++)
            {
                m_matAll.Add(arSkinnedMeshRenderer[i].material);
            }
            ParticleSystemRenderer[] arTmpParticleSystem = m_goFishBody.GetComponentsInChildren<ParticleSystemRenderer>();
            m_matAllParticle = new List<Material>();
            for (int i = 0; i < arTmpParticleSystem.Length; i++)
            {
                m_matAllParticle.Add(arTmpParticleSystem[i].material);
            }

            m_aniOld = m_goFishBody.GetComponent<Animation>();
            if (m_aniOld)
            {
                // Clip presence is cached here so CheckPlayJoy and CheckShowFishDialog can skip
                // fish without Joy or Hit clips.
                m_bHasJoy = (m_aniOld["Joy"] != null);
                m_bHasHit = (m_aniOld["Hit"] != null);
            }

            m_colliderFish = GetComponent<BoxCollider>();
            // The size is kept before the collider is disabled and is later passed to
            // CloneFishCtr.CloneFish.
            m_v3ColliderSize = m_colliderFish.size;

            m_colliderFish.enabled = false;

            // The body stays hidden until movement starts and StartMoveCallBack shows it.
            ShowFishBody(false);
        }
    }

    /// <summary>
    /// 开始播放路线动画
    /// </summary>
    public void PlayPathTween(Fish fish, int iFishLayer, string sPathName, float fMsgDelay, FishLayerCtr.StFishLayer FishLayer)
    {
        // Resets per-spawn state because the same object comes back from the pool: death flag,
        // render queue, hidden body, default colour and pool flag all start over.
        m_bFishDied = false;

        Init();

        ChangeRenderQueue();
        m_FishLayer = FishLayer;

        ShowFishBody(false);
        ChangeColor(m_colorDefult);

        m_bInPool = false;

        m_fishData = fish;
        m_iFishID = (int)fish.Id;
        m_iFishType = fish.Type;

        // Scale starts from the layer's fStartScale. Types below Constant.s_iFishDialogMinType and
        // type 77 never show dialogs.
        transform.localScale = Vector3.one * FishLayer.fStartScale;

        if (m_fishData.Type < Constant.s_iFishDialogMinType ||
            m_fishData.Type == 77)
        {
            m_bCanShowDialog = false;
        }
        else
        {
            m_bCanShowDialog = true;
        }

        // FishMove is added once and reused; it is re-enabled here because DestroyCompment only
        // disables it.
        if (m_FishMove == null)
        {
            m_FishMove = Util.AddAnyComponent<FishMove>(gameObject);
        }
        m_FishMove.enabled = true;
        m_FishMove.SetCallBack(StartMoveCallBack, MoveDoneCallBack);
        m_FishMove.PlayMove(fish, iFishLayer, sPathName, fMsgDelay, FishLayer);

        // The Joy timer restarts at spawn with a fresh random wait, so a new fish waits 20 to 40
        // seconds before its first Joy.
        m_fLastPlayJoyTime = Time.time;
        ResetPlayJoyCD();
    }

    /// <summary>
    /// Handed to FishMove as the start callback in PlayPathTween. Types 96 to 99 attach an
    /// AddFishCtr in one mode per type: 96 SameFourFish, 99 OneAndTwo, 98 OneAndThree, 97
    /// OneAndFour. After that the clone is created, the body shown and Swim started.
    /// </summary>
    void StartMoveCallBack()
    {
        if (m_fishData.Type == 96)
        {
            m_AddFishCtr = gameObject.GetComponent<AddFishCtr>();
            if (m_AddFishCtr == null)
            {
                m_AddFishCtr = gameObject.AddComponent<AddFishCtr>();
            }
            m_AddFishCtr.SetAddObj(AddFishCtr.EmFishType.SameFourFish, m_fishData.MainType, m_fishData.ChildType);
        }
        else if (m_fishData.Type == 99)
        {
            m_AddFishCtr = Util.AddAnyComponent<AddFishCtr>(gameObject);
            m_AddFishCtr.SetAddObj(AddFishCtr.EmFishType.OneAndTwo, m_fishData.MainType, m_fishData.ChildType);
        }
        else if (m_fishData.Type == 98)
        {
            m_AddFishCtr = gameObject.GetComponent<AddFishCtr>();
            if (m_AddFishCtr == null)
            {
                m_AddFishCtr = gameObject.AddComponent<AddFishCtr>();
            }
            m_AddFishCtr.SetAddObj(AddFishCtr.EmFishType.OneAndThree, m_fishData.MainType, m_fishData.ChildType);
        }
        else if (m_fishData.Type == 97)
        {
            m_AddFishCtr = gameObject.GetComponent<AddFishCtr>();
            if (m_AddFishCtr == null)
            {
                m_AddFishCtr = gameObject.AddComponent<AddFishCtr>();
            }
            m_AddFishCtr.SetAddObj(AddFishCtr.EmFishType.OneAndFour, m_fishData.MainType, m_fishData.ChildType);
        }


        CloneFish();

        ShowFishBody(true);

        if (m_aniOld)
        {
            PlayAni(EmAniType.Swim);
        }
    }

    /// <summary>
    /// 动画结束的回调
    /// </summary>
    void MoveDoneCallBack()
    {
        // Handed to FishMove as the end callback: no further dialogs, the clone is removed and the
        // fish returns to the pool at once.
        m_bCanShowDialog = false;
        DestroyCloneGo();
        FreeObj();
    }

    /// <summary>
    /// 检测是否播放欢乐动画
    /// </summary>
    void CheckPlayJoy()
    {
        // Checks run in order. If the wait has not elapsed, it returns; if the fish is frozen or
        // dead, the wait restarts without playing. A hit within m_fPlayHitCD returns without
        // restarting the wait, so Joy is tried again at the next check. Example: wait 25 s, last
        // Joy at 100 s, hit at 124 s. At 126 s the hit blocks; from 127 s Joy plays and a new wait
        // is drawn.
        if (!m_bHasJoy) return;

        if (Time.time - m_fLastPlayJoyTime < m_fPlayJoyCD)
        {
            return;
        }

        if (m_bFrozen || m_bFishDied)
        {
            m_fLastPlayJoyTime = Time.time;
            return;
        }

        if (Time.time - m_fLastPlayHitTime < m_fPlayHitCD)
        {
            return;
        }

        ResetPlayJoyCD();

        m_fLastPlayJoyTime = Time.time;
        PlayAni(EmAniType.Joy);
    }

    /// <summary>
    /// 随机出下次允许播放的时间
    /// </summary>
    void ResetPlayJoyCD()
    {
        // Random.Range with float arguments can return either bound, giving 20 to 40 seconds.
        m_fPlayJoyCD = UnityEngine.Random.Range(m_fPlayJoyCDMin, m_fPlayJoyCDMax);
    }

    public enum EmAniType
    {
        Swim,
        Died,
        Hit,
        Joy,
        Attack,
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="emAniType">动画类型</param>
    public void PlayAni(EmAniType emAniType, bool bValue = false)
    {
        // Does nothing without an Animation on FishBody or when the named clip is missing. Hit,
        // Joy and Attack cross-fade into their clip and queue Swim with CompleteOthers, so
        // swimming resumes once the one-shot clip ends. Died plays the clip named Over with
        // nothing queued after it.
        if (m_aniOld)
        {

            switch (emAniType)
            {
                case EmAniType.Swim:
                    {
                        if (m_aniOld["Swim"] != null)
                        {
                            m_aniOld.CrossFade("Swim");
                        }
                    }
                    break;
                case EmAniType.Died:
                    {
                        if (m_aniOld["Over"] != null)
                        {
                            m_aniOld.CrossFade("Over");
                        }
                    }
                    break;
                case EmAniType.Hit:
                    {
                        if (m_aniOld["Hit"] != null)
                        {
                            m_aniOld.CrossFade("Hit");
                            if (m_aniOld["Swim"] != null)
                            {
                                m_aniOld.PlayQueued("Swim", QueueMode.CompleteOthers);
                            }

                        }
                    }
                    break;
                case OneFish.EmAniType.Joy:
                    {
                        if (m_aniOld["Joy"] != null)
                        {
                            m_aniOld.CrossFade("Joy");
                            if (m_aniOld["Swim"] != null)
                            {
                                m_aniOld.PlayQueued("Swim", QueueMode.CompleteOthers);
                            }
                        }
                    }
                    break;
                case EmAniType.Attack:
                    if (m_aniOld["Attack"] != null)
                    {
                        m_aniOld.CrossFade("Attack");
                        if (m_aniOld["Swim"] != null)
                        {
                            m_aniOld.PlayQueued("Swim", QueueMode.CompleteOthers);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 改变材质颜色
    /// </summary>
    void ChangeColor(Color color)
    {
        // Skips work when the colour is unchanged, which matters because FixedUpdate calls this
        // every step during a flash.
        if (m_colorCur == color) return;

        if (m_matAll != null && m_matAll.Count > 0)
        {
            m_colorCur = color;

            for (int n = 0; n < m_matAll.Count; n++)
            {
                // Only the skinned mesh materials get the _HintColor tint; particle materials are
                // left as they are.
                m_matAll[n].SetColor("_HintColor", color);
            }
        }
    }
    /// <summary>
    /// 改变材质球的RenderQUeue
    /// 让鱼群的遮挡正常连续
    /// </summary>
    void ChangeRenderQueue()
    {
        // Example: 3000 becomes 3001, which is above 3000, so it wraps to 2000; queues stay within
        // 2000 to 3000. Skinned and particle materials get the same value.
        m_nRenderQueue += 1;
        if (m_nRenderQueue > 3000)
        {
            m_nRenderQueue = 2000;
        }

        if (m_matAll != null && m_matAll.Count > 0)
        {
            for (int n = 0; n < m_matAll.Count; n++)
            {
                m_matAll[n].renderQueue = m_nRenderQueue;
            }
        }

        if (m_matAllParticle != null && m_matAllParticle.Count > 0)
        {
            for (int n = 0; n < m_matAllParticle.Count; n++)
            {
                m_matAllParticle[n].renderQueue = m_nRenderQueue;
            }
        }
    }

    /// <summary>
    /// Stops every playing clip on FishBody when a freeze begins.
    /// </summary>
    public void PlayInFronzen()
    {
        if (m_aniOld)
        {
            m_aniOld.Stop();
        }
    }

    /// <summary>
    /// 获取鱼体自身位置
    /// </summary>
    public Vector3 GetFishPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// 获取鱼生成对象的位置
    /// </summary>
    public Vector3 GetFishClonePos()
    {
        if (m_CloneFishCtr)
        {
            return m_CloneFishCtr.GetCloneGoPos();
        }

        // Reached when no CloneFishCtr exists yet, before the first StartMoveCallBack; callers
        // then get Vector3.zero.
        Debug.Log("m_CloneFishCtr为空:" + m_fishData.Type);

        return Vector3.zero;
    }

    //设置冰冻状态
    public void OpenFishFrozen(float fLastTime)
    {
        // Cancelling the pending unfreeze first makes a second freeze extend the first: frozen at
        // 0 s for 5 s and again at 3 s for 5 s ends at 8 s, not 5 s.
        CancelInvoke("CloseFishFrozen");

        m_bFrozen = true;

        if (m_FishMove)
        {
            m_FishMove.SubsOpenfishfrozen(fLastTime);
        }

        PlayInFronzen();

        Invoke("CloseFishFrozen", fLastTime);
    }

    /// <summary>
    /// Invoked by name from OpenFishFrozen. It clears the flag that blocks Hit and Joy and tells
    /// FishMove the freeze is over.
    /// </summary>
    void CloseFishFrozen()
    {
        m_bFrozen = false;

        if (m_FishMove)
        {
            m_FishMove.SubsClosefishfrozen();
        }
    }

    //鱼死亡
    public void FishDied(float fDelayTime = 0)
    {
        // The flag goes up first so CheckShowFishDialog and CheckPlayJoy stop reacting at once.
        // The fish leaves FishCtr's registry right away, while the death visuals wait fDelayTime
        // seconds when that is positive.
        m_bFishDied = true;

        if (m_FishMove)
        {
            m_FishMove.StopMove();
        }
        else
        {
        }

        DestroyCloneGo();
        RemoveFish();

        if (fDelayTime > 0)
        {
            Invoke("DelayDied", fDelayTime);
        }
        else
        {
            DelayDied();
        }
    }

    void DelayDied()
    {
        PlayFishEndSound();
        // Type 80 disappears at once through zero scale. Other types play Over and shrink to zero
        // over 1.1 s with Ease.InBack. In both cases release to the pool is requested 1 s later.
        if (m_fishData.Type == 80)
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            PlayAni(EmAniType.Died);

            transform.DOScale(Vector3.zero, 1.1f).SetEase(Ease.InBack);
        }


        FreeObj(1.0f);
    }

    //场景切换
    public void Change_Scene()
    {
        // Like ClearFish, but this also tells FishMove about the scene change and releases the
        // fish after 1 s instead of at once.
        m_bCanShowDialog = false;

        DestroyCloneGo();

        if (m_FishMove)
        {
            m_FishMove.ChangeScene();
        }

        FreeObj(1.0f);
    }

    //清光鱼
    public void ClearFish()
    {
        m_bCanShowDialog = false;

        DestroyCloneGo();

        FreeObj();
    }

    //移除该鱼
    void OnDestroy()
    {
        // Runs both when Unity destroys the object and from FreeFish on every return to the pool,
        // so every step has to tolerate running again on an already cleaned fish.
        DestroyCloneGo();
        RemoveFish();

        // Kills DOTween tweens targeting the transform, such as the death shrink, without
        // completing them.
        DOTween.Kill(transform, false);

        DestroyCompment();
    }
    /// <summary>
    /// 清除赋值的组件
    /// </summary>
    void DestroyCompment()
    {
        // FishMove and CloneFishCtr are only disabled, because PlayPathTween and CloneFish
        // re-enable and reuse them. The dialog controller and AddFishCtr are destroyed, so Unity's
        // null checks report them missing and they are added again when next needed.
        if (m_FishMove)
        {
            m_FishMove.enabled = false;
        }

        if (m_FishDialogCtr)
        {
            Destroy(m_FishDialogCtr);
        }

        if (m_CloneFishCtr)
        {
            m_CloneFishCtr.enabled = false;
        }

        if (m_FishAddObjCtr)
        {
            Destroy(m_FishAddObjCtr);
        }

        if (m_AddFishCtr)
        {
            Destroy(m_AddFishCtr);
        }
    }

    void DestroyCloneGo()
    {
        if (m_CloneFishCtr)
        {
            m_CloneFishCtr.DestroyCloneGo();
        }
    }
    void RemoveFish()
    {
        if (m_fishData != null)
        {
            // Skipped before the first spawn, when there is no fish data; otherwise the fish is
            // dropped from FishCtr by id.
            FishCtr.instance.RemoveFish((int)m_fishData.Id);
        }
    }
    public FishLayerCtr.StFishLayer GetFishLayer()
    {
        return m_FishLayer;
    }

    void CloneFish()
    {
        // Created once and re-enabled on each spawn. The collider size saved in Init is passed
        // along with type, id and layer.
        if (m_CloneFishCtr == null)
        {
            m_CloneFishCtr = Util.AddAnyComponent<CloneFishCtr>(gameObject);
        }
        m_CloneFishCtr.enabled = true;

        m_CloneFishCtr.CloneFish(m_v3ColliderSize, m_fishData.Type, m_iFishID, m_FishLayer);
    }

    public void PlayFishEndSound()
    {
        AudioCtr.instance.PlayFishDiedEffect(m_fishData.Type, m_fishData.PathType);
    }

    public void SpeedUp(float time)
    {
        if (m_FishMove)
        {
            m_FishMove.SpeedUp(time);
        }
        else
        {
        }
    }

    //检测是否触发动作和浮动文字
    public void OnHit()
    {
        // Called from OriFish when a net touches the fish. The flash restarts at full strength on
        // every hit, so rapid hits keep the tint; FixedUpdate fades it over m_fFlashTime.
        CheckShowFishDialog();

        m_bInFlash = true;
        m_fLeftFlashTime = m_fFlashTime;
    }

    /// <summary>
    /// The Hit clip plays at most once per m_fPlayHitCD seconds and never while frozen. The dialog
    /// is a separate roll. It needs m_bCanShowDialog, Constant.s_fShowDialogCD elapsed since the
    /// last dialog, and a random draw below Constant.s_fFishDialogRate.
    /// </summary>
    void CheckShowFishDialog()
    {
        if (m_bFishDied) return;

        if (m_bHasHit)
        {
            if (m_bFrozen || m_bFishDied) return;

            if (Time.time - m_fLastPlayHitTime > m_fPlayHitCD)
            {
                m_fLastPlayHitTime = Time.time;
                PlayAni(EmAniType.Hit, true);
            }
        }

        if (!m_bCanShowDialog || Time.time - m_fLastShowDialogTime < Constant.s_fShowDialogCD)
        {
            return;
        }

        //生成对话文件
        if (UnityEngine.Random.Range(0f, 1f) < Constant.s_fFishDialogRate)
        {
            // The cooldown restarts only when a dialog is actually shown; a failed roll leaves the
            // next hit free to try again.
            m_fLastShowDialogTime = Time.time;

            if (m_FishDialogCtr == null)
            {
                m_FishDialogCtr = gameObject.AddComponent<FishDialogCtr>();
            }
            m_FishDialogCtr.ShowFishDialog();
        }
    }

    void ShowFishBody(bool show)
    {
        m_goFishBody.SetActive(show);
    }

    public void FreeObj(float fDelayTime = 0)
    {
        // A positive delay waits in a coroutine on this object; zero or negative frees at once.
        if (fDelayTime > 0)
        {
            StartCoroutine(DelayFreeObj(fDelayTime));
        }
        else
        {
            FreeFish();
        }
    }

    IEnumerator DelayFreeObj(float fDelayTime)
    {
        yield return new WaitForSeconds(fDelayTime);

        FreeFish();
    }

    void FreeFish()
    {
        // The m_bInPool guard makes repeat calls do nothing. An example is a delayed FreeObj from
        // death that arrives after a clear has already freed the fish.
        if (!m_bInPool)
        {
            m_bInPool = true;

            ShowFishBody(false);
            // OnDestroy is called directly to run its cleanup without destroying the object, which
            // is then handed to GameObjPoolCtr.
            OnDestroy();

            GameObjPoolCtr.instance.FreeFish(gameObject);
        }
    }

    //闪烁相关
    private List<Material> m_matAll;
    private List<Material> m_matAllParticle;

    /// <summary>
    /// The default is opaque black. m_colorCur starts as the zero colour, so the first ChangeColor
    /// to the default still writes the materials.
    /// </summary>
    private Color m_colorDefult = Color.black;
    private Color m_colorFlash;
    private bool m_bInFlash = false;
    private float m_fLeftFlashTime = 0;
    private float m_fFlashTime = 0.3f;
    private bool m_bEnableColorFlash = true;
    private Color m_colorCur;


    int m_nCheckCount = 1;
    int m_nCheckPerCount = 15;
    void FixedUpdate()
    {
        if (m_bInFlash)
        {
            // The tint fades linearly from m_colorFlash back to the default as the remaining time
            // drops: with a 0.3 s flash and 0.15 s left, the colour is halfway. Inside
            // FixedUpdate, Time.deltaTime is the fixed step.
            m_fLeftFlashTime -= Time.deltaTime;

            ChangeColor(Color.Lerp(m_colorDefult, m_colorFlash, m_fLeftFlashTime / m_fFlashTime));

            if (m_fLeftFlashTime < 0)
            {
                m_bInFlash = false;
                ChangeColor(m_colorDefult);
            }
        }


        // Post-increment means the counter is compared at 1 through 15, and at 15 it resets to 1,
        // so CheckPlayJoy runs on every 15th fixed step.
        if (m_nCheckCount++ % m_nCheckPerCount == 0)
        {
            m_nCheckCount = 1;
            CheckPlayJoy();
        }
    }


}

/// <summary>
/// 通过触发检测渔网击中鱼
/// </summary>
public class OriFish : MonoBehaviour
{

    public GameObject m_goOrifish;
    public int m_iFishType;
    public int m_iFishPrice;
    public int m_iFishID;

    void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged Net count. The hit goes to the OneFish on m_goOrifish, which may
        // be a different object from this one.
        if (other.CompareTag("Net"))
        {
            OneFish oneFish = m_goOrifish.GetComponent<OneFish>();
            if (oneFish)
            {
                oneFish.OnHit();
            }
        }
    }
}
public class PathPointItem
{
    public int iLastPointID;
    public UnityEngine.Vector3 v3Point = UnityEngine.Vector3.zero;

    public PathPointItem() { }

    public PathPointItem(UnityEngine.Vector3 v3Point, int iLastPointID)
    {
        this.v3Point = v3Point;
        this.iLastPointID = iLastPointID;
    }

    /// <summary>
    /// Needs at least three fields. Each coordinate is scaled by 0.1 and y is flipped against a
    /// height of 72; only the y of v3Size is used. Example: " 640,360,5,2.7" becomes (64, 36, 0.5)
    /// with iLastPointID 2, since the fourth field is parsed as a float and truncated.
    /// </summary>
    public PathPointItem(string sValue)
    {
        UnityEngine.Vector3 v3Size = new UnityEngine.Vector3(128f, 72f, 0f);

        sValue = sValue.Trim();
        string[] arValue = sValue.Split(',');

        v3Point = new UnityEngine.Vector3(float.Parse(arValue[0], System.Globalization.CultureInfo.InvariantCulture) * 0.1f, v3Size.y - float.Parse(arValue[1], System.Globalization.CultureInfo.InvariantCulture) * 0.1f, float.Parse(arValue[2], System.Globalization.CultureInfo.InvariantCulture) * 0.1f);

        if (arValue.Length >= 4)
        {
            iLastPointID = (int)float.Parse(arValue[3], System.Globalization.CultureInfo.InvariantCulture);
        }
    }
    public override string ToString()
    {
        string s = "(";
        s += "v3Point:" + v3Point + ",iLastPointID:" + iLastPointID;

        s += ")";
        return s;
    }
}
//道具列表缓存
public class PropCacheData
{
    public string PropInfo;
    public string PropType;
    public string PropItem;
}

/// <summary>
/// 行列式对象
/// </summary>
public class ArrangeDty
{
    public string Keys;//行列式index值
    public string Values;//行列式值 0:放主鱼 1:不放
}

public class ClientVersionData
{
    public int LocalVersion;
    public List<ClientVersionCacheDataItem> DataList;
}

public class ClientVersionCacheDataItem
{
    public int Version;
    public string News;
}

public class ScaleToZ : MonoBehaviour
{
    Transform m_trBody;

    Vector3 m_V3OriScale;
    int m_iLastPosZ, m_iOriPosz, m_iPosZ, m_iPosZq;
    float m_fNewScale, m_fScaleItem;

    int m_iMaxZLength = 100;//Z补偿最大值
    float m_fMinScale = 0.6f;//最小缩放比例
    float m_fMaxScale = 1.8f;//最大缩放比例

    bool m_bStart = true;

    void Awake()
    {
        // Scale step per unit of z: (1/100) × (1.8 − 0.6) = 0.012.
        m_fScaleItem = (1f / m_iMaxZLength) * (m_fMaxScale - m_fMinScale);
    }

    void FixedUpdate()
    {
        if (!m_bStart) return;

        // Z is truncated to an int, and the scale is only recomputed when its absolute value
        // changes. Positive z counts down from 100 within each 100-unit band, while zero and
        // negative z count up. z 30 gives 70 and scale 0.6 + 70 × 0.012 = 1.44; z −30 gives 30 and
        // scale 0.96.
        m_iOriPosz = (int)transform.position.z;

        m_iPosZ = Mathf.Abs(m_iOriPosz);

        if (m_iPosZ != m_iLastPosZ)
        {
            m_iLastPosZ = m_iPosZ;
            if (m_iOriPosz > 0)
            {
                m_iPosZq = m_iMaxZLength - (m_iPosZ % m_iMaxZLength);
            }
            else
            {
                m_iPosZq = m_iPosZ % m_iMaxZLength;
            }

            m_fNewScale = m_fMinScale + m_iPosZq * m_fScaleItem;

            transform.localScale = m_fNewScale * Vector3.one;
        }
    }

    /// <summary>
    /// Named Start, so Unity also calls it once before the first frame, which turns scaling on;
    /// Stop pauses it until Start is called again.
    /// </summary>
    public void Start()
    {
        m_bStart = true;
    }

    public void Stop()
    {
        m_bStart = false;
    }
}

/// <summary>
/// 图形点数据
/// </summary>
public class ShapePoint
{
    public int iLayer = 1;
    public int iType;
    public int iPathID;
    public float fDelay;
    public UnityEngine.Vector3 v3PosPix = UnityEngine.Vector3.zero;

    public ShapePoint() { }

    /// <summary>
    /// Expects at least six comma-separated fields: x, y, z, type, path id, delay; the seventh,
    /// when present, overrides the default layer 1. Numbers are read with a dot as decimal mark,
    /// whatever the device's culture.
    /// </summary>
    public ShapePoint(string sValue)
    {
        string[] arValue = sValue.Split(',');

        v3PosPix.x = float.Parse(arValue[0], System.Globalization.CultureInfo.InvariantCulture);
        v3PosPix.y = float.Parse(arValue[1], System.Globalization.CultureInfo.InvariantCulture);
        v3PosPix.z = float.Parse(arValue[2], System.Globalization.CultureInfo.InvariantCulture);
        iType = int.Parse(arValue[3]);
        iPathID = int.Parse(arValue[4]);
        fDelay = float.Parse(arValue[5], System.Globalization.CultureInfo.InvariantCulture);
        if (arValue.Length >= 7)
        {
            iLayer = int.Parse(arValue[6]);
        }
    }
}
//大小数据类型
public class Size
{
    public Size() { Width = 0; Height = 0; }
    public Size(float width, float height)
    {
        Width = width;
        Height = height;
    }

    public Size(Size size)
    {
        Width = size.Width;
        Height = size.Height;
    }

    public float Width { get; set; }
    public float Height { get; set; }
}

public class Timers
{
    public uint time_local_;
    public uint time_trad_;
    public uint server_time_;

    /// <summary>
    /// Created lazily by GetInstance, which also zeroes it.
    /// </summary>
    static Timers instnce;

    public static Timers GetInstance()
    {
        if (instnce == null)
        {
            instnce = new Timers(); instnce.Init();
        }
        return instnce;
    }

    public void Init()
    {
        time_local_ = 0;
        time_trad_ = 0;
        server_time_ = 0;
    }

    public void Clean()
    {
        time_local_ = 0;
        time_trad_ = 0;
        server_time_ = 0;
    }

    public void Time_Check(uint client_time, uint server_time)
    {
        // client_time is subtracted from the current TickCount, so it is expected to be an earlier
        // TickCount reading. Half the elapsed time is taken as the one-way delay and added to the
        // server's stamp. Example: sent at 1000 and answered at 1200 with server time 5000 gives a
        // delay of 100 and server_time_ 5100.
        time_local_ = (uint)Environment.TickCount;
        time_trad_ = (time_local_ - client_time) / 2;
        server_time_ = server_time + time_trad_;
    }

    public int GetTimeCheck()
    {
        return Environment.TickCount;
    }

    public uint GetTimeDifference(uint packet_time)
    {
        // Before any Time_Check the server time is 0, and a fixed 50 ms is returned.
        if (server_time_ == 0)
            return 50;

        // 以服务器时间为参考基准
        uint DifferenceTime = 0;

        uint temp = get_unified_time();

        // The result is clamped to 0 through 2000 ms. Continuing the example, at TickCount 1500
        // the unified time is 5400. A packet stamped 5300 gives 100, one stamped 5500 gives 0, and
        // one stamped 2000 gives 2000.
        if (temp < packet_time)
        {
            DifferenceTime = 0;
        }
        else
        {
            DifferenceTime = temp - packet_time;

            if (DifferenceTime > 2000) DifferenceTime = 2000;
        }

        return DifferenceTime;
    }

    public uint get_unified_time()
    {
        // Server time at sync plus the milliseconds elapsed locally since then; the uint
        // arithmetic wraps instead of failing.
        return (uint)(server_time_ + Environment.TickCount - time_local_);
    }
    public uint GetTrad()
    {
        return time_trad_;
    }
}

public class TransparentCut : MonoBehaviour
{
    public bool test;
    private SkinnedMeshRenderer m_smrRenderer;
    private SkinnedMeshRenderer m_smrRendererAdd;
    private Material m_mMaterial;
    private Material m_mMaterialAdd;
    public Particle system;

    private float startTransTime;
    private bool startTrans;
    private float startUnTransTime;
    private bool startUnTrans;

    private float oricolora, nowcolora;

    private float BTransTime = 1f;
    private float BUnTransTime = 1f;

    float transTime = 1, unTransTime = 1, startTransColor;

    string propertyname = "_Transparency";
    bool closed = true;

    private float lastOffsetX, lastOffsetY;
    private float xx = 0.003f;
    private float yy = 0.05f;

    void Awake()
    {
    }

    void Start()
    {
        if (closed) return;
        // Looks up the FishBody/Body and FishBody/Additions skinned meshes and uses their shared
        // materials, so alpha changes reach every renderer sharing those materials. The current
        // _Transparency is kept as the fade-in target before alpha is set to 0.
        Transform trBody = transform.FindChild("FishBody");
        if (trBody)
        {
            m_smrRenderer = trBody.FindChild("Body").GetComponent<SkinnedMeshRenderer>();
            if (m_smrRenderer)
            {
                m_mMaterial = m_smrRenderer.sharedMaterial;
            }
            Transform trAdd = trBody.FindChild("Additions");
            if (trAdd)
            {
                m_smrRendererAdd = trAdd.GetComponent<SkinnedMeshRenderer>();
                if (m_smrRendererAdd)
                {
                    m_mMaterialAdd = m_smrRendererAdd.sharedMaterial;
                }
            }
        }



        if (!m_mMaterial) return;

        oricolora = m_mMaterial.GetFloat(propertyname);
        nowcolora = 0;
        SetColorA(nowcolora);

        DoUnTransparent();
    }

    void SetColorA(float value)
    {
        if (m_mMaterial)
        {
            m_mMaterial.SetFloat(propertyname, value);
        }

        if (m_smrRendererAdd)
        {
            m_mMaterialAdd.SetFloat(propertyname, value);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_mMaterial) return;

        // Fade-out runs from the alpha captured by DoTransparent down to 0: a start of 0.8 over 1
        // s gives 0.6 after 0.25 s, and at the end the body object is deactivated. Fade-in always
        // ramps from 0 to the alpha read in Start, so 1.0 over 1 s gives 0.5 after 0.5 s. If both
        // run, the fade-in write comes last each frame.
        if (startTrans)
        {
            if (Time.time < startTransTime + transTime)
            {
                nowcolora = startTransColor * (1 - (Time.time - startTransTime) / transTime);
                SetColorA(nowcolora);
            }
            else
            {
                SetColorA(0);
                startTrans = false;
                m_smrRenderer.gameObject.SetActive(false);
            }
        }
        if (startUnTrans)
        {
            if (Time.time < startUnTransTime + unTransTime)
            {
                nowcolora = oricolora * (Time.time - startUnTransTime) / unTransTime;
                SetColorA(nowcolora);
            }
            else
            {
                SetColorA(oricolora);
                startUnTrans = false;
            }
        }
    }



    public void DoUnTransparent()
    {
        DoUnTransparent(BUnTransTime);
    }
    public void DoUnTransparent(float time)
    {
        unTransTime = time;
        startUnTransTime = Time.time;
        startUnTrans = true;
    }
    public void DoTransparent()
    {
        DoTransparent(BTransTime);
    }
    public void DoTransparent(float time)
    {
        // Capturing nowcolora lets a fade-out start from wherever a fade-in had reached.
        startTransColor = nowcolora;
        transTime = time;
        startTransTime = Time.time;
        startTrans = true;
    }
}
