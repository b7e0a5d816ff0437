/*
 * Gives every tracked UI action a fixed event name and sends those names to DCEvent.onEvent. Each
 * name is a hyphen-separated screen-panel-action string grouped under login, lobby and in-game
 * regions. Callers pass a constant to Record. Constants ending in a hyphen are prefixes: the
 * caller adds an item-specific suffix through the two-argument overload. Both overloads check
 * Constant.s_bOpenDataeyeStatistic on every call, so when that flag is false nothing is reported.
 */
using UnityEngine;

public class DataeyeStatistic
{
	#region 登录 event
	/// <summary>
	/// Login screen labels: main screen, exit confirmation, support, DORVINIX login and update
	/// dialogs.
	/// </summary>
	public const string Login_Main_QuDao = "登录-主界面-渠道包登录";
	public const string Login_Main_DORVINIX= "登录-主界面-91Y登录";
	public const string Login_Main_WX= "登录-主界面-微信登录";
	public const string Login_Main_KeFu= "登录-主界面-客服";
	public const string Login_Main_Set= "登录-主界面-设置";
	public const string Login_Main_Return= "登录-主界面-返回";
	public const string Login_Main_UpdateNotice= "登录-主界面-更新公告";
	/// <summary>
	/// Kept separate from Login_Main_Return so that the device's physical back key and the
	/// on-screen return button are counted as different events.
	/// </summary>
	public const string Login_Main_ReturnEx = "登录-主界面-返回(实体键)";
	public const string Login_Main_Service= "登录-主界面-条款";
	public const string Login_Main_ServiceRight = "登录-主界面-条款勾";

	/// <summary>
	/// The groups below repeat one pattern: a panel's show event, then one event per control on it.
	/// The first segment of the string, not the constant's prefix, decides which screen the event
	/// is filed under.
	/// </summary>
	public const string Login_Return_Show= "登录-返回-显示";
	public const string Login_Return_Exit= "登录-返回-退出";
	public const string Login_Return_Cancel= "登录-返回-取消";

	public const string Login_KeFu_Open= "登录-客服-打开";
	public const string Login_KeFu_Close= "登录-客服-关闭";

	public const string Login_DORVINIX_Show= "登录-91y登录-显示";
	public const string Login_DORVINIX_DropDown="登录-91y登录-下拉";
	public const string Login_DORVINIX_Del="登录-91y登录-删除";
	public const string Login_DORVINIX_Login= "登录-91y登录-登录";
	public const string Login_DORVINIX_Register= "登录-91y登录-注册";
	public const string Login_DORVINIX_Close= "登录-91y登录-关闭";

