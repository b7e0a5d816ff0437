/*
 * Shows the plaza's room list and turns clicks on room entries into room entry attempts. Room
 * entries are children of the scroll content placed in advance and named by numeric room id.
 * UpdateRoomList binds server data to those entries and keeps the raw server records in m_dtyRoom.
 * Update tells taps from drags by comparing the press and release positions. A tap raycasts the UI
 * to find the room id under the pointer and runs the RoomIn coroutine. RoomIn and QuickLogon apply
 * the same cannon-level and gold checks before connecting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using static GlobalDef;
using RENLADOR;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIPanelRoomList : MonoBehaviour
{
    private const string TAG = "UIPanelRoomList-> ";
    public static UIPanelRoomList instance;
    private Transform m_trSelfPanel;
    private ScrollRect m_ScrollRect;
    /// <summary>
    /// Pre-placed entries keyed by the numeric name of each content child, filled once in Awake;
    /// only ids found here can ever be displayed.
    /// </summary>
    private Dictionary<ushort, GameObject> m_dtyRoomItems = new Dictionary<ushort, GameObject>();//滚动列表中的房间
    private GameObject m_goRoomItemModel;

    private RectTransform rtrSRContent;

    /// <summary>
    /// When false, OnClick returns right after playing the key sound.
    /// </summary>
    private bool m_bActiveButton = true;    //是否允许点击其他按钮响应
    private FocusScrollViewHelp m_FSVH;

    List<RaycastResult> m_liRaycastResult = new List<RaycastResult>();
    private PointerEventData m_pedEventDataCurPos = new PointerEventData(EventSystem.current); //记录鼠标位置

    /// <summary>
    /// Positions held in the press and release points when no press is in progress, so a release
    /// without a matching press on a room does not count as a tap.
    /// </summary>
    private Vector3 m_fInitMouseDownPos = new Vector3(-100, -100, 0);          //初始值
    private Vector3 m_fInitMouseUpPos = new Vector3(-100, -200, 0);          //初始值
    private Vector3 m_fMouseDownPoint = Vector3.zero;            //当前鼠标点下时候的鼠标点
    private Vector3 m_fMouseUpPoint = Vector3.zero;              //当前鼠标松开时候的鼠标点

    /// <summary>
    /// Maximum movement in pixels, on each axis, between press and release for a release to count
    /// as a tap rather than a drag.
    /// </summary>
    private float m_fAllowPix = 5f;    //鼠标松开时候允许的偏差值
    private float m_fClickCDTime = 0.5f;    //点击CD值
    private float m_fLastClickTime;    //上一次点击的时间

    private int m_iItemID;

    /// <summary>
    /// Keyed by server id; m_dtyRoom (same keys) holds the server records used for entry checks,
    /// and m_dtyItemRoom the display components bound to them.
    /// </summary>
    private ArrangeDictionary<int, UIItemRoom> m_dtyItemRoom = new ArrangeDictionary<int, UIItemRoom>();//key=true id
    private ArrangeDictionary<int, GameObject> m_dtyFishModel = new ArrangeDictionary<int, GameObject>();
    private ArrangeDictionary<int, TagGameServer> m_dtyRoom = new ArrangeDictionary<int, TagGameServer>();//<房间id，游戏房间>

    //发布iOS版本相应的房间不会显示
    private ushort m_sAppStoreVersionRoom = (ushort)8901;
    /// <summary>
    /// Only the first instance initialises; later copies return at once and stay unconfigured.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            return;
        }

        instance = this;

        m_trSelfPanel = transform.FindChild("PanelRoomList");
        m_trSelfPanel.gameObject.SetActive(false);
        m_ScrollRect = m_trSelfPanel.FindChild("ScrollView").GetComponent<ScrollRect>();

        foreach (Transform t in m_ScrollRect.content)
        {
            try
            {
                // Children whose names do not parse as a ushort are skipped by the catch. A
                // duplicate id also throws from Add, which leaves that child as it was, not
                // hidden. Every registered entry starts hidden until UpdateRoomList activates it.
                m_dtyRoomItems.Add(ushort.Parse(t.name), t.gameObject);
                t.gameObject.SetActive(false);
            }
            catch (Exception)
            {
            }
        }
        rtrSRContent = m_ScrollRect.content;


        m_FSVH = m_ScrollRect.GetComponent<FocusScrollViewHelp>();

        m_dtyFishModel = new ArrangeDictionary<int, GameObject>();
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // A press away from any room clears the stored press point; a press on a room records
        // where it happened.
        if (Input.GetMouseButtonDown(0))//0 左键，1 右键，2 中键
        {
            if (MouseHitRoom() < 0)
            {
                ResetMouseDownAnUpPos();
            }
            else
            {
                m_fMouseDownPoint = Input.mousePosition;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // A release within half a second of m_fLastClickTime is ignored.
            if (Time.time - m_fLastClickTime < m_fClickCDTime)
            {
                return;
            }
            m_fMouseUpPoint = Input.mousePosition;

            //检验触发条件：鼠标按下与松开的位置相近
            if (InRange(m_fMouseUpPoint.x, m_fMouseDownPoint.x, m_fAllowPix) && InRange(m_fMouseUpPoint.y, m_fMouseDownPoint.y, m_fAllowPix))
            {
                // The room is looked up again at release time, so the tap goes to whatever entry
                // is under the pointer when it is lifted.
                int nRoomID = MouseHitRoom();
                if (nRoomID < 0)
                {
                    ResetMouseDownAnUpPos();
                }
                else
                {
                    RoomItemClick(nRoomID);
                }
            }
        }

    }

    #region NGUI按钮事件

    /// <summary>
    /// 按钮事件
    /// </summary>
    /// <param name="btn"></param>
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (!m_bActiveButton)
        {
            return;
        }
    }



    #endregion

    /// <summary>
    /// 检查是否显示左右箭头按钮
    /// </summary>
    void CheckLeftRightButtonShow()
    {
        // Counts the content children that are themselves active.
        int nShowCount = 0;
        for (int i = 0; i < rtrSRContent.childCount; i++)
        {
            if (rtrSRContent.GetChild(i).gameObject.activeSelf)
            {
                nShowCount++;
            }
        }
        if (nShowCount > 1)
        {
            ShowLeftRightButton(false);
        }
        else
        {
            ShowLeftRightButton(false);
        }
    }
    void ShowLeftRightButton(bool bShow)
    {

    }



    /// <summary>
    /// 在服务器端读取房间列表后，更新房间列表
    /// </summary>
    public void UpdateRoomList(bool bForceRefresh)
    {
        // Rebuilds only when a listed server is not yet in m_dtyRoom and has no display entry.
        // Otherwise, new servers that already have an entry just get their label refreshed.
        Debug.Log("UpdateRoomList:" + bForceRefresh);
        ArrangeDictionary<ushort, ListServer> TandServer = GlobalUnits.Instance().GetSeverListManager().GetGameServer();
        bool bShowMsg = false;
        foreach (ushort sID in TandServer.Keys)
        {
            // Only servers of kind 688 are listed, minus the excluded id in
            // m_sAppStoreVersionRoom.
            if (TandServer[sID].m_GameServer.wKindID == 688 && TandServer[sID].m_GameServer.wServerID != m_sAppStoreVersionRoom)
            {
                TagGameServer tgs = TandServer[sID].m_GameServer;
                if (!m_dtyRoom.ContainsKey(tgs.wServerID))
                {
                    Debug.Log("UIPanelRoomList-> 需要更新房间列表，新增：" + tgs.wServerID);
                    // On the first call both dictionaries are empty, so the first qualifying
                    // server sets bShowMsg and stops the scan, forcing a full rebuild.
                    if (!m_dtyItemRoom.ContainsKey(tgs.wServerID)) { bShowMsg = true; break; }
                    m_dtyItemRoom[tgs.wServerID].Set(tgs.wServerID, null, DataConvert.ByteToString(tgs.szServerName, true), tgs.lMatchDraw, null);
                }
            }
        }

        if (bShowMsg)
        {
            //删除原有房间item
            foreach (var item in m_dtyItemRoom.Values)
            {
                if (item != null && item.gameObject)
                {
                    Debug.Log("更新房间列表");
                    item.gameObject.SetActive(false);
                    // This destroys the UIItemRoom component only; the pre-placed entry object is
                    // hidden and can be bound again by the rebuild below.
                    Destroy(item);
                }
            }
            m_dtyItemRoom.Clear();
            m_dtyRoom.Clear();

            foreach (ushort sID in TandServer.Keys)
            {
                if (TandServer[sID].m_GameServer.wKindID == 688 && TandServer[sID].m_GameServer.wServerID != m_sAppStoreVersionRoom)
                {
                    TagGameServer tgs = TandServer[sID].m_GameServer;
                    if (!m_dtyRoom.ContainsKey(tgs.wServerID))
                    {
                        GameObject goRoomItem = GetRoomItem(tgs.wServerID);
                        // Servers whose id has no pre-placed entry are left out of both
                        // dictionaries, so they can neither be shown nor entered.
                        if (goRoomItem == null) { continue; }
                        m_dtyRoom.Add(tgs.wServerID, tgs); //保存原始数据
                        UIItemRoom itemRoom = goRoomItem.AddAnyComponent<UIItemRoom>();
                        itemRoom.Set(tgs.wServerID, null, DataConvert.ByteToString(tgs.szServerName, true), tgs.lMatchDraw, null);
                        m_dtyItemRoom.Add(tgs.wServerID, itemRoom);
                    }
                }
            }
            // With three or more rooms the scroll helper is asked to advance one step, which the
            // inline comment calls the middle position.
            if (m_dtyRoom.Count >= 3)
            {
                m_FSVH.MoveToNext(true);//移动到中间的位置
            }
        }
    }
    /// <summary>
    /// Clones the room template under the same parent, active, with local z forced to 0 so the copy
    /// stays on the UI plane.
    /// </summary>
    GameObject CreateRoomItemModel()
    {
        GameObject goInsRoomItemModel = GameObject.Instantiate(m_goRoomItemModel) as GameObject;
        goInsRoomItemModel.transform.SetParent(m_goRoomItemModel.transform.parent);
        goInsRoomItemModel.transform.localScale = Vector3.one;
        Vector3 v3Pos = goInsRoomItemModel.transform.localPosition;
        v3Pos.z = 0;
        goInsRoomItemModel.transform.localPosition = v3Pos;
        goInsRoomItemModel.SetActive(true);
        return goInsRoomItemModel;
    }
    /// <summary>
    /// 获取一个可用的Item
    /// </summary>
    /// <returns></returns>
    GameObject GetRoomItem(ushort uRoomID)
    {
        if (m_dtyRoomItems.ContainsKey(uRoomID))
        {
            m_dtyRoomItems[uRoomID].SetActive(true);
            return m_dtyRoomItems[uRoomID];
        }
        return null;
    }
    /// <summary>
    /// The entry's own click handler runs if one is bound. The entry attempt starts either way, and
    /// RoomIn ignores ids with no server record.
    /// </summary>
    private void RoomItemClick(int nServerID)
    {
        if (m_dtyItemRoom.ContainsKey(nServerID))
        {
            m_dtyItemRoom[nServerID].OnClick();
        }
        StartCoroutine(RoomIn(nServerID));
    }
    /// <summary>
    /// 处理鼠标点击的房间
    /// </summary>
    private int MouseHitRoom()
    {
        // Only the topmost raycast hit is checked. It must carry the room item tag, and its name
        // is parsed as the room id; a name that fails to parse is logged and gives -1, the same as
        // a miss.
        m_pedEventDataCurPos.position = Input.mousePosition;
        m_liRaycastResult.Clear();
        EventSystem.current.RaycastAll(m_pedEventDataCurPos, m_liRaycastResult);

        if (m_liRaycastResult.Count > 0)
        {
            GameObject go = m_liRaycastResult[0].gameObject;
            if (go.CompareTag("PlazaUIRoomItem"))
            {
                int nRoomId = -1;
                try { nRoomId = int.Parse(go.name); }
                catch (Exception e) { Debug.LogError("UIPanelRoomList-> CheckMouseInput：" + go.name + ",,," + e.ToString()); }
                return nRoomId;
            }
        }
        return -1;
    }
    private bool InRange(float fX1, float fX2, float fRange)
    {
        return Mathf.Abs(fX1 - fX2) <= fRange;
    }
    /// <summary>
    /// Shows the blocking overlay, waits 0.2 seconds, then checks the player against the room. A
    /// cannon level below lMatchDraw opens the quick-unlock panel. A room with lMatchDraw equal to
    /// 1 refuses players whose cannon level is at least lMatchDraw2 and whose gold exceeds
    /// lMatchDraw3. Other rooms refuse gold below lLessScore. Each refusal hides the overlay before
    /// showing its message.
    /// </summary>
    IEnumerator RoomIn(int nRoomID)
    {
        if (m_dtyRoom.ContainsKey(nRoomID))
        {
            UIPublicPanelKeepOut.instance.Show();
            yield return new WaitForSeconds(0.2f);

            TagGameServer tgs = m_dtyRoom[nRoomID];
            long lGold = GlobalUnits.s_gUserData.lGameGold;
            if (DataStorage.FishParamResult.nBulletValue < tgs.lMatchDraw)
            {
                UIPublicPanelKeepOut.instance.Hide(true);
                UIPanelQuickUnlock.instance.Set(tgs.lMatchDraw, DataStorage.FishParamResult.nBulletValue, tgs.wServerID).Show();
            }
            else
            {
                #region 重点执行 - 进入房间
                //高级场判断
                if (tgs.lMatchDraw == 1)//高级场用1表示
                {
                    if (DataStorage.FishParamResult.nBulletValue >= tgs.lMatchDraw2 && lGold > tgs.lMatchDraw3)
                    {
                        UIPublicPanelKeepOut.instance.Hide(true);
                        UIPlaza.instance.ShowTip("您的炮台等级大于XXX，试试其他房间吧！".Replace("XXX", tgs.lMatchDraw2.ToString()));
                        yield break;//退出不执行下去了
                    }
                }
                else if (lGold < tgs.lLessScore)//最低金币场
                {
                    UIPublicPanelKeepOut.instance.Hide(true);
                    UIPlaza.instance.ShowTip("亲爱的用户，进入本房间至少需要XXX鱼币，您的鱼币不够，不能进入游戏！".Replace("XXX", tgs.lLessScore.ToString()));
                    yield break;//退出不执行下去了
                }
                //调正常的进入房间
                RoomConnectCtr.instance.Connect(tgs);
                #endregion
            }

        }
    }
    /// <summary>
    /// 重置鼠标
    /// </summary>
    private void ResetMouseDownAnUpPos()
    {
        // The press point goes to zero and the release point to (-100,-200). Those two are more
        // than 5 pixels apart, so no tap is read until a new press on a room.
        m_fMouseDownPoint = Vector3.zero;
        m_fMouseUpPoint = m_fInitMouseUpPos;
    }
    /// <summary>
    /// 一键进入
    /// </summary>
    public void QuickLogon()
    {
        // Walks the rooms from the last index to the first and enters the first one that passes
        // the same checks RoomIn makes, so later rooms in m_dtyRoom are preferred. RoomIn repeats
        // the checks after its delay. If no room passes, a short tip is queued.
        List<TagGameServer> liPriorityEnter = new List<TagGameServer>();//高级场
        int nBulletValue = DataStorage.FishParamResult.nBulletValue;
        long lGoldCount = GlobalUnits.s_gUserData.lGameGold;
        //按优先级排序
        for (int i = m_dtyRoom.Values.Count - 1; i >= 0; i--)
        {
            TagGameServer tgs = m_dtyRoom.Values[i];
            if (nBulletValue < tgs.lMatchDraw)
            {
                continue;
            }
            if (tgs.lMatchDraw == 1)//高级场
            {
                if (DataStorage.FishParamResult.nBulletValue >= tgs.lMatchDraw2 && lGoldCount > tgs.lMatchDraw3)
                {
                    continue;
                }
            }
            else if (lGoldCount < tgs.lLessScore)//最低金币场
            {
                continue;
            }
            #region 重点执行 - 进入房间
            StartCoroutine(RoomIn(m_dtyRoom.Values[i].wServerID));
            return;
            #endregion
        }
        UIPublicSmallTip.instance.AddMsg("没有找到合适的房间，请稍后再试！", 0);
    }

    /// <summary>
    /// 更新加锁状态
    /// </summary>
    public void UpdateLockState()
    {
        // Each bound entry refreshes its own lock display; null entries are skipped.
        for (int i = 0; i < m_dtyItemRoom.Count; i++)
        {
            UIItemRoom goRoomItem = m_dtyItemRoom[m_dtyItemRoom.Keys[i]];
            if (goRoomItem != null)
            {
                goRoomItem.UpdateLockState();
            }
        }
    }
}
