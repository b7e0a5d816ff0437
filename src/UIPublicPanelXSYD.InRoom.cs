public partial class UIPublicPanelXSYD : UIPanelBase
{
    /// <summary>
    /// The room-list step of the type-1 chain, which ShowGuideType1_QiHang starts when leaving the
    /// set-sail panel. It checks neither GuideState nor CanShowType1, and reports bit 2 in the
    /// first argument.
    /// </summary>
    public void ShowGuideType1_InRoom()
    {
        Init();
        HideAllTip();
        ClearCurGuideType();
        m_enCurGuideType1 = EnGuideType1.InRoom;
        MsgHallDeal.instance.SendUpdateFresherGuide(2, 0, 0, 0);
        DataStorage.UpdateFresherGuide(2, 0, 0, 0);
        GuideState = true;
        CheckModel2();
        m_goModel2.SetActive(true);
        // Room-list input stays off until the second click below.
        RoomList3D.instance.EnableInput = false;
        UIItemXSYDModel2 uiItemModel = Util.AddAnyComponent<UIItemXSYDModel2>(m_goModel2);
        uiItemModel.Reset();
        UnityEngine.Vector4 v2BgRect = new UnityEngine.Vector4(-155.5f, -63.8f, 0, 0);
        uiItemModel.SetShowBg(true, 128, v2BgRect);
        uiItemModel.SetBox(true, new UnityEngine.Vector2(-204.3f, -84.9f), new UnityEngine.Vector2(350f, 350f));
        uiItemModel.SetFinger(true, new UnityEngine.Vector2(-87f, -196f));
        uiItemModel.SetTip(true, new UnityEngine.Vector2(-286.1f, 161f), "哇哦，快看这个美丽的小岛\n不知是否住着美人鱼?");

        // The first click in the 350×350 box over the island changes the tip and calls
        // ChooseRoom(1). It then replaces its own callback with one for the same box.
        uiItemModel.SetClickCallBack(true, new UnityEngine.Vector2(-204.3f, -84.9f), new UnityEngine.Vector2(350f, 350f), () =>
        {
            //说话
            uiItemModel.SetTip(true, new UnityEngine.Vector2(-286.1f, 161f), "听说每座小岛都藏着很多珍宝\n快去获得更多<color=#e12600>话费券</color>吧！");
            //跳入一个房间
            RoomList3D.instance.ChooseRoom(1);
            // The second click closes the guide, turns room input back on and enters room 1
            // through ClickRoom(1).
            uiItemModel.SetClickCallBack(true, new UnityEngine.Vector2(-204.3f, -84.9f), new UnityEngine.Vector2(350f, 350f), () =>
            {
                uiItemModel.ClearClickCallBacl();
                GuideState = false;
                m_goModel2.SetActive(false);
                RoomList3D.instance.EnableInput = true;
                RoomList3D.instance.ClickRoom(1);
            });
        });
    }
}