	public const string Login_Update_Show= "登录-更新-显示";
	public const string Login_Update_Sure= "登录-更新-确定";
	public const string Login_Update_Close= "登录-更新-关闭";
	#endregion
	#region 大厅 event
	/// <summary>
	/// Lobby main-screen buttons each get their own event. Several of them lead to panels whose own
	/// show and action events are defined further down.
	/// </summary>
	public const string Plaza_Main_HeadIcon= "大厅-主界面-头像";
	public const string Plaza_Main_WXPrivileges= "大厅-主界面-微信特权";
	public const string Plaza_Main_GoldAdd= "大厅-主界面-加鱼币";
	public const string Plaza_Main_DiamondAdd= "大厅-主界面-加钻石";
	public const string Plaza_Main_DuiHuan= "大厅-主界面-领奖";
	/// <summary>
	/// The trailing hyphen marks this as a prefix for Record(TAG, add). For example,
	/// Record(Plaza_LingJiang_DuiHuan, "5") reports 大厅-领奖-5.
	/// </summary>
	public const string Plaza_LingJiang_DuiHuan= "大厅-领奖-";
	public const string Plaza_Main_HongBao= "大厅-主界面-红包";
	public const string Plaza_Main_Return= "大厅-主界面-返回";
	public const string Plaza_Main_Mail= "大厅-主界面-邮件";
	public const string Plaza_Main_GuiZu= "大厅-主界面-贵族";
	public const string Plaza_Main_YueKa= "大厅-主界面-月卡";
	public const string Plaza_Main_ShouChong= "大厅-主界面-首冲礼包";
	public const string Plaza_Main_TeHui= "大厅-主界面-特惠";
	public const string Plaza_Main_MeiRiLiBao= "大厅-主界面-每日礼包";
	public const string Plaza_Main_TeHuiLiBao= "大厅-主界面-特惠礼包";
	public const string Plaza_Main_MianFeiYuBi= "大厅-主界面-免费鱼币";
	public const string Plaza_Main_Activity= "大厅-主界面-活动";
	public const string Plaza_Main_ShangCheng= "大厅-主界面-商城";
	public const string Plaza_Main_Rank= "大厅-主界面-排行";
	public const string Plaza_Main_Friend= "大厅-主界面-好友";
	public const string Plaza_Main_Package= "大厅-主界面-背包";
	public const string Plaza_Main_XinShowKa= "大厅-主界面-新手卡";
    public const string Plaza_Main_GongZhongHao = "大厅-主界面-公众号"; 
	public const string Plaza_Main_SmallGame= "大厅-主界面-小游戏";
	public const string Plaza_Main_QuickStart="大厅-主界面-马上玩";
	public const string Plaza_Main_ChuanMao="大厅-主界面-船锚";
	public const string Plaza_Main_Set= "大厅-主界面-设置";
	public const string Plaza_Main_KeFu = "大厅-主界面-客服";
	public const string Plaza_Main_Help = "大厅-主界面-帮助";
	public const string Plaza_Main_Notice = "大厅-主界面-公告";
	public const string Plaza_Main_RuiGou = "大厅-主界面-瑞狗";
	public const string Plaza_Main_YuanXiao = "大厅-主界面-元宵";


	/// <summary>
	/// One-key unlock flow: show, then confirm or cancel, then either success or not enough
	/// diamonds. The not-enough case has its own follow-up event for jumping to the shop.
	/// </summary>
	public const string Plaza_QuickUnlock_Show = "大厅-一键解锁-显示";
	public const string Plaza_QuickUnlock_Sure = "大厅-一键解锁-确定";
	public const string Plaza_QuickUnlock_Cancel = "大厅-一键解锁-取消";
	public const string Plaza_QuickUnlock_Suc = "大厅-一键解锁-成功";
	public const string Plaza_QuickUnlock_Diamond = "大厅-一键解锁-云钻不足";
	public const string Plaza_QuickUnlock_DiamondSC = "大厅-一键解锁-云钻不足-商城";

	/// <summary>
	/// Both are prefixes, so the caller appends a room identifier to tell rooms apart. Entering a
	/// room and merely selecting it are counted separately.
	/// </summary>
	public const string Plaza_Room_In = "大厅-房间-进入-";
	public const string Plaza_Room_Choose = "大厅-房间-选中-";

	/// <summary>
	/// These two hold the same strings as Login_KeFu_Open and Login_KeFu_Close, so opening or
	/// closing support from the lobby is reported under the login names.
	/// </summary>
	public const string Plaza_KeFu_Open = "登录-客服-打开";
	public const string Plaza_KeFu_Close = "登录-客服-关闭";

	public const string Plaza_MeiRiLogin_Show = "大厅-每日登录-显示";
	public const string Plaza_MeiRiLogin_Get="大厅-每日登录-领取";

	public const string Plaza_YuKaMeiRi_Show = "大厅-月卡登录-显示";
	public const string Plaza_YuKaMeiRi_Get = "大厅-月卡登录-领取";

