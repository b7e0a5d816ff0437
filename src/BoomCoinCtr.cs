/*
 * Spawns explosion effects and coin animations for a kill. BoomCoin picks a coin layout from the
 * CoinModels prefab by payout rate and fish count, then starts one DelayShowCoin coroutine per
 * coin. Each coroutine takes a gold or silver coin from GameObjPoolCtr, plays the coin sound and
 * hands the coin to CurveMove to fly to the target. When a flight ends, CoinMoveDone removes the
 * CurveMove, returns the coin to its pool and runs the callback, so the callback fires once per
 * coin. BoomJumpCoin uses ten randomly scattered coins instead of a layout.
 */
using System.Collections;
using UnityEngine;

public class BoomCoinCtr : MonoBehaviour
{
    public static BoomCoinCtr instance;

    private Transform m_trCoinsModel;

    private GameObjPoolCtr m_GameObjPoolCtr;

    //倍数 加上 鱼数量， 决定使用哪个Model方案
    private int[] m_aiCoinRate = new int[7] {6,12,30,60,100,201,999999999 };
    /// <summary>
    /// One entry per child of CoinModels, holding that layout's coin count; filled in Awake.
    /// </summary>
    private int[] m_aiCoinCount = new int[8];

    /// <summary>
    /// A kill of this many fish or fewer gets the next richer layout in BoomCoin.
    /// </summary>
    private int m_nFishCount = 6;


    void Awake()
    {
        instance = this;
        // The prefab's transform is only read as a template and is never instantiated. Each child
        // is a layout whose own children give the coin offsets.
        m_trCoinsModel = AssetsLoadCtr.GetPrefab("Game/CoinModels").transform;
        int nCount = m_trCoinsModel.childCount;
        for(int i = 0; i < nCount; ++i)
        {
            m_aiCoinCount[i] = m_trCoinsModel.GetChild(i).childCount;
        }
        
    }

    void Start()
    {
        m_GameObjPoolCtr = GameObjPoolCtr.instance;
    }

    public void BoomFishCoinFx(int iType, Vector3 v3Pos)
    {
        GameObject goBoom;
        
        // Types 0 to 2 pick Boom01 to Boom03; any other value gets Boom04.
        if (iType == 0)
        {
            goBoom = GameObject.Instantiate(AssetsLoadCtr.GetPrefab("Game/Boom01"));
        }
        else if (iType == 1)
        {
            goBoom = GameObject.Instantiate(AssetsLoadCtr.GetPrefab("Game/Boom02"));
        }
        else if (iType == 2)
        {
            goBoom = GameObject.Instantiate(AssetsLoadCtr.GetPrefab("Game/Boom03"));
        }
        else
        {
            goBoom = GameObject.Instantiate(AssetsLoadCtr.GetPrefab("Game/Boom04"));
        }
        v3Pos.z = -5;
        goBoom.transform.position = v3Pos;
        goBoom.SetActive(true);
        // The explosion instance destroys itself after 3 seconds.
        GameObject.Destroy(goBoom, 3);
    }


    /// <summary>
    /// coinShow show coin
    /// </summary>
    /// <param name="bGold">gold or sliver</param>
    /// <param name="v3Pos"></param>
    /// <param name="iRate">multip rate</param>
    /// <param name="iupOrDown">1 or 0</param>
    /// <param name="nFishCount"></param>
    /// <param name="AcCallBack"></param>
    public void BoomCoin(bool bGold, Vector3 v3Pos, float fRate, Transform trTargetPoint, int iUpOrDown, int nFishCount, System.Action AcCallBack = null)
    {
        v3Pos.y += 3;
        v3Pos.z = -5;
        float fRandTimeRange = 0.5f;
        float fMoveTime = 0.25f;

        int nChooseCoinRate = 0;
        int nWillShowCoinCount = 2;
        // Picks the first threshold that the rate is below. Example: rate 20 with 3 fish stops at
        // i = 2 (20 < 30); since 3 is at most 6, it uses model 3, while 8 fish would use model 2.
        // A rate at or above every threshold keeps model 0 and a count of 2.
        for (int i = 0, max = m_aiCoinRate.Length; i < max; i++)
        {
            if (fRate < m_aiCoinRate[i])
            {
                if(nFishCount <= m_nFishCount)
                {
                    nChooseCoinRate = i + 1;
                    nWillShowCoinCount = m_aiCoinCount[i + 1];
                }
                else
                {
                    nChooseCoinRate = i;
                    nWillShowCoinCount = m_aiCoinCount[i];
                }
                break;
            }
        }
        // The 0.25 s stagger is split across the coins, so every coin appears between 0.5 and 0.75
        // s after the call.
        fMoveTime /= nWillShowCoinCount;

        // Richer layouts wait longer before flying: model 3 waits 0.7 + 0.3 = 1.0 s.
        float fMoveWait = 0.7f + nChooseCoinRate * 0.1f;

        Transform trModel = m_trCoinsModel.GetChild(nChooseCoinRate);
        if (trModel)
        {
            // Flight time grows with horizontal distance: a start 500 units from the target gives
            // 0.78 + 0.32 = 1.1 s.
            float fNoramMoveTime = 0.78f;
            float fDis = v3Pos.x - trTargetPoint.position.x;
            fNoramMoveTime += Mathf.Abs(fDis) * 0.00064f;
            int iChildCount = trModel.childCount;
            for (int i = 0; i < iChildCount; i++)
            {
                Transform trChild = trModel.transform.GetChild(i);
                // The child's local position offsets this coin from the raised start point.
                Vector3 v3TargetPoint = v3Pos;
                v3TargetPoint.x += trChild.localPosition.x;
                v3TargetPoint.y += trChild.localPosition.y;
                v3TargetPoint.z += trChild.localPosition.z;
                StartCoroutine(DelayShowCoin(
                    bGold, //移动的是金币还是银币
                    v3TargetPoint, //这个金币动画的起始位置
                    fRandTimeRange + fMoveTime * i, //多久后出现， 出现后镜面运动
                    fMoveWait,//多久后镜面运动开始
                    fNoramMoveTime,//镜面多久运动到目标
                    trTargetPoint, //金币飞到那里去
                    iUpOrDown,
                    AcCallBack
                    ));
            }
        }
    }

