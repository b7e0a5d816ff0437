/*
 * Spawns UI drop icons for gold, diamonds, props, red packets and the other EmDropType kinds at a
 * screen position, and flies each one to a target point owned by the player in that chair. The
 * public Drop* methods choose a start position, often scattered by RangePosInScreen, and a target
 * read from GameLogic.s_dtyPlayers; a zero target means the chair is empty and nothing spawns. The
 * usual flight is a DOTween sequence: wait m_fDelayMoveTime, hide the glow, move at m_fMoveSpeed,
 * then call OnMoveDone and destroy the clone. Awake must run first, because it sets the static
 * instance and finds the two parent panels that spawned items go under.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using static GlobalDef;

/// <summary>
/// Every caller reaches drops through the static instance, so the component whose Awake ran last is
/// the one that is used.
/// </summary>
public class UIDropsCtr : MonoBehaviour {

    /// <summary>
    /// ShowAndMove also passes this as the curve component's start delay.
    /// </summary>
    float m_fDelayMoveTime = 1.5f;    //显示多久之后掉落物开始跳动,
    /// <summary>
    /// Flight duration is distance divided by this value, so two points 100 units apart take 100 /
    /// 50 = 2 seconds; ShowAndMoveYuLei clamps its result to between 0.5 and 1 s.
    /// </summary>
    float m_fMoveSpeed = 50;//每秒移动距离
    /// <summary>
    /// Only ShowAndMove uses this fixed duration; the tween paths get their duration from
    /// m_fMoveSpeed.
    /// </summary>
    float m_fMoveTime = 1.5f;        //飞行所需时间

    public static UIDropsCtr instance;

    /// <summary>
    /// Every clone made by InstantiateAnDrop is placed under this panel; the pooled YuLei display
    /// goes under the big panel instead.
    /// </summary>
    Transform m_trDropsFather;
    Transform m_trDropsBigFather;

    /// <summary>
    /// Child paths inside each drop prefab: the glow that is hidden when the flight starts, and the
    /// Image whose sprite is chosen by ID.
    /// </summary>
    string m_sLightName = "PanelContent/ImageLight";
    string m_sIconName = "PanelContent/ImageIcon";
    /// <summary>
    /// The scatter radius for n items is min(3 + 4 × (n − 1), 45), so 5 items give 19 and 12 items
    /// give 47, which is capped to 45.
    /// </summary>
    float m_fRangRadius = 3;//随机位置的半径
    float m_fRangRadiusAddPer = 4;//每一个增加的距离
    float m_fRangRadiusMax = 45;  //随机位置最大距离
    /// <summary>
    /// For example, 100 props spawn 66 icons, and each icon carries a count of 1.
    /// </summary>
    int m_nMaxDropPropCount = 66; //最多显示几次道具

    /// <summary>
    /// The value picks the prefab in InstantiateAnDrop, the sprite table in SelectIconRes and the
    /// arrival branch in OnMoveDone.
    /// </summary>
    public enum EmDropType
    {
        Gold,
        Diamond,
        Prop,
        YuLeiUI,
        RedPacket,
        FuZi,
        YuanXiao,
    }
    
    public void Awake()
    {
        instance = this;

        m_trDropsFather = this.transform.FindChild("PanelDropsFather");
        m_trDropsBigFather = this.transform.FindChild("PanelDropsBigFather");
        // Children already under the drop parent at load are hidden so that only spawned clones
        // show; the parent is then activated so those clones can render.
        foreach (Transform trItem in m_trDropsFather)
        {
            trItem.gameObject.SetActive(false);
        }

        m_trDropsFather.gameObject.SetActive(true);
    }

    //金币掉落
    public void DropGold(int nChairID, int nCount, Vector3 v3ShowPos)
    {
        // A zero or negative count spawns nothing and credits nothing.
        if (nCount <= 0) return;

        // One coin carries the whole nCount, and the player is credited when it lands, not when
        // this method is called.
        ShowAndMoveLiner(EmDropType.Gold, v3ShowPos, GetGoldMovePos(nChairID), (goItem) =>
        {
            OnStartMove(goItem);
        }, () =>
        {
            OnMoveDone(nChairID, 0, nCount, EmDropType.Gold);
        });
    }
    //金币掉落──多个
    public void DropMultipyGold(int nChairID, int nCoinCount, long lGoldCount, Vector3 v3ShowPos, float fRange)
    {
        if (nCoinCount <= 0) return;

 
        // Every coin flies, but only the first one passes lGoldCount and the rest pass 0, so the
        // total is credited exactly once. Coins land independently, so the credit can arrive while
        // other coins are still in flight.
        for (int i = 0; i < nCoinCount; i++)
        {
            if (i == 0)//只加一次收金币音效
            {
                ShowAndMoveLiner(EmDropType.Gold, RangePosInScreen(v3ShowPos, fRange), GetGoldMovePos(nChairID), (goItem) =>
                {
                    OnStartMove(goItem);
                }, () =>
                {
                    OnMoveDone(nChairID, 0, lGoldCount, EmDropType.Gold);
                });
            }
            else
            {
                ShowAndMoveLiner(EmDropType.Gold, RangePosInScreen(v3ShowPos, fRange), GetGoldMovePos(nChairID), (goItem) =>
                {
                    OnStartMove(goItem);
                }, () =>
                {
                    OnMoveDone(nChairID, 0, 0, EmDropType.Gold);
                });
            }
        }
    }

    //钻石掉落
    public void DropDiamond(int nChairID, int nCount, Vector3 v3ShowPos, bool bOnlyOne = true)
    {
        if (nCount <= 0) return;
        
        // With bOnlyOne, a single diamond appears at the exact position. Otherwise up to 50
        // diamonds are scattered; nCount 8 gives 8 icons over a radius of min(3 + 28, 45) = 31.
        if (bOnlyOne)
        {
            ShowAndMoveLiner(EmDropType.Diamond, v3ShowPos, GetDiamondMovePos(nChairID), (goItem) =>
            {
                OnStartMove(goItem);
            }, () =>
            {
                OnMoveDone(nChairID, 1, 0, EmDropType.Diamond);
            });
        }
        else
        {
            int nModelCount = GetDiamondModelCount(nCount);
            float fRange = Mathf.Min(m_fRangRadius + m_fRangRadiusAddPer * (nModelCount - 1), m_fRangRadiusMax);
            for (int i = 0; i < nModelCount; i++)
            {
                int nAddCount = 0;
                ShowAndMoveLiner(EmDropType.Diamond, RangePosInScreen(v3ShowPos, fRange), GetDiamondMovePos(nChairID), (goItem) =>
                {
                    OnStartMove(goItem);
                }, () =>
                {
                    OnMoveDone(nChairID, 1, nAddCount, EmDropType.Diamond);
                });
            }
        }
    }

    //获取钻石模型数量
    int GetDiamondModelCount(int nCount)
    {
        int nMaxCount = 50;
        // Caps the number of diamond icons at 50, so 120 gives 50 and 7 gives 7.
        if (nCount < nMaxCount)
        {
            return nCount;
        }
        return nMaxCount;
    }

    //线性展示移动
    void ShowAndMoveLiner(EmDropType emDropType, Vector3 v3ShowPos, Vector3 v3TargetPos, Action<GameObject> AcOnStartMove, Action AcOnMoveDone)
    {
        // A zero target is how the getters signal that the chair has no player, so nothing is
        // spawned.
        if (v3TargetPos == Vector3.zero)    return;
        
        // The start takes the target's z so the straight DOMove stays in one depth plane.
        v3ShowPos.z = v3TargetPos.z;
        GameObject goItem = InstantiateAnDrop(emDropType, v3ShowPos);

        // The steps run in order: hold still for m_fDelayMoveTime, fire the start callback, fly,
        // then run the done callback and destroy the clone.
        var seq = DOTween.Sequence();
        seq.AppendInterval(m_fDelayMoveTime);
        seq.AppendCallback(() =>
        {
            AcOnStartMove(goItem);
        });
        seq.Append(goItem.transform.DOMove(v3TargetPos, Vector3.Distance(v3ShowPos, v3TargetPos) / m_fMoveSpeed).SetEase(Ease.InOutSine));
        seq.OnComplete(() =>
        {
            AcOnMoveDone();
            GameObject.Destroy(goItem);
        });
    }

    //展示并且移动
    void ShowAndMove(EmDropType emDropType, Vector3 v3ShowPos,Vector3 v3TargetPos, Action<GameObject> AcOnStartMove,Action AcOnMoveDone)
    {
        if (v3TargetPos == Vector3.zero) return;

        v3ShowPos.z = v3TargetPos.z;

        GameObject goItem = InstantiateAnDrop(emDropType, v3ShowPos);

        // The flight is handed to a CurveMove component that uses the fixed m_fMoveTime and the
        // same start delay. AutoDestroy is set here, so the done callback does not destroy the
        // item the way the tween paths do.
        CurveMove theScript = Util.AddCurveMoveComponent(goItem);
        theScript.Init(v3ShowPos, v3TargetPos, m_fMoveTime, m_fDelayMoveTime, 0);
        theScript.AutoDestroy(true, 0.05f);
        theScript.OnSatrtMove(() =>
        {            
            AcOnStartMove(goItem);
        });
        theScript.OnComplete(() =>
        {
            AcOnMoveDone();
        });       
    }

    //开始move
    void OnStartMove(GameObject goItem)
    {
        // Unity's bool check on goItem skips an object that was already destroyed; the glow child
        // is turned off as the flight begins.
        if (goItem)
        {
            Transform trLight = goItem.transform.FindChild(m_sLightName);
            trLight.gameObject.SetActive(false);
        }
    }

    //move完成
    void OnMoveDone(int nChairID,int nPropID,long lCount,EmDropType emDropType)
    {
        // A player who left the chair while the item was flying is skipped.
        if(!GameLogic.s_dtyPlayers.ContainsKey(nChairID))
            return;
        // RedPacket and any type without a case do nothing here.
        switch(emDropType)
        {
            case EmDropType.Gold:
                {
                    // Gold passes on the count it carried, which is 0 for every coin of
                    // DropMultipyGold except the first.
                    GameLogic.s_dtyPlayers[nChairID].CoinMoveDone(lCount);
                }
                break;

            case EmDropType.Diamond:
                {
                    GameLogic.s_dtyPlayers[nChairID].DiamondMoveDone(0);
                }
                break;

            case EmDropType.Prop:
                {
                    if (Util.GetYuLeiSelfTypeID(nPropID) < 0 && nPropID != 18)
                    {
                         GameLogic.s_dtyPlayers[nChairID].PropMoveDone();
                    }
                }
                break;
            // These kinds notify the player with no ID check.
            case EmDropType.YuLeiUI:
            case EmDropType.FuZi:
            case EmDropType.YuanXiao:
                {
                    GameLogic.s_dtyPlayers[nChairID].PropMoveDone();
                }
                break;
            default:
                break;
        }
    }

    //实例化一个掉落物
    GameObject InstantiateAnDrop(EmDropType emDropType, Vector3 v3ShowPos)
    {
        GameObject goModel = null;
        // YuLeiUI has no case here and falls through to the gold prefab in default.
        switch (emDropType)
        {
            case EmDropType.Gold:
                goModel = AssetsLoadCtr.GetUIPrefab("Game/DropModelGold");                
                break;
            case EmDropType.Diamond:
                goModel = AssetsLoadCtr.GetUIPrefab("Game/DropModelDiamond");
                break;
            case EmDropType.Prop:
                goModel = AssetsLoadCtr.GetUIPrefab("Game/DropModelProp");
                break;
            case EmDropType.RedPacket:
                goModel = AssetsLoadCtr.GetUIPrefab("Game/DropModelRedPacket");
                break;
            case EmDropType.FuZi:
                goModel = AssetsLoadCtr.GetUIPrefab("Game/DropModelFuZi");
                break;
            case EmDropType.YuanXiao:
                goModel = AssetsLoadCtr.GetUIPrefab("Game/DropModelYuanXiao");
                break;
            default:
                goModel = AssetsLoadCtr.GetUIPrefab("Game/DropModelGold");
                break;
        }
        
        // SetParent keeps the world transform by default, so localScale is reset to one afterwards
        // and then the world position is set to v3ShowPos.
        GameObject goItem = GameObject.Instantiate(goModel) as GameObject;
        goItem.transform.SetParent(m_trDropsFather);
        goItem.transform.localScale = Vector3.one;
        goItem.transform.position = v3ShowPos;
        goItem.SetActive(true);

        return goItem;
    }

    //实例化一个道具
    GameObject InstantiateAnProp(int nPropID, Vector3 v3ShowPos)
    {

        GameObject goItem = InstantiateAnDrop(EmDropType.Prop, v3ShowPos);

        // The icon sprite is looked up in the prop table, keyed by the ID as a decimal string.
        Util.MatchingSpriteFromDty(goItem.transform.FindChild(m_sIconName).GetComponent<Image>(), nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        return goItem;
    }

    GameObject InstantiateAnRedPacket(uint uRedPacketLevel, Vector3 v3ShowPos)
    {

        // Reuses the Prop prefab and sets the red packet sprite, keyed by level.
        GameObject goItem = InstantiateAnDrop(EmDropType.Prop, v3ShowPos);

        Util.MatchingSpriteFromDty(goItem.transform.FindChild(m_sIconName).GetComponent<Image>(), uRedPacketLevel.ToString(), AssetsLoadCtr.s_dtyRedPacketSp);
        return goItem;
    }

    GameObject InstantiateAnDropLei(EmDropType enDropTpe, uint uID, Vector3 v3ShowPos, Dictionary<string, Sprite> dty)
    {
        // The prefab follows the drop type and the sprite comes from the caller's table, keyed by
        // uID; SelectIconRes hands back an empty table for types that have none.
        GameObject goItem = InstantiateAnDrop(enDropTpe, v3ShowPos);

        Util.MatchingSpriteFromDty(goItem.transform.FindChild(m_sIconName).GetComponent<Image>(), uID.ToString(), dty);
        return goItem;
    }

    //掉落多个道具
    public void DropMultipyProp(int nChairID, int nPropID, int nPropCount, Vector3 v3ShowPos, bool bChangePropUICount=true)
    {
        // The radius uses the full nPropCount while the icon count is capped: 20 props give radius
        // 45 and 20 icons, and 100 props give radius 45 and 66 icons.
        float fRange = Mathf.Min(m_fRangRadius + m_fRangRadiusAddPer * (nPropCount - 1), m_fRangRadiusMax);
        int nMaxCount = Mathf.Min(nPropCount, m_nMaxDropPropCount);
        // The player's own chair goes through DropPropSelf and other chairs go through
        // DropPropOthers.
        if (nChairID == GameLogic.s_iSelfChairID)
        {
            for (int i = 0; i < nMaxCount; i++)
            {
                Vector3 v3RandPos = RangePosInScreen(v3ShowPos, fRange);
                DropPropSelf(nChairID, nPropID, 1, v3RandPos, bChangePropUICount,EmDropType.Prop);
            }
        }
        else
        {
            for (int i = 0; i < nMaxCount; i++)
            {
                Vector3 v3RandPos = RangePosInScreen(v3ShowPos, fRange);
                DropPropOthers(nChairID, nPropID, 1, v3RandPos, EmDropType.Prop);
            }
        }        
    }

    //掉落多个鱼雷
    public void DropMultipyYuLei(int nChairID, int nPropID, int nPropCount, Vector3 v3ShowPos, bool bChangePropUICount = false) {
        float fRange = Mathf.Min(m_fRangRadius + m_fRangRadiusAddPer * (nPropCount - 1), m_fRangRadiusMax);
        int nMaxCount = Mathf.Min(nPropCount, m_nMaxDropPropCount);
        // Every chair, including the local one, goes through DropPropOthers here.
        for (int i = 0; i < nMaxCount; i++) {
            Vector3 v3RandPos = RangePosInScreen(v3ShowPos, fRange);
            DropPropOthers(nChairID, nPropID, 1, v3RandPos, EmDropType.Prop);
        }
    }

    //掉落道具
    public void DropProp(int nChairID,int nPropID, int nPropCount, Vector3 v3ShowPos,bool bChangePropUICount=true)
    {
        // One icon carries the whole nPropCount at the exact position, with no scattering.
        if (nChairID == GameLogic.s_iSelfChairID)
        {
            DropPropSelf(nChairID, nPropID, nPropCount, v3ShowPos, bChangePropUICount, EmDropType.Prop);
        }
        else
        {
            DropPropOthers(nChairID, nPropID, nPropCount, v3ShowPos, EmDropType.Prop);
        }
    }

   
    //掉落道具，自己
    public void DropPropSelf(int nChairID, int nPropID, int nPropCount, Vector3 v3ShowPos, bool bChangePropUICount,EmDropType emDropType)
    {
        // The target is the player's PosPropsTar, the same one DropPropOthers uses, and zero means
        // the chair has no player.
        Vector3 v3TargetPos = GetOthersPropMoveTargetPos(nChairID);
        if (v3TargetPos == Vector3.zero)
        {
            return;
        }
        v3ShowPos.z = v3TargetPos.z;

        // Uses the same delay, glow hiding, speed-based flight and destroy order as
        // ShowAndMoveLiner, but arrival passes the prop ID so that OnMoveDone can filter on it.
        GameObject goItem = InstantiateAnProp(nPropID, v3ShowPos);
        var seq = DOTween.Sequence();
        seq.AppendInterval(m_fDelayMoveTime);
        seq.AppendCallback(() =>
        {
            OnStartMove(goItem);
        });
        seq.Append(goItem.transform.DOMove(v3TargetPos, Vector3.Distance(v3ShowPos, v3TargetPos) / m_fMoveSpeed).SetEase(Ease.InOutSine));
        seq.OnComplete(() =>
        {
            OnMoveDone(nChairID, nPropID, nPropCount, emDropType);
            GameObject.Destroy(goItem);
        });
    }

    //掉落道具，他人
    public void DropPropOthers(int nChairID, int nPropID, int nPropCount, Vector3 v3ShowPos, EmDropType emPropType)
    {
        Vector3 v3TargetPos = GetOthersPropMoveTargetPos(nChairID);
        if (v3TargetPos == Vector3.zero)
        {
            return;
        }
        v3ShowPos.z = v3TargetPos.z;

        GameObject goItem = InstantiateAnProp(nPropID, v3ShowPos);
        var seq = DOTween.Sequence();
        seq.AppendInterval(m_fDelayMoveTime);
        seq.AppendCallback(() =>
        {
            OnStartMove(goItem);
        });
        seq.Append(goItem.transform.DOMove(v3TargetPos, Vector3.Distance(v3ShowPos, v3TargetPos) / m_fMoveSpeed).SetEase(Ease.InOutSine));
        seq.OnComplete(() =>
        {
            // emPropType is passed through unchanged, so the caller decides which OnMoveDone
            // branch runs.
            OnMoveDone(nChairID, nPropID, nPropCount, emPropType);
            GameObject.Destroy(goItem);
        });
    }

    //道具掉落完成
    void OnPropMoveDone(int nPropID, int nPropCount, bool bChangePropUICount = true)
    {
        // The ID and count are passed to the prop panel only when bChangePropUICount is true.
        if (bChangePropUICount)
        {
            UIGamePanelProp.instance.ChangePropCount(nPropID, nPropCount, false);
        }
    }

    //获取自己道具移动相对屏幕坐标的目标位置
    Vector3 GetSelfPropMoveTargetPos(int nPropID)
    {
        // Uses the prop's slot in the prop panel. If the panel returns zero, it falls back to the
        // local player's PosPropsTar, and the result stays zero if that player is also missing.
        Vector3 v3TergetPos = UIGamePanelProp.instance.GetPropPos(nPropID);
        if (v3TergetPos == Vector3.zero)
        {
            if (GameLogic.s_dtyPlayers.ContainsKey(GameLogic.s_iSelfChairID))
            {
                v3TergetPos = GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].PosPropsTar;
            }
        }

        return v3TergetPos;
    }

    //获取别的玩家或者机器人道具飞行目标相对屏幕坐标的位置
    Vector3 GetOthersPropMoveTargetPos(int nChairID)
    {
        // A zero result tells callers the chair is empty, and they then skip the drop.
        if (GameLogic.s_dtyPlayers.ContainsKey(nChairID))
        {
            return GameLogic.s_dtyPlayers[nChairID].PosPropsTar;
        }
        return Vector3.zero;
    }

    //获取钻石移动的相对屏幕目标坐标
    Vector3 GetDiamondMovePos(int nChairID)
    {
        if (GameLogic.s_dtyPlayers.ContainsKey(nChairID))
        {
            return GameLogic.s_dtyPlayers[nChairID].PosDiamondTar;
        }
        return Vector3.zero;
    }

    //获取金币移动的相对屏幕目标坐标
    Vector3 GetGoldMovePos(int nChairID)
    {
        if (GameLogic.s_dtyPlayers.ContainsKey(nChairID))
        {
            return GameLogic.s_dtyPlayers[nChairID].PosCoinTar;
        }
        return Vector3.zero;
    }

    //掉落多个红包
    public void DropRedPackets(int nChairID, uint uRedPacketLevel , int nCount,Vector3 v3ShowPos)
    {
        // One icon flies per call with no glow-hiding step, and arrival only destroys it;
        // OnMoveDone is not called.
        Vector3 v3TargetPos = GetOthersPropMoveTargetPos(nChairID);
        if (v3TargetPos == Vector3.zero)
        {
            return;
        }
        v3ShowPos.z = v3TargetPos.z;

        GameObject goItem = InstantiateAnRedPacket(uRedPacketLevel, v3ShowPos);
        var seq = DOTween.Sequence();
        seq.AppendInterval(m_fDelayMoveTime);
        seq.Append(goItem.transform.DOMove(v3TargetPos, Vector3.Distance(v3ShowPos, v3TargetPos) / m_fMoveSpeed).SetEase(Ease.InOutSine));
        seq.OnComplete(() =>
        {
            GameObject.Destroy(goItem);
        });

    }

    //新的鱼雷，鞭炮
    public void DropAnLei(int nChairID, EmDropType enDropType, uint uTypeID, int nCount, Vector3 v3ShowPos) {
        Vector3 v3TargetPos = GetOthersPropMoveTargetPos(nChairID);
        if (v3TargetPos == Vector3.zero) {
            return;
        }
        v3ShowPos.z = v3TargetPos.z;

        // The sprite table is chosen by type through SelectIconRes, with uTypeID as the lookup
        // key.
        GameObject goItem = InstantiateAnDropLei(enDropType, uTypeID, v3ShowPos, SelectIconRes(enDropType));
        var seq = DOTween.Sequence();
        // There is no start callback here, so the glow stays on during the flight; on arrival,
        // nCount is reported under enDropType.
        seq.AppendInterval(m_fDelayMoveTime);
        seq.Append(goItem.transform.DOMove(v3TargetPos, Vector3.Distance(v3ShowPos, v3TargetPos) / m_fMoveSpeed).SetEase(Ease.InOutSine));
        seq.OnComplete(() => {
            OnMoveDone(nChairID, 0, nCount, enDropType);
            GameObject.Destroy(goItem);
        });

    }

    private Dictionary<string, Sprite> SelectIconRes(EmDropType enDropType) {
        Dictionary<string, Sprite> dict = null;
        // Gold, Diamond and YuLeiUI have no table, and those cases end up returning a new empty
        // dictionary rather than null.
        switch (enDropType) {
            case EmDropType.Gold:
            case EmDropType.Diamond:
                break;
            case EmDropType.Prop:
                dict = AssetsLoadCtr.s_dtyPropIconSp;
                break;
            case EmDropType.YuLeiUI:
                break;
            case EmDropType.RedPacket:
                dict = AssetsLoadCtr.s_dtyRedPacketSp;
                break;
            case EmDropType.FuZi:
                dict = AssetsLoadCtr.s_dtyFuZiIconSp;
                break;
            case EmDropType.YuanXiao:
                dict = AssetsLoadCtr.s_dtyYuanXiaoIconSp;
                break;
        };

        if (dict == null) {
            dict = new Dictionary<string, Sprite>();
        }

        return dict;
    }
    //随机一个在屏幕内的掉落物位置
    public static Vector3 RangePosInScreen(Vector3 v3Pos, float fRange)
    {
        // Adds independent offsets in [-fRange, fRange] to x and y, which covers a square rather
        // than a circle. It then clamps into Constant.s_v2InSceneX/Y, whose x is the minimum and y
        // the maximum, and leaves z unchanged. For example, x = 10 with range 5 lands between 5
        // and 15 before clamping.
        v3Pos.x += UnityEngine.Random.Range(-fRange, fRange);
        v3Pos.y += UnityEngine.Random.Range(-fRange, fRange);

        v3Pos.x = Mathf.Clamp(v3Pos.x, Constant.s_v2InSceneX.x, Constant.s_v2InSceneX.y);
        v3Pos.y = Mathf.Clamp(v3Pos.y, Constant.s_v2InSceneY.x, Constant.s_v2InSceneY.y);

        return v3Pos;
    }

    //掉落鱼雷UI 5个炮台会为同一个channel

    public void DropYuLeiUI(int nChairID,Vector3 v3ShowPos, List<tagPropItemInfo> liItem)
    {              
        // An empty list shows nothing and reports nothing.
        if (liItem.Count == 0)
            return;
        bool bSelf = nChairID == GameLogic.s_iSelfChairID;
        // All items in the list share one display object that flies to the chair's prop target.
        ShowAndMoveYuLei(bSelf, v3ShowPos,GetOthersPropMoveTargetPos(nChairID), liItem, (goItem) =>
        {
            OnStartMove(goItem);
        }, () =>
        {
            OnMoveDone(nChairID, 0,0, EmDropType.YuLeiUI);
        });
    }

    void ShowAndMoveYuLei(bool bSelf, Vector3 v3ShowPos, Vector3 v3TargetPos, List<tagPropItemInfo> liItem, Action<GameObject> AcOnStartMove, Action AcOnMoveDone)
    {
        if (v3TargetPos == Vector3.zero) return;

        // Both z values are zeroed so the flight stays in the UI plane. Local z is zeroed again
        // after placing the object, because setting a world position under the parent can leave a
        // nonzero local z.
        v3ShowPos.z = v3TargetPos.z =  0;
        // The object comes from the pool and goes back to it when the sequence completes. Its
        // scale is reset to one because the tween below leaves it at 0.3 when it is freed.
        GameObject goItem = GameObjPoolCtr.instance.GetItemShowDropYuLei();
        goItem.transform.SetParent(m_trDropsBigFather);
        goItem.transform.localScale = Vector3.one;
        goItem.transform.position = v3ShowPos;
        Vector3 v3NewPos = goItem.transform.localPosition;
        v3NewPos.z = 0;
        goItem.transform.localPosition = v3NewPos;
        goItem.SetActive(true);

        UIGameItemDropModelYulei uiYulei = goItem.GetComponent<UIGameItemDropModelYulei>();
        uiYulei.Set(liItem);
        //showtime
        var theShowTime = bSelf ? 2.5f : 1.5f;
        // The player's own drop holds for 2.5 s before moving, and other players' drops hold for
        // 1.5 s.
        var seq = DOTween.Sequence();
        seq.AppendInterval(theShowTime);
        seq.AppendCallback(() =>
        {
            // The check covers the object having been destroyed during the wait.
            if (uiYulei && uiYulei.gameObject != null)
                uiYulei.ShowLight(false);
        });
            // Duration is distance / 50, clamped to 0.5–1 s, so 20 units gives 0.4, raised to 0.5,
            // and 100 units gives 2, lowered to 1.
            float fMoveTime = Vector3.Distance(v3ShowPos, v3TargetPos) / m_fMoveSpeed;
            fMoveTime = Mathf.Clamp(fMoveTime, 0.5f, 1);
        // No move is appended when the start and target are the same point, but the shrink below
        // still runs.
        if (v3ShowPos != v3TargetPos)
            seq.Append(goItem.transform.DOMove(v3TargetPos, fMoveTime).SetEase(Ease.InOutSine));        
        // Because it is inserted at theShowTime, the shrink to 0.3 runs alongside the move rather
        // than after it.
        seq.Insert(theShowTime, goItem.transform.DOScale(Vector3.one * 0.3f, fMoveTime).SetEase(Ease.InBack));
        seq.OnComplete(() =>
        {
            // The callback is optional here, and it runs before the object is returned to the
            // pool.
            if (AcOnMoveDone != null)
            {
                AcOnMoveDone();
            }
            GameObjPoolCtr.instance.FreeItemShowDropYuLei(goItem);
        });
    }
}