	public const string Plaza_Share_Show = "大厅-免费鱼币-显示";
	public const string Plaza_Share_HaoYou ="大厅-免费鱼币-好友";
	public const string Plaza_Share_PengYouQuan = "大厅-免费鱼币-朋友圈";
	public const string Plaza_Share_Suc = "大厅-免费鱼币-成功";
	public const string Plaza_Share_Fail ="大厅-免费鱼币-失败";
	public const string Plaza_Share_Cancel="大厅-免费鱼币-取消";

	public const string Plaza_Rank_Show="大厅-排行-显示";
	public const string Plaza_Rank_Gold="大厅-排行-鱼币";
	public const string Plaza_Rank_Exp="大厅-排行-经验";
	public const string Plaza_Rank_YuLei="大厅-排行-鱼雷";

	/// <summary>
	/// Plaza_TeHui_* and the Plaza_TeHuiLiBao_* group further down use identical strings for show,
	/// buy, order and payment success. Recording with either set produces the same event.
	/// </summary>
	public const string Plaza_TeHui_Show = "大厅-特惠礼包-显示";
	public const string Plaza_TeHui_Pay="大厅-特惠礼包-购买";
	/// <summary>
	/// Like the daily-pack, monthly-card, level-up and shop groups, this one names the steps of a
	/// purchase: panel shown, buy tapped, order placed, payment succeeded.
	/// </summary>
	public const string Plaza_TeHui_PayOrder="大厅-特惠礼包-下单";
	public const string Plaza_TeHui_PaySuc="大厅-特惠礼包-支付成功";

	public const string Plaza_QiRiLiBao_Show ="大厅-新手七日礼包-显示";
	public const string Plaza_QiRiLiBao_Get = "大厅-新手七日礼包-领取";

	public const string Plaza_MeiRiLiBao_Show="大厅-每日礼包-显示";
	public const string Plaza_MeiRiLiBao_Pay="大厅-每日礼包-购买";
	public const string Plaza_MeiRiLiBao_PayOrder="大厅-每日礼包-下单";
	public const string Plaza_MeiRiLiBao_PaySuc="大厅-每日礼包-支付成功";

	public const string Plaza_YueKa_Show = "大厅-月卡-显示";
	public const string Plaza_YueKa_Pay = "大厅-月卡-购买";
	public const string Plaza_YueKa_PayOrder = "大厅-月卡-下单";
	public const string Plaza_YueKa_PaySuc="大厅-月卡-支付成功";

	public const string Plaza_Person_ShiMing="大厅-个人信息-实名";

	public const string Plaza_GuiZu_Show="大厅-VIP-显示";
	public const string Plaza_GuiZu_Pay="大厅-VIP-充值";
	public const string Plaza_GuiZu_XiangQing="大厅-VIP-详情";
	public const string Plaza_GuiZu_LingQu="大厅-VIP-领取";
	public const string Plaza_GuiZu_RightLeft="大厅-VIP-左右";

	public const string Plaza_TeHuiLiBao_Show="大厅-特惠礼包-显示";
	public const string Plaza_TeHuiLiBao_RightLeft="大厅-特惠礼包-左右";
	public const string Plaza_TeHuiLiBao_Pay="大厅-特惠礼包-购买";
	public const string Plaza_TeHuiLiBao_PayOrder="大厅-特惠礼包-下单";
	public const string Plaza_TeHuiLiBao_PaySuc="大厅-特惠礼包-支付成功";

	public const string Plaza_ZhiShengLiBao_Show="大厅-直升礼包-显示";
	public const string Plaza_ZhiShengLiBao_Pay="大厅-直升礼包-购买";
	public const string Plaza_ZhiShengLiBao_PayOrder="大厅-直升礼包-下单";
	public const string Plaza_ZhiShengLiBao_PaySuc="大厅-直升礼包-支付成功";

	public const string Plaza_HuaFeiDuiHuan_Show="大厅-话费兑换-显示";
	public const string Plaza_HuaFeiDuiHuan_DuiHuanJiLu="大厅-话费兑换-兑换记录";
	public const string Plaza_HuaFeiDuiHuan_DuiHuanXiangQing="大厅-直升礼包-兑换详情";

