/*
 * Drives the game through its hall to check the shop, the package, friends, mail, voucher
 * exchange, real-name checks, the money packs and the red-packet switch. Each test logs one or
 * more accounts into the hall with ToHall, clicks UI paths built from the shared prefix constants,
 * and then waits on the static data stores or on visible text. The helpers poll with GameRun.Until
 * up to a frame limit, so a step must not click before the panel it needs is up. PaysUnpaid is the
 * common path into the order panel and back out through its tip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HallShopTests
{
	/// <summary>
	/// Every path starts at the hall's root. Funcs has no trailing slash because callers add "1/"
	/// or "2/" to reach PanelFuncBtns1 or PanelFuncBtns2.
	/// </summary>
	const string Plaza = "UIPlaza/", Package = Plaza + "PanelPersonalPackage/", Friend = Plaza + "PanelFriend/", Mail = Plaza + "PanelMail/",
		Funcs = Plaza + "PanelMain/PanelFuncBtns", Shop = Plaza + "PanelShangCheng/PanelShangCheng/PanelContent/";

	// Login with an account, then into the hall (scene 3) as the game goes there; a new account takes its
	// first-logon reward, after which the hall refreshes its gold and diamonds.
	static void ToHall(string sAccount)
	{
		GameRun.Start();
		// Until returns false once its limit passes, so each wait sits inside an assertion whose
		// message names the stage that stalled.
		Assert.True(GameRun.Until(() => Application.loadedLevel == 1 && LoginConnectCtr.instance != null, 300), "login scene");
		LoginConnectCtr.instance.UserLogin(DataStorage.EmLogonType.Y91, sAccount, "pwd");
		Assert.True(GameRun.Until(() => Application.loadedLevel == 3 && UIPlaza.instance != null, 1500), "hall");
		Engine.Frames(30);
		// Only an account whose nFirstLogon is 1 is shown the reward panel, so a returning account
		// skips the click.
		if (GlobalUnits.s_gUserData.nFirstLogon == 1)
			Engine.Click(Plaza + "PanelQiHang/PanelContent/ButtonPay");
		Assert.True(GameRun.Until(() => GlobalUnits.s_gUserData.lDiamond > 0, 300), "gold and diamonds");
	}

	static void WaitProps()
	{
		// Callers read PropItemDty[3] and the user's prop counts right after this, so both the
		// prop table and the user's props must have arrived first.
		Assert.True(GameRun.Until(() => DataStorage.PropItemDty.ContainsKey(3) && DataStorage.UserPropItemDty.Count > 0, 300), "props");
	}

	// The object at the path is on screen, showing the text.
	static bool Shows(string sPath, string sText = "")
	{
		// Find runs again on each poll because the object may appear later. With the default empty
		// text, Contains always matches, so only being active counts. The method returns false on
		// timeout instead of throwing.
		return GameRun.Until(() => Engine.Find(sPath) != null && Engine.Find(sPath).activeInHierarchy && Engine.Tree(sPath).Contains(sText), 300);
	}

	// The small tip shows a message a moment after it is added.
	static bool SmallTipShows(string sText)
	{
		return Shows("UIPublicMain/CanvasPublic/PanelSmallTip", sText);
	}

	// A pay button, then the order panel's: the payment stand-in answers unpaid, and the payer's tip says so.
	static void PaysUnpaid(string sPayButton)
	{
		const string Tip = "UIPublicMain/CanvasPublic/PanelTip/PanelContent/";
		// The pay button is awaited first, since buttons shown on a web reply may not exist yet.
		Assert.True(Shows(sPayButton), sPayButton);
		Engine.Click(sPayButton);
		Assert.True(Shows("UIPublicMain/CanvasPublic/PanelOrderPay/PanelContent/ButtonPay"), "order " + sPayButton);
		const string Choice = "UIPublicMain/CanvasPublic/PanelOrderPay/PanelContent/PanelPaySelect/";
		Engine.Click(Choice + "ItemWX");     // the payment choice: WeChat instead of Alipay
		GameObject ali = Engine.Find(Choice + "ItemALi/ImageSelect");
		// The Alipay mark may be absent or hidden, and either counts as unselected, while the
		// WeChat mark must be showing.
		Assert.True(Shows(Choice + "ItemWX/ImageSelect") && (ali == null || !ali.activeInHierarchy), "pay choice");
		Engine.Click("UIPublicMain/CanvasPublic/PanelOrderPay/PanelContent/ButtonPay");
		Assert.True(Shows(Tip + "Text", "支付未完成"), "unpaid " + sPayButton);
		// The tip must be closed before the caller clicks the panel beneath it.
		Engine.Click(Tip + "PanelBtns/ButtonSure");
	}

	// The shop, opened by its button: the discount packs (once the web has offered them) come first, the gold tab when they close.
	static void OpenShop()
	{
		// The shop's button first opens the discount packs, which come only once their own button
		// is offered, so that button is awaited before the shop is opened.
		Assert.True(Shows(Funcs + "1/TeHuiLiBao_5/Button"), "discount packs offered");
		Engine.Click(Funcs + "2/ShangCheng_1/Button");
		Assert.True(Shows(Plaza + "PanelTeHuiLiBao/PanelContent/ButtonExit"), "discount packs");
		Engine.Click(Plaza + "PanelTeHuiLiBao/PanelContent/ButtonExit");
		// ShowState is read straight after the exit click, with no wait.
		Assert.True(UIPanelShangCheng.instance.ShowState);
	}

	[Fact]
	public void ShopSellsGoldAndDiamondsUnpaidAndAPropForGold()
	{
		ToHall("shop1");
		WaitProps();
		OpenShop();
		// Item(Clone) resolves to a row of the tab's list. Tab 1 (gold) is showing when the shop
		// opens, and Button_0 switches to tab 0.
		string sRow = "/Viewport/Content/Item(Clone)/ButtonBuy";
		PaysUnpaid(Shop + "PanelScrollViewList/ScrollView_1" + sRow);     // gold
		Engine.Click(Shop + "PanelBtnList/Button_0/ButtonItem");
		PaysUnpaid(Shop + "PanelScrollViewList/ScrollView_0" + sRow);     // diamonds

		long lGold = GlobalUnits.s_gUserData.lGameGold;
		GlobalDef.tagPropItem prop = DataStorage.PropItemDty.Values[0];     // the first row: gold rows come first
		int nHas = DataStorage.GetUserPropCount((int)prop.dwPropID);
		Engine.Click(Shop + "PanelBtnList/Button_2/ButtonItem");
		Engine.Click(Shop + "PanelScrollViewList/ScrollView_2" + sRow);
		Engine.Click(Plaza + "PanelShangCheng/PanelSCPropBuy/PanelContent/ButtonBuy");
		// The cast to long comes before the multiply, so price times count cannot overflow int.
		// For example, a price of 100 and a minimum count of 10 take 1000 gold.
		Assert.True(GameRun.Until(() => GlobalUnits.s_gUserData.lGameGold == lGold - (long)prop.nBuySysByGold * prop.nBuySysCountMin, 300), "gold paid");
		// Once the gold has changed, the prop count must have grown by that same minimum count.
		Assert.Equal(nHas + prop.nBuySysCountMin, DataStorage.GetUserPropCount((int)prop.dwPropID));
	}

	[Fact]
	public void PackageSellsTheMinimumCountAndGivesByGameID()
	{
		ToHall("pack2");	// the receiver, known to the server
		// This is set before pack1 logs in, so the VIP level is part of what his logon loads.
		GameRun.Servers.SetUserVip(StandInServers.UserIDOf("pack1"), 1, 100, 0);	// giving is for VIPs: as a payment would
		ToHall("pack1");
		WaitProps();
		Engine.Click(Funcs + "2/Package_4/Button");
		// These are read before selling, because the expected count and gold below are computed
		// from them.
		GlobalDef.tagPropItem prop = DataStorage.PropItemDty[3];
		int nHas = DataStorage.GetUserPropCount(3);
		long lGold = GlobalUnits.s_gUserData.lGameGold;
		Engine.Click(Package + "PanelPackage/PanelContent/PanelPropInfo/PanelBtns/ButtonSell");
		Engine.Click(Package + "PanelPropSell/PanelContent/ButtonSell");
		Engine.Click(Package + "PanelPackageSellSureTip/PanelContent/ButtonSure");
		// A sale takes the minimum buy count, not one.
		Assert.True(GameRun.Until(() => DataStorage.GetUserPropCount(3) == nHas - prop.nBuySysCountMin, 300), "sold");
		// For example, a sale price of 50 and a count of 10 bring 500 gold.
		Assert.Equal(lGold + (long)prop.nSaleSysMoney * prop.nBuySysCountMin, GlobalUnits.s_gUserData.lGameGold);

		// Giving is for VIPs, of a torpedo (only those have a daily allowance): its slot, the k-th of the table's rows
		Assert.True(GameRun.Until(() => DataStorage.FishParamResult.nVipOrder > 0, 300), "VIP");
		// The loop counts the package rows shown before prop 11, skipping red-packet props, which
		// take no row. With props 3, a red packet and 11 in that order, k goes 1, then 2, stays 2,
		// then stops, so child 2 is picked.
		int k = 1;	// the row template comes first
		foreach (GlobalDef.tagPropItem p in DataStorage.PropItemDty.Values)
			if (p.dwPropID == 11) break;
			else if (p.dwPropID != (uint)GlobalDef.EmPropOrder.RedPacket) k++;
		// All rows share the name Item(Clone), so a path cannot pick the k-th one. The child is
		// taken by index and its button's click is invoked directly.
		Engine.Find(Package + "PanelPackage/PanelContent/ScrollViewProp/Viewport/Content").transform.GetChild(k).Find("ButtonProp").GetComponent<Button>().onClick.Invoke();
		// The count is taken again, now for prop 11, the prop being given.
		nHas = DataStorage.GetUserPropCount(11);
		Engine.Click(Package + "PanelPackage/PanelContent/PanelPropInfo/PanelBtns/ButtonGive");
		Assert.True(UIPanelPackagePropGive.instance.ShowState);
		Engine.Click(Package + "PanelPropGive/PanelContent/ButtonGive");    // no id typed
		Assert.True(SmallTipShows("请输入正确的受赠者ID号"), "请输入正确的受赠者ID号");
		uint uTo = StandInServers.GameIDOf(StandInServers.UserIDOf("pack2"));
		// The typed id is chosen to differ from pack2's game id: it is 123457 only when pack2's id
		// is 123456.
		Engine.Type(Package + "PanelPropGive/PanelContent/InputFieldID", (uTo == 123456 ? 123457 : 123456).ToString());
		Engine.Frames(60);
		Engine.Click(Package + "PanelPropGive/PanelContent/ButtonGive");
		Assert.True(SmallTipShows("用户不存在"), "unknown id");
		Engine.Type(Package + "PanelPropGive/PanelContent/InputFieldID", uTo.ToString());
		Engine.Frames(60);
		Engine.Click(Package + "PanelPropGive/PanelContent/ButtonGive");
		Assert.True(GameRun.Until(() => UIPanelPackageGiveGiftSureTip.instance.ShowState, 300), "player found");
		Engine.Click(Package + "PanelPackageSendGiftSureTip/PanelContent/ButtonSure");
		Assert.True(GameRun.Until(() => DataStorage.GetUserPropCount(11) == nHas - 1, 300), "given");
		Assert.True(SmallTipShows("赠送成功"), "赠送成功");
		// Logging back in as pack2 reloads his props, where the gift appears.
		ToHall("pack2");
		WaitProps();
		Assert.True(GameRun.Until(() => DataStorage.GetUserPropCount(11) == 11, 300), "received");	// 10 of a new account, and the gift
	}

	[Fact]
	public void FriendsListApplicationsAddBySearchAndFreeGold()
	{
		ToHall("friend1");
		ToHall("friend2");		// applies to friend1, found by his game id
		Engine.Click(Funcs + "2/Friend_3/Button");
		string sList = Friend + "PanelFriend/PanelContent/PanelFriendList/";
		Engine.Click(sList + "ButtonAddFriend");
		// The search is by game id, looked up from the account's user id.
		Engine.Type(Friend + "PanelAddFriend/PanelContent/InputFieldID", StandInServers.GameIDOf(StandInServers.UserIDOf("friend1")).ToString());
		Engine.Click(Friend + "PanelAddFriend/PanelContent/ButtonSearch");
		Assert.True(GameRun.Until(() => UIPanelAddFriendConform.instance.ShowState, 300), "player found");
		Engine.Click(Friend + "PanelAddConform/PanelContent/ButtonSure");
		Assert.True(SmallTipShows("添加好友发送成功"), "application sent");

		string sRecommended = Friend + "PanelAddFriend/PanelContent/PanelRecommendList/Item(Clone)/ButtonAdd";
		// Recommendations arrive after the panel opens, so the row is awaited.
		Assert.True(GameRun.Until(() => Engine.Find(sRecommended) != null, 300), "recommendations");
		// The object is held before the click because afterwards the same path may find another
		// row, or none.
		GameObject goAdd = Engine.Find(sRecommended);
		Engine.Click(sRecommended);
		Engine.Click(Friend + "PanelAddConform/PanelContent/ButtonSure");
		// The confirmed add leaves the button itself inactive.
		Assert.False(goAdd.activeSelf);

		ToHall("friend1");		// no friends yet, friend2's application: agreed, he is a friend
		Engine.Click(Funcs + "2/Friend_3/Button");
		// Both lists are checked together, so the agree click lands on an applications list that
		// has loaded.
		Assert.True(GameRun.Until(() => DataStorage.FriendListDty.Count == 0 && DataStorage.FriendApplyDty.Count == 1, 300), "friends and applications");
		Engine.Click(Friend + "PanelFriend/PanelContent/PanelBtnList/Button_1/ButtonItem");     // the applications
		Engine.Click(Friend + "PanelFriend/PanelContent/PanelApplyList/ScrollView/Viewport/Content/Item(Clone)/ButtonAgree");
		Assert.True(GameRun.Until(() => DataStorage.FriendListDty.Count == 1 && DataStorage.FriendApplyDty.Count == 0, 300), "application agreed");
		Engine.Click(Friend + "PanelFriend/PanelContent/PanelBtnList/Button_0/ButtonItem");
		Engine.Click(sList + "ScrollView/Viewport/Content/Item(Clone)/PanelSend/ButtonSend");
		Assert.True(SmallTipShows("免费成功给好友赠送了1000鱼币"), "free gold");

		ToHall("friend2");		// the gold came as a mail, beside a new account's two; he deletes friend1
		Assert.True(GameRun.Until(() => DataStorage.FriendListDty.Count == 1 && DataStorage.MailListDty.Count == 3, 300), "friend and the gold's mail");
		Engine.Click(Funcs + "2/Friend_3/Button");
		Engine.Click(sList + "ButtonDelete");
		Engine.Click(sList + "ScrollView/Viewport/Content/Item(Clone)/ButtonChoose");
		Engine.Click(sList + "ButtonSureDelete");
		// Both the stored list and the count label must agree before the delete counts as done.
		Assert.True(GameRun.Until(() => DataStorage.FriendListDty.Count == 0, 300) && Shows(sList + "TextCount", "好友：0"), "friend deleted");
	}

	[Fact]
	public void MailIsReadTakenAndDeleted()
	{
		ToHall("mail1");
		Engine.Click(Plaza + "m_goBtnMail");
		string sRow = Mail + "PanelMail/PanelContent/ScrollView/Viewport/Content/Item(Clone)/ButtonItem";
		// A new account starts with two mails, and the row must also be drawn before it is
		// clicked.
		Assert.True(GameRun.Until(() => DataStorage.MailListDty.Count == 2 && Engine.Find(sRow) != null, 300), "mails");
		Engine.Click(sRow);
		// The opened tip panel's mail id is the key into MailListDty.
		uint uMail = UIPanelMailTip.instance.MailID;
		// Bit 1 of wReadGetFlag is the bit tested for the read state.
		Assert.True(GameRun.Until(() => (DataStorage.MailListDty[uMail].wReadGetFlag & 1) != 0, 300), "read");
		long lGold = GlobalUnits.s_gUserData.lGameGold;
		Engine.Click(Mail + "PanelMailTip/PanelContent/ButtonGet");
		Assert.True(GameRun.Until(() => GlobalUnits.s_gUserData.lGameGold == lGold + 1000, 300), "attachment taken");
		Engine.Click(Mail + "PanelMailTip/PanelContent/ButtonDelete");
		Assert.True(GameRun.Until(() => DataStorage.MailListDty.Count == 1, 300), "one deleted");
		Engine.Click(Mail + "PanelMail/PanelContent/ButtonDeleteAll");
		// Delete-all asks for confirmation in the common tip.
		Engine.Click("UIPublicMain/CanvasPublic/PanelTip/PanelContent/PanelBtns/ButtonSure");
		Assert.True(GameRun.Until(() => DataStorage.MailListDty.Count == 0, 300), "all deleted");
	}

	// The mail's attachment, taken as a person does: gold, a prop and vouchers.
	static void TakeMailAttachment()
	{
		// Opens the first mail, takes its attachment and waits until vouchers are above zero. Both
		// mail panels are then closed so the hall's buttons beneath can be reached again.
		Engine.Click(Plaza + "m_goBtnMail");
		Assert.True(Shows(Mail + "PanelMail/PanelContent/ScrollView/Viewport/Content/Item(Clone)/ButtonItem"), "mails");
		Engine.Click(Mail + "PanelMail/PanelContent/ScrollView/Viewport/Content/Item(Clone)/ButtonItem");
		Engine.Click(Mail + "PanelMailTip/PanelContent/ButtonGet");
		Assert.True(GameRun.Until(() => GlobalUnits.s_gUserData.lRedPackage > 0, 300), "vouchers");
		Engine.Click(Mail + "PanelMailTip/PanelContent/ButtonExit");
		Engine.Click(Mail + "PanelMail/PanelContent/ButtonExit");
	}

	[Fact]
	public void VouchersNeedABoundPhoneThenExchangeWithRecordsAndRules()
	{
		ToHall("voucher1");
		TakeMailAttachment();
		// The balance is recorded after the attachment, as the figure the exchange must lower by
		// 5.
		long lVouchers = GlobalUnits.s_gUserData.lRedPackage;
		const string Ex = Plaza + "PanelHuaFeiDuiHuanParent/", Sure = "UIPublicMain/CanvasPublic/PanelTipMore/PanelContent/PanelBtns/ButtonSure";
		Engine.Click(Plaza + "PanelMain/PanelPersonInfo/PanelHongBao/ButtonDuiHuan");
		string sRow = Ex + "PanelHuaFeiDuiHuan/PanelContent/ScrollView/Viewport/Content/Item(Clone)/ButtonLingQu";
		Assert.True(GameRun.Until(() => Engine.Find(sRow) != null, 300), "prizes");
		Engine.Click(sRow);
		// PanelTipMore asks to confirm the exchange. With no bound phone, the binding panel opens
		// instead of a prize.
		Engine.Click(Sure);
		Assert.True(GameRun.Until(() => UIPanelShouJiBangDing.instance.ShowState, 300), "phone binding first");

		const string Phone = Plaza + "PanelBangDingShouJi/PanelContent/", Tip = "UIPublicMain/CanvasPublic/PanelTip/PanelContent/";
		Engine.Type(Phone + "InputFieldShouJiHao", "13800138000");
		Engine.Click(Phone + "ButtonGetYZM");
		Assert.True(GameRun.Until(() => GameRun.Servers.PhoneCodeOf(StandInServers.UserIDOf("voucher1")) != null, 300), "code sent");
		string sCode = GameRun.Servers.PhoneCodeOf(StandInServers.UserIDOf("voucher1"));	// as the phone shows it
		// The wrong code is chosen to differ from the sent one: it is "654321" only when the sent
		// code is "123456".
		Engine.Type(Phone + "InputFieldYanZhengMa", sCode == "123456" ? "654321" : "123456");
		Engine.Click(Phone + "ButtonSure");
		Assert.True(Shows(Tip + "Text", "验证码错误"), "wrong code refused");
		Engine.Click(Tip + "PanelBtns/ButtonSure");
		Engine.Type(Phone + "InputFieldYanZhengMa", sCode);
		Engine.Click(Phone + "ButtonSure");
		Assert.True(GameRun.Until(() => DataStorage.AlreadyBangDingShouJi, 300), "phone bound");

		Engine.Frames(40);
		long lGold = GlobalUnits.s_gUserData.lGameGold;
		Engine.Click(sRow);		// the first prize: 50000 gold for 5 vouchers
		Engine.Click(Sure);
		Assert.True(SmallTipShows("领奖成功"), "prize");
		// Gold and vouchers are checked in one wait, so neither can pass alone.
		Assert.True(GameRun.Until(() => GlobalUnits.s_gUserData.lGameGold == lGold + 50000 && GlobalUnits.s_gUserData.lRedPackage == lVouchers - 5, 300), "vouchers taken, prize granted");

		Engine.Click(Ex + "PanelHuaFeiDuiHuan/PanelContent/ButtonDuiHuanJiLu");
		Assert.True(Shows(Ex + "PanelLingJiangJiLu/PanelContent", "5万鱼币"), "its record");
		Engine.Click(Ex + "PanelLingJiangJiLu/PanelContent/ButtonExit");
		Engine.Click(Ex + "PanelHuaFeiDuiHuan/PanelContent/ButtonXiangQing");
		Assert.True(UIPanelDuiHuanDescribe.instance.ShowState);
	}

	[Fact]
	public void RealNameCheckWantsNameAndIDCard()
	{
		ToHall("realname1");
		const string Form = "UIPublicMain/CanvasPublic/PanelShiMingRenZheng/PanelContent/";
		Engine.Click(Plaza + "PanelMain/PanelPersonInfo/PanelInfo/ButtonHead");
		Engine.Click(Plaza + "PanelPersonalInfo/PanelPersonalInfo/PanelContent/PanelPerson/ButtonShiMing");
		// Both fields are still empty at this point.
		Engine.Click(Form + "ButtonSure");
		Assert.True(SmallTipShows("请输入真实姓名以及身份证号码"), "empty refused");
		Engine.Type(Form + "InputFieldName", "张三");
		// A 14-digit ID card number is refused, and the 18-digit one below is accepted.
		Engine.Type(Form + "InputFieldIDCard", "11010119900101");
		Engine.Click(Form + "ButtonSure");
		Assert.True(Shows("UIPublicMain/CanvasPublic/PanelTip/PanelContent/Text", "身份证"), "malformed ID card refused");
		// The refusal leaves the verified flag unset.
		Assert.False(DataStorage.AlreadyShiMingRenZheng);
		Engine.Click("UIPublicMain/CanvasPublic/PanelTip/PanelContent/PanelBtns/ButtonSure");
		Engine.Type(Form + "InputFieldIDCard", "110101199001011234");
		Engine.Click(Form + "ButtonSure");
		Assert.True(GameRun.Until(() => DataStorage.AlreadyShiMingRenZheng, 300), "verified");
	}

	[Fact]
	public void MoneyPacksReachPaymentAndComeBackUnpaid()
	{
		ToHall("packs1");
		long lGold = GlobalUnits.s_gUserData.lGameGold;
		// the function bar's packs (its buttons shown as the web answers), then the daily pack as the hall's pop-ups and
		// the upgrade pack as the profile's button open them
		foreach ((string sButton, string sName) in new[] { ("TeHui_3", "TeHui"), ("TeHuiLiBao_5", "TeHuiLiBao"), ("YueKa_1", "YueKaGuiZu"), (null, "MeiRiLiBao"), (null, "ZhiShengLiBao") })
		{
			// Named buttons sit on function bar 1 and are awaited, since the web reply shows them.
			// The other two panels are opened by calling their own methods.
			if (sButton != null)
			{
				Assert.True(Shows(Funcs + "1/" + sButton + "/Button"), sButton);
				Engine.Click(Funcs + "1/" + sButton + "/Button");
			}
			else if (sName == "MeiRiLiBao")
				UIPanelMeiRiLiBao.instance.Show();
			else
				UIPlaza.instance.GetZhiShengLiBaoInfoAndShow();
			// Each panel's path is "Panel" plus its name, and each one ends at the same pay and
			// exit buttons.
			PaysUnpaid(Plaza + "Panel" + sName + "/PanelContent/ButtonPay");
			Engine.Click(Plaza + "Panel" + sName + "/PanelContent/ButtonExit");
		}
		// the first-charge pack
		Engine.Click(Funcs + "1/ShouChong_2/Button");
		PaysUnpaid(Plaza + "PanelShouChong/PanelContent/ButtonPay");
		// Every payment came back unpaid, so gold is the same as before the loop.
		Assert.Equal(lGold, GlobalUnits.s_gUserData.lGameGold);
	}

	[Fact]
	public void RedPacketsStayOffWhileCancelled()
	{
		ToHall("redpacket1");
		Assert.Equal(0, DataStorage.RedPacketsDty.Count);     // the list is never asked for
		// The red-packet panel stays hidden, while the voucher button below stays shown.
		Assert.False(Engine.Find(Plaza + "PanelMain/PanelPersonInfo/PanelGetHongBao").activeInHierarchy);
		Assert.True(Engine.Find(Plaza + "PanelMain/PanelPersonInfo/PanelHongBao/ButtonDuiHuan").activeInHierarchy);  // vouchers stay
	}
}
