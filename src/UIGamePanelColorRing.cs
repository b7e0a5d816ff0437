/*
 * Shows a floating fish item at a player's colour-ring position when a fish type has a sprite
 * entry. Entries are looked up by the fish type as a decimal string, so type 12 uses key "12".
 * Items come from GameObjPoolCtr, are parented under PanelColorRing and are returned to the pool
 * after three seconds by a coroutine on this object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GameMsg;
using GameCmd;


//游戏界面，toplight展示界面

public class UIGamePanelColorRing : MonoBehaviour {
    public static UIGamePanelColorRing instance;

    private Transform m_trSelfPanel; //背景

    void Awake() {
        if ( instance == null ) {
            instance = this;
        }
        m_trSelfPanel = transform.FindChild( "PanelColorRing" );
    }

    //是否生成对应道具
    public bool CheckShowColorRing(int nFishType ) {
        // Uses the same key test as ShowColorRing, so callers can check in advance whether an item
        // would appear.
        return AssetsLoadCtr.s_dtyColorRingFishSp.ContainsKey( "" + nFishType );
    }

    /// <summary>
    /// 展示飘出来的色环物品
    /// </summary>
    /// <param name="nFishType">鱼类型</param>
    /// <param name="nGoldNum">金币数量</param>
    public void ShowColorRing( int nChairID ,int nFishType, int nGoldNum ) {
        // Unknown chairs are ignored. Fish types with no sprite entry also show nothing.
        if ( GameLogic.s_dtyPlayers.ContainsKey( nChairID ) == false )
            return;
        Vector3 worldPos = GameLogic.s_dtyPlayers[nChairID].PosColorRing;
        if ( AssetsLoadCtr.s_dtyColorRingFishSp.ContainsKey( "" + nFishType ) ) {
            GameObject goPrefab = GameObjPoolCtr.instance.GetColorRingFish();
            goPrefab.transform.SetParent( m_trSelfPanel );
            goPrefab.transform.position = worldPos;
            goPrefab.transform.localScale = Vector3.one;
            goPrefab.SetActive( true );
            // The last argument marks whether the item belongs to the local player's chair.
            goPrefab.GetComponent<UIGameItemColorRingFish>().Set( nFishType, nGoldNum.ToString(), nChairID == GameLogic.s_iSelfChairID );
            StartCoroutine( FreeColorRing( goPrefab, 3.0f ) );
        }
    }

    private IEnumerator FreeColorRing( GameObject obj, float time ) {
        yield return new WaitForSeconds( time );
        // The item is deactivated, then handed back to the pool with no extra delay.
        obj.SetActive( false );
        GameObjPoolCtr.instance.FreeColorRingFish( obj, 0.0f );
    }
}