	public const string Plaza_ShangCheng_Show="大厅-商城-显示";
	public const string Plaza_ShangCheng_Diamond="大厅-商城-云钻";
	public const string Plaza_ShangCheng_Gold="大厅-商城-鱼币";
	public const string Plaza_ShangCheng_Prop="大厅-商城-道具";
	public const string Plaza_ShangCheng_PayOrder="大厅-商城-下单";
	public const string Plaza_ShangCheng_PaySuc="大厅-商城-支付成功";

	/// <summary>
	/// Shop prefixes. The caller appends the chosen item so that each gold, diamond or prop
	/// purchase is reported under its own name.
	/// </summary>
	public const string Plaza_ShangCheng_PayGold="大厅-商城-鱼币-";
	public const string Plaza_ShangCheng_PayDiamond="大厅-商城-云钻-";
	public const string Plaza_ShangCheng_BuyProp="大厅-商城-道具-";

	public const string Plaza_Friend_Show="大厅-好友-显示";
	public const string Plaza_Friend_SendGold="大厅-好友-送鱼币";
	/// <summary>
	/// Unlike Plaza_Friend_SendGold above it, this ends in a hyphen and expects a suffix through
	/// Record(TAG, add).
	/// </summary>
	public const string Plaza_Friend_SendYuLei="大厅-好友-送鱼雷-";

	public const string Plaza_Package_Show="大厅-背包-显示";
	public const string Plaza_Package_Vip="大厅-背包-vip";
	public const string Plaza_Package_YueKa="大厅-背包-月卡";
	public const string Plaza_Package_YueKaTip="大厅-背包-月卡提示";
	public const string Plaza_Package_GoldAdd="大厅-背包-加鱼币";
	public const string Plaza_Package_DiamondAdd="大厅-背包-加云钻";
	/// <summary>
	/// Backpack prefixes. Viewing, buying, gifting and selling a prop each take the prop as a
	/// suffix, so every item gets its own event per action.
	/// </summary>
	public const string Plaza_Package_Prop ="大厅-背包-道具-";
	public const string Plaza_Package_PropBuy="大厅-背包-道具-购买-";
	public const string Plaza_Package_PropSend="大厅-背包-赠送-";
	public const string Plaza_Package_PropSale="大厅-背包-出售-";

	public const string Plaza_TipActivity_Left = "大厅-活动提醒-左";
	public const string Plaza_TipActivity_Right = "大厅-活动提醒-右";
	public const string Plaza_TipActivity_RuiGou = "大厅-活动提醒-瑞狗";
	public const string Plaza_TipActivity_YuanXiao = "大厅-活动提醒-元宵";