    /// <summary>
    /// 延时显示一枚币
    /// </summary>
    /// <param name="v3ShowPos"></param>
    /// <param name="fWaitShowTime"></param>
    /// <param name="fWaitMoveTime"></param>
    /// <param name="fMoveTime"></param>
    /// <param name="AcCallBack"></param>
    /// <returns></returns>
    IEnumerator DelayShowCoin(bool bGold, Vector3 v3ShowPos, 
                              float fWaitShowTime, float fWaitMoveTime, float fMoveTime,
                              Transform trTargetPoint,int iUpOrDown,System.Action AcCallBack = null)
    {
        yield return new WaitForSeconds(fWaitShowTime);

        GameObject goCoin;
        if (bGold)
        {
            goCoin = m_GameObjPoolCtr.GetGold();
        }
        else
        {
            goCoin = m_GameObjPoolCtr.GetSliver();
        }
        Transform trGo = goCoin.transform;
        // Parenting to the target makes the coin follow it; the world position is set right after.
        trGo.parent = trTargetPoint;
        trGo.position = v3ShowPos;
        goCoin.SetActive(true);
        AudioCtr.instance.PlayEffectAudio(AudioCtr.c_sCoinSound);

        // iUpOrDown 0 gives sign 1 and any other value gives 0; the sign is passed to
        // CurveMove.Init.
        int iSign = 0;
        if (iUpOrDown == 0)
            iSign = 1;
        CurveMove curveMoveChild = goCoin.GetComponent<CurveMove>();
        if (!curveMoveChild)
            curveMoveChild = goCoin.AddComponent<CurveMove>();

        // The target keeps the coin's own z, so the flight stays in one depth plane.
        Vector3 v3TargetPos = trTargetPoint.position;
        v3TargetPos.z = v3ShowPos.z;
        curveMoveChild.Init(trGo.position, v3TargetPos, fMoveTime, fWaitMoveTime, iSign);
        curveMoveChild.AutoDestroy(false, .05f);
        // The lambda captures this coin and its gold flag, so the coin goes back to the matching
        // pool.
        curveMoveChild.OnComplete(() => { CoinMoveDone(bGold, goCoin, AcCallBack); });

    }

    /// <summary>
    /// 移动到目标点结束
    /// </summary>
    /// <param name="goCion"></param>
    private void CoinMoveDone(bool bGold, GameObject goCion, System.Action AcCallBack = null)
    {
        CurveMove curveMoveChild = goCion.GetComponent<CurveMove>();
        if (curveMoveChild)
            Destroy(curveMoveChild);

        if (bGold)
        {
            m_GameObjPoolCtr.FreeGold(goCion);
        }
        else
        {
            m_GameObjPoolCtr.FreeSliver(goCion);
        }
        if (AcCallBack != null)
            AcCallBack();
    }

    /// <summary>
    /// coinShow show coin
    /// </summary>
    /// <param name="bGold">金币或者银币的标志位</param>
    /// <param name="v3Pos">箭头坐标的起始位置</param>
    /// <param name="iRate">倍数</param>
    /// <param name="iupOrDown">1 or 0</param>
    /// <param name="AcCallBack"></param>
    public void BoomJumpCoin(bool bGold, Vector3 v3Pos, Transform trTargetPoint, int iUpOrDown, System.Action AcCallBack = null)
    {
        float fRandTimeRange = 0.15f;
        int nCoinCount = 10;
        float fMoveWait = 0.56f;//动作开始的时间间隔
        float fNoramMoveTime = 0.78f;//归并时间
        float fXRange = 3;
        float fYRange = 3;
        float fZRange = 2;
        for (int i = 0; i < nCoinCount; i++)
        {
            // Each coin starts within ±3 on x and y and ±2 on z of v3Pos. Coins appear 0.15 s
            // apart, so the tenth shows at 1.35 s.
            Vector3 v3ShowPos = v3Pos + RangeVector3(fXRange, fYRange, fZRange);
            StartCoroutine(DelayShowCoin(
                  bGold, //移动的是金币还是银币
                  v3ShowPos, //这个金币动画的起始位置
                  fRandTimeRange * i, //多久后出现， 出现后镜面运动
                  fMoveWait,//多久后镜面运动开始
                  fNoramMoveTime,//镜面多久运动到目标
                  trTargetPoint, //金币飞到那里去
                  iUpOrDown,
                  AcCallBack
                  ));
        }
    }


    private Vector3 RangeVector3( float fXRange = 10, float fYRange = 5, float fZRange = 5)
    {
        Vector3 v3Pos = new Vector3(Random.Range(-fXRange, fXRange), Random.Range(-fYRange, fYRange), Random.Range(-fZRange, fZRange));
        return v3Pos;
    }
}
