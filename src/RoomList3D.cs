/*
 * Drives the room-selection screen of four 3D islands. Start borrows the pooled islands from
 * TempPool3DIsland, shows them at m_trRoomFather and, a moment later, fills m_liRoomBase. Update
 * turns a left click into a UI raycast and then a physics raycast. A UI hit resets the islands. An
 * island hit goes to ClickRoom, where a first click selects the island and shows its rules, and a
 * click on the already chosen island calls RoomIn. RoomIn and ActivityRoomIn pick a server by
 * load, check nBulletValue and gold, then connect; the QuickLogon variants try islands in a fixed
 * order without tips.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 房间选择
/// </summary>
public class RoomList3D : MonoBehaviour 
{
    /// <summary>
    /// Set in every Awake, so the most recently awakened screen is the one other code reaches.
    /// </summary>
    public static RoomList3D instance = null;
    /// <summary>
    /// Prefab names for extra scenery that CreateObj loads and parents under this object after the
    /// islands are collected.
    /// </summary>
    private string m_sNameEffect = "PlazaIslandEffect";
    private string m_sNameOceaAddObj = "PlazaIslandOceaAddObj";
    /// <summary>
    /// 存放Room3D小岛，以房间顺序存放
    /// </summary>
    private Dictionary<int, Room3DBase> m_liRoomBase = new Dictionary<int, Room3DBase>();
    /// <summary>
    /// 点击间隔
    /// </summary>
    private float m_fClickCD = 0.2f;
    /// <summary>
    /// 上次点击的时间
    /// </summary>
    private float m_fLastClickTime;
    /// <summary>
    /// 自动回到initpos的时间
    /// </summary>
    private float m_fAutoHideTime = 5;
    /// <summary>
    /// Island IDs to request from the pool. The island at position i is stored under key i, so key
    /// + 1 is the island ID that ChooseRoom, ClickRoom and PlayRoomAni compare against.
    /// </summary>
    private List<int> m_liRooms = new List<int>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 是否开启输入操作
    /// </summary>
    public bool EnableInput = true;
    /// <summary>
    /// 父容器
    /// </summary>
    public Transform m_trRoomFather;

    private Transform m_trRealRoomFather;

    /// <summary>
    /// Both are reused on every click, so the UI raycast allocates no new event data or result
    /// list.
    /// </summary>
    private List<RaycastResult> m_liRaycastResult = new List<RaycastResult>();

    private PointerEventData m_pedEventDataCurPos = new PointerEventData(EventSystem.current);

    /// <summary>
    /// 控制新年下雪特效开关
    /// </summary>
    private bool m_bEnableNewYearEffect = false;
    void Start()
    {
        // Both pool calls run the pool's one-time Init first, so the island objects are mapped
        // before Init below asks for them.
        m_trRealRoomFather = TempPool3DIsland.instance.GetRoomListFather();
        TempPool3DIsland.instance.ShowTemp3DIsland(m_trRoomFather.position);

        m_liRooms.Add(1);
        m_liRooms.Add(2);
        m_liRooms.Add(3);
        m_liRooms.Add(4);
        StartCoroutine(Init());
        EnableInput = true;
    }

    IEnumerator Init()
    {
        // Islands are collected a tenth of a second after Start; until then m_liRoomBase is empty
        // and clicks find nothing to select.
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < m_liRooms.Count; i++)
        {
            //实例化
            GameObject objIsland = TempPool3DIsland.instance.Get3DIsland(m_liRooms[i]);
            // An island the pool cannot supply is not added.
            if (objIsland)
            {
                objIsland.SetActive(true);
                m_liRoomBase.Add(i, objIsland.GetComponent<Room3DBase>());
            }
        }

        // -999 matches no island, so this call puts every island in its normal, unselected state.
        PlayRoomAni(-999);

        CreateObj(m_sNameEffect, transform);
        CreateObj(m_sNameOceaAddObj, transform);
        if (m_bEnableNewYearEffect)
        {
            yield return new WaitForSeconds(0.1f);
            ShowHolidayEffect her = Util.AddAnyComponent<ShowHolidayEffect>(gameObject);//新年下雪
        }
    }

    /// <summary>
    /// Returns null when AssetsLoadCtr has no prefab of that name. Otherwise it returns an active
    /// instance named exactly sName, with zero local offset and unit scale under trParent.
    /// </summary>
    private GameObject CreateObj(string sName, Transform trParent)
    {
        GameObject objEffect = AssetsLoadCtr.GetPrefab(sName);
        if (objEffect)
        {
            GameObject obj = Instantiate(objEffect);
            obj.name = sName;
            obj.transform.SetParent(trParent);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            return obj;
        }
        return null;
    }

    void Update()
    {
        if (!EnableInput) return;

        if (Input.GetMouseButtonDown(0))
        {
            // Presses within m_fClickCD of the last accepted press are dropped, and only accepted
            // presses move the timestamp. With the last accepted press at 3.00 s, a press at 3.15
            // s is ignored and one at 3.25 s is handled.
            if(Time.time - m_fLastClickTime < m_fClickCD)
            {
                return;
            }
            m_fLastClickTime = Time.time;

            //鼠标按下
            m_pedEventDataCurPos.position = Input.mousePosition;//射线的当前屏幕坐标
            m_liRaycastResult.Clear();
            // Any UI element found by the event system's raycasters sends the click to
            // RecoverToNormal instead of the islands.
            EventSystem.current.RaycastAll(m_pedEventDataCurPos, m_liRaycastResult);
            //未击中UI
            if (m_liRaycastResult.Count == 0)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // Only the nearest collider counts, and the ID component must sit on that
                // collider's own object, not on a parent.
                if (Physics.Raycast(ray, out hit))
                {
                    //判定点击坐标
                    Room3DItemID room = hit.transform.gameObject.GetComponent<Room3DItemID>();
                    if (room)
                    {
                        // m_nID is the island ID, 1 to 4, not the dictionary key.
                        ClickRoom(room.m_nID);
                    }
                }
            }
            else
            {
                //击中UI,恢复到初始状态
                RecoverToNormal();
            }
        }
    }

    /// <summary>
    /// 切换到查看房间的状态
    /// </summary>
    public void ChooseRoom(int nRoomID)
    {
        // Unlike ClickRoom, this never enters a room. The island whose key + 1 equals nRoomID is
        // chosen and its rules are shown; every other island is reset.
        for (int i = 0; i < m_liRoomBase.Count; i++)
        {
            if ((int)(i + 1) == nRoomID)
            {
                DataeyeStatistic.Record("大厅-房间-选中-" + nRoomID);
                m_liRoomBase[i].OnChoose();
                ShowRoomMsg(nRoomID);
            }
            else
            {
                m_liRoomBase[i].OnNormal();
            }
        }
    }
    /// <summary>
    /// 点击房间,如果在播放动画，那么在动画播放完毕进场景
    /// </summary>
    public void ClickRoom(int nRoomID)
    {
        for (int i = 0; i < m_liRoomBase.Count; i++)
        {
            if ((int)(i + 1) == nRoomID)
            {
                // ChooseState is read before OnChoose, so the first click on an island selects it,
                // and only a click on the island that is already chosen tries to enter.
                if (m_liRoomBase[i].ChooseState)
                {
                    //再进入房间
                    DataeyeStatistic.Record("大厅-房间-进入-" + nRoomID);
                    m_liRoomBase[i].OnChoose();//播放激活的动画
                    // The RoomIn result is ignored. On failure the island stays chosen, and
                    // RoomIn's own tip or panel explains why.
                    RoomIn(nRoomID, true);
                }
                else
                {
                    DataeyeStatistic.Record("大厅-房间-选中-" + nRoomID);
                    m_liRoomBase[i].OnChoose();
                    ShowRoomMsg(nRoomID);
                }
            }
            else
            {
                m_liRoomBase[i].OnNormal();
            }
        }
    }
    /// <summary>
    /// 击中主界面其他UI
    /// </summary>
    private void RecoverToNormal()
    {
        // HideMsg runs once for each chosen island and not at all when none is chosen.
        for (int i = 0; i < m_liRoomBase.Count; i++)
        {
            if (m_liRoomBase[i].ChooseState)
            {
                m_liRoomBase[i].OnNormal();
                //隐藏房间规则显示界面
                UIPanelRoomMsg.instance.HideMsg();
            }
        }
    }
    /// <summary>
    /// 小岛ID转换为炮倍
    /// </summary>
    private RoomSearch.EnMinPao IslandIDToPaoRate(int nId)
    {
        // IDs other than 1 to 4 fall back to Pao_1, the same as island 1.
        RoomSearch.EnMinPao enPao = RoomSearch.EnMinPao.Pao_1;
        switch (nId)
        {
            case 1:
                enPao = RoomSearch.EnMinPao.Pao_1;
                break;
            case 2:
                enPao = RoomSearch.EnMinPao.Pao_30;
                break;
            case 3:
                enPao = RoomSearch.EnMinPao.Pao_200;
                break;
            case 4:
                enPao = RoomSearch.EnMinPao.Pao_500;
                break;
            default:
                break;
        }

        return enPao;
    }
    /// <summary>
    /// 炮倍转换为小岛ID
    /// </summary>
    private int PaoRateToIslandID(RoomSearch.EnMinPao enMinPao)
    {
        // Inverse of IslandIDToPaoRate for the four mapped values; any other value gives 0.
        switch (enMinPao)
        {
            case RoomSearch.EnMinPao.Pao_1:
                return 1;
            case RoomSearch.EnMinPao.Pao_30:
                return 2;
            case RoomSearch.EnMinPao.Pao_200:
                return 3;
            case RoomSearch.EnMinPao.Pao_500:
                return 4;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 尝试房间进入
    /// </summary>
    /// <param name="nId"></param>
    /// <param name="bShowTip">是否显示不能进房间的提示</param>
    private bool RoomIn(int nId, bool bShowTip)
    {
        // Recorded before any check, so a failed attempt still leaves this island ID in
        // DataStorage.
        DataStorage.RoomInIslandID = nId;

        // Every server listed for the island's EnMinPao value is a candidate; an empty list means
        // maintenance.
        List<GlobalDef.TagGameServer> liRooms = RoomSearch.GetRoom(IslandIDToPaoRate(nId));
        if (liRooms.Count == 0)
        {
            if (bShowTip)
            {
                UIPlaza.instance.ShowTip("本房间正在维护中，请稍后再试！");
            }
            return false;
        }

        List<GlobalDef.TagGameServer> liCanInRooms = new List<GlobalDef.TagGameServer>();
        //过滤房间人数
        for (int i = 0; i < liRooms.Count; i++)
        {
            // The first pass takes the first server whose online count is at most wMaxConnect
            // times c_fRoomCanInRateB, and stops there.
            if (liRooms[i].dwOnLineCount <= liRooms[i].wMaxConnect * Constant.c_fRoomCanInRateB)
            {
                liCanInRooms.Add(liRooms[i]);
                break;
            }
        }
        if (liCanInRooms.Count == 0)
        {
            // Only when no server is under that lighter limit does a second pass accept the first
            // server whose online count is up to full capacity, equal included.
            for (int i = 0; i < liRooms.Count; i++)
            {
                if (liRooms[i].dwOnLineCount <= liRooms[i].wMaxConnect)
                {
                    liCanInRooms.Add(liRooms[i]);
                    break;
                }
            }
        }
        if (liCanInRooms.Count == 0)
        {
            if (bShowTip)
            {
                UIPlaza.instance.ShowTip("本房间人数已满，请换个房间或稍后再试！");
            }
            return false;
        }

        GlobalDef.TagGameServer selectRoom = liCanInRooms[UnityEngine.Random.Range(0, liCanInRooms.Count)];//选定房间
        long lMyMoney = GlobalUnits.s_gUserData.lGameGold;
        // An nBulletValue below the room's lMatchDraw opens the quick-unlock panel with the
        // required value, the current value and the server ID.
        if (DataStorage.FishParamResult.nBulletValue < selectRoom.lMatchDraw)
        {
            if (bShowTip)
            {
                UIPanelQuickUnlock.instance.Set(selectRoom.lMatchDraw, DataStorage.FishParamResult.nBulletValue, selectRoom.wServerID).Show();
            }
            return false;
        }
        else
        {
            // Rooms whose lMatchDraw equals B5 skip the gold minimum. Instead a player is turned
            // away only when nBulletValue reaches lMatchDraw2 and gold also exceeds lMatchDraw3.
            if (selectRoom.lMatchDraw == (int)GlobalDef.lBaoLevel.B5)
            {
                //判断场次特殊要求
                if (DataStorage.FishParamResult.nBulletValue >= selectRoom.lMatchDraw2 && lMyMoney > selectRoom.lMatchDraw3)
                {
                    if (bShowTip)
                    {
                        UIPlaza.instance.ShowTip("您的炮台等级大于XXX，试试其他房间吧！".Replace("XXX", selectRoom.lMatchDraw2.ToString()));
                    }
                    return false;
                }
            }
            else
            {
                //判断进入需要的财富
                if (lMyMoney < selectRoom.lLessScore)
                {
                    if (bShowTip)
                    {
                        string sGoldNeed = selectRoom.lLessScore.ToString();
                        // Amounts over 10000 are shown in whole 万 by integer division, so 25000
                        // shows as 2万, while 10000 itself stays 10000.
                        if (selectRoom.lLessScore > (long)10000)
                        {
                            sGoldNeed = (selectRoom.lLessScore / 10000) + "万";
                        }
                        // The callback opens the shop's gold page only when the player confirms.
                        UIPublicPanelTipMore.instance.ShowWithBts("进入此房间至少需要XXX鱼币，您的鱼币不足，是否立即获得？".Replace("XXX", sGoldNeed), UIPublicPanelTipMore.EnBtnType.HuoDe, UIPublicPanelTipMore.EnBtnType.BuL, (bool bFlag) => { if (bFlag) UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold, true); }, true);
                    }
                    return false;
                }
            }
        }
        // Returns true as soon as the connection coroutine starts, before Connect itself runs.
        StartCoroutine(StartConnectRoom(selectRoom));
        return true;
    }
    /// <summary>
    /// 开始链接房间
    /// </summary>
    /// <param name="RoomServer"></param>
    /// <returns></returns>
    IEnumerator StartConnectRoom(GlobalDef.TagGameServer RoomServer)
    {
        // The blocking panel is shown first, and Connect follows 0.2 s later.
        UIPublicPanelKeepOut.instance.Show();
        yield return new WaitForSeconds(0.2f);
        RoomConnectCtr.instance.Connect(RoomServer);
    }

    /// <summary>
    /// 显示房间信息
    /// </summary>
    /// <param name="nId"></param>
    public void ShowRoomMsg(int nId)
    {
        List<GlobalDef.TagGameServer> liRooms = RoomSearch.GetRoom(IslandIDToPaoRate(nId));
        //先判断是否有房间
        if (liRooms.Count == 0)
        {
            UIPlaza.instance.ShowTip("本房间正在维护中，请稍后再试！");
            return;
        }
        // The panel shows only the first listed server's limits.
        UIPanelRoomMsg.instance.ShowMsg(nId, liRooms[0].lMatchDraw, liRooms[0].lMatchDraw2, liRooms[0].lLessScore, liRooms[0].lMaxScore);
    }

    /// <summary>
    /// 寻找话费房间
    /// </summary>
    public void QuickLogonHuaFei()
    {
        // Tries island 2 and then island 1 silently. If neither works, QuickLogon tries all four,
        // so islands 2 and 1 are attempted a second time.
        List<int> liRoomList = new List<int>();//房间排序
        liRoomList.Add(2);
        liRoomList.Add(1);
        for (int i = 0; i < liRoomList.Count; i++)
        {
            if (RoomIn(liRoomList[i], false))
            {
                PlayRoomAni(liRoomList[i]);
                return;
            }
        }
        QuickLogon();
    }
    /// <summary>
    /// 寻找房间
    /// </summary>
    public void QuickLogon()
    {
        // Highest island first. The first island that RoomIn accepts is highlighted, and the small
        // tip appears only if all four fail.
        List<int> liRoomList = new List<int>();//房间排序
        liRoomList.Add(4);
        liRoomList.Add(3);
        liRoomList.Add(2);
        liRoomList.Add(1);
        for (int i = 0; i < liRoomList.Count; i++)
        {
            if (RoomIn(liRoomList[i], false))
            {
                PlayRoomAni(liRoomList[i]);
                return;
            }
        }

        UIPublicSmallTip.instance.AddMsg("没有找到合适的房间，请稍后再试！", 0);
    }
    private void PlayRoomAni(int nId)
    {
        // Same highlight loop as ChooseRoom but with no statistics or rules panel; an ID outside 1
        // to Count resets every island.
        for (int i = 0; i < m_liRoomBase.Count; i++)
        {
            if ((int)(i + 1) == nId)
            {
                m_liRoomBase[i].OnChoose();
            }
            else
            {
                m_liRoomBase[i].OnNormal();
            }
        }
    }
    void OnDisable()
    {
        // The islands belong to the pool and are only hidden here; the check skips the pool when
        // its object has already been destroyed.
        m_liRoomBase.Clear();
        if (TempPool3DIsland.instance)
        {
            TempPool3DIsland.instance.HideTemp3DIsland();
        }
    }

    /// <summary>
    /// 房间进入（临时接口，只进活动房间）
    /// </summary>
    public void ActivityRoomIn()
    {
        // Unlike RoomIn, this always records island 4, uses the activity server list, always shows
        // its tips, has no B5 rule and connects at once without the 0.2 s delay.
        DataStorage.RoomInIslandID = 4;
        List<GlobalDef.TagGameServer> liRooms = RoomSearch.GetRoomActivity();
        //先判断是否有房间
        if (liRooms.Count == 0)
        {
            UIPlaza.instance.ShowTip("房间正在维护中，请稍后再试！");
            return;
        }

        //再判断是否有合适的房间
        List<GlobalDef.TagGameServer> liCanInRooms = new List<GlobalDef.TagGameServer>();
        //过滤房间人数
        for (int i = 0; i < liRooms.Count; i++)
        {
            if (liRooms[i].dwOnLineCount <= liRooms[i].wMaxConnect * Constant.c_fRoomCanInRateB)
            {
                liCanInRooms.Add(liRooms[i]);
                break;
            }
        }
        if (liCanInRooms.Count == 0)
        {
            for (int i = 0; i < liRooms.Count; i++)
            {
                if (liRooms[i].dwOnLineCount <= liRooms[i].wMaxConnect)
                {
                    liCanInRooms.Add(liRooms[i]);
                    break;
                }
            }
        }
        if (liCanInRooms.Count == 0)
        {
            UIPlaza.instance.ShowTip("房间人数已满，请换个房间或稍后再试！");
            return;
        }

        GlobalDef.TagGameServer selectRoom = liCanInRooms[UnityEngine.Random.Range(0, liCanInRooms.Count)];//选定房间
        long lMyMoney = GlobalUnits.s_gUserData.lGameGold;
        if (DataStorage.FishParamResult.nBulletValue < selectRoom.lMatchDraw)
        {
            UIPanelQuickUnlock.instance.Set(selectRoom.lMatchDraw, DataStorage.FishParamResult.nBulletValue, selectRoom.wServerID).Show();
            return;
        }
        else
        {
            if (lMyMoney < selectRoom.lLessScore)
            {
                string sGoldNeed = selectRoom.lLessScore.ToString();
                if (selectRoom.lLessScore > (long)10000)
                {
                    sGoldNeed = (selectRoom.lLessScore / 10000) + "万";
                }
                UIPublicPanelTipMore.instance.ShowWithBts("进入此房间至少需要XXX鱼币，您的鱼币不足，是否立即获得？".Replace("XXX", sGoldNeed), UIPublicPanelTipMore.EnBtnType.HuoDe, UIPublicPanelTipMore.EnBtnType.BuL, (bool bFlag) => { if (bFlag) UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold, true); }, true);
                return;
            }
        }
        UIPublicPanelKeepOut.instance.Show();
        RoomConnectCtr.instance.Connect(selectRoom);
    }
}