	#endregion
	#region 游戏 event
	/// <summary>
	/// In-game main-screen controls. Strings here begin with the game segment, so they are reported
	/// apart from lobby buttons with similar names such as adding gold or diamonds.
	/// </summary>
	public const string Game_Main_AutoFire = "游戏-主界面-自动开炮";
	public const string Game_Main_Chat = "游戏-主界面-聊天";
	public const string Game_Main_ZhaoHuan = "游戏-主界面-召唤";
	public const string Game_Main_YuLei = "游戏-主界面-鱼雷";
	public const string Game_Main_JieSuoPao = "游戏-主界面-解锁炮";
	public const string Game_Main_JieSuoInfo = "游戏-主界面-解锁炮信息";
	public const string Game_Main_ShowPerson = "游戏-主界面-个人信息";
	public const string Game_Main_GoldAdd = "游戏-主界面-加鱼币";
	public const string Game_Main_DiamondAdd = "游戏-主界面-加钻石";
	public const string Game_Main_CannonAdd = "游戏-主界面-加炮";
	public const string Game_Main_CannonDown = "游戏-主界面-减炮";
	public const string Game_Main_VipPlus = "游戏-主界面-VipPlus";
	public const string Game_Main_ShangCheng = "游戏-主界面-商城";
	public const string Game_Main_Online = "游戏-主界面-在线";
	public const string Game_Main_AddFriend = "游戏-主界面-加好友";
	public const string Game_Main_ChangeCannon = "游戏-主界面-切炮";
	public const string Game_Main_SmallGame = "游戏-主界面-小游戏";
	public const string Game_Main_ChouJiangBtn = "游戏-主界面-抽奖按钮";
	public const string Game_Main_ChouJiang = "游戏-主界面-抽奖";
	/// <summary>
	/// The numbered constants follow the tier order written in their strings, from the newcomer
	/// draw up to the platinum draw.
	/// </summary>
	public const string Game_ChouJiang_TuJian = "游戏-主界面-抽奖-图鉴";
	public const string Game_ChouJiang1 = "游戏-主界面-抽奖-新手抽奖";
	public const string Game_ChouJiang2 = "游戏-主界面-抽奖-普通抽奖";
	public const string Game_ChouJiang3 = "游戏-主界面-抽奖-青铜抽奖";
	public const string Game_ChouJiang4 = "游戏-主界面-抽奖-白银抽奖";
	public const string Game_ChouJiang5 = "游戏-主界面-抽奖-黄金抽奖";
	public const string Game_ChouJiang6 = "游戏-主界面-抽奖-白金抽奖";

	/// <summary>
	/// Prefix: the caller appends the VipPlus option that was picked.
	/// </summary>
	public const string Game_VipPlus_Choose="游戏-VipPlus-";

	public const string Game_Chat_Emoticon="游戏-聊天-表情-";
	public const string Game_Chat_Phrases="游戏-聊天-短语-";

	public const string Game_Prop_Use="游戏-道具-使用-";
	public const string Game_Prop_AutoUse="游戏-道具-自动-";

	public const string Game_Menu_Show="游戏-菜单-显示";
	public const string Game_Menu_Pay="游戏-菜单-充值";
	public const string Game_Menu_YuZhong="游戏-菜单-鱼种";
	public const string Game_Menu_Set="游戏-菜单-设置";
	public const string Game_Menu_Return="游戏-菜单-返回";

	public const string Game_ChangeCannon_Change="游戏-切炮-vip";
	public const string Game_ChangeCannon_Pay="游戏-切炮-商城";

	/// <summary>
	/// Both are prefixes. The suffix carries the chosen torpedo rate or the torpedo used.
	/// </summary>
	public const string Game_YuLei_Rate="游戏-鱼雷-倍率-";
	public const string Game_YuLei_Use="游戏-鱼雷-使用-";

	public const string Game_Share_Show = "游戏-分享-显示";
	public const string Game_Share_Friend = "游戏-分享-好友";
	public const string Game_Share_Pyq = "游戏-分享-朋友圈";
	public const string Game_Share_GiveUp = "游戏-分享-放弃";
	public const string Game_Share_Suc = "游戏-分享-成功";
	#endregion

	/// <summary>
	/// Builds the event name by plain concatenation, with no separator added. This is why prefix
	/// constants carry their own trailing hyphen.
	/// </summary>
	public static void Record(string TAG,string add)
	{
		// The flag is read on every call, so switching it off at runtime stops reporting from the
		// next call onward.
		if(!Constant.s_bOpenDataeyeStatistic )
			return;
		// If add is null, C# concatenation treats it as empty, so only TAG is reported.
		DCEvent.onEvent(TAG+add);
	}
	/// <summary>
	/// Overload for constants that are already complete event names and need no suffix.
	/// </summary>
	public static void Record(string TAG){
		if (!Constant.s_bOpenDataeyeStatistic)
			return;
		DCEvent.onEvent(TAG);
	}
}
