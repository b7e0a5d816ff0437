/**   
 * @file     GameInfoResult.cs
 * @brief    
 * @date     2015/03/07
 */

using UnityEngine;
using System;

/// <summary>
/// An ID paired with an integer value; XSKData carries an array of these.
/// </summary>
public class XSKDataItem
{
    public int ID;
    public int Value;
}
/// <summary>
/// A Result code and Message plus an array of XSKDataItem entries; Data stays null unless something
/// fills it.
/// </summary>
public class XSKData
{
    public int Result;
    public string Message;
    public XSKDataItem[] Data;
}

/// <summary>
/// A Result code and Message with the order number kept as a string.
/// </summary>
public class RequestPayResult
{
    public int Result;
    public string OrderNum;
    public string Message;
}

/// <summary>
/// isCheck is a string rather than a bool, so callers compare its text.
/// </summary>
public class IsCheckResult
{
    public int Result;
    public string Message;
    public string isCheck;
}

/// <summary>
/// Version, IsforceUpdate and URL are all strings, so any numeric or boolean reading of them is
/// left to the caller.
/// </summary>
public class IsCheckGameUpdate
{
    public int Result;
    public string Message;
    public string Version;
    public string IsforceUpdate;
    public string URL;
    public string ContentDescription;
}

public class RequestALiOrderResult
{
    public int Result;
    public string Message;
}
/// <summary>
/// Apart from Result, every field is a string, including timestamp, so each value keeps its exact
/// text.
/// </summary>
public class RequestWXOrderResult
{
    public int Result;
    public string Message;
    public string appid;
    public string partnerid;
    public string prepayid;
    public string timestamp;
    public string noncestr;
    public string package;
    public string sign;
}

public class YueKaItem
{
    public int nId;		//月卡ID
    public int nPrice;	//月卡价格
}

/// <summary>
/// UserCenterLoginResult and WebWXLoginResult have identical fields but are separate types.
/// </summary>
public class UserCenterLoginResult
{
    public int Result;
    public string Accounts;
    public string Password;
    public string Message;
}

public class WebWXLoginResult
{
    public int Result;
    public string Accounts;
    public string Password;
    public string Message;
}

/// <summary>
/// ShareID is the only integer besides Result; all share text and links are strings.
/// </summary>
public class WebShareGameResult
{
    public int Result;
    public string Message;
    public string ShareTitle;
    public string ShareURL;
    public string ShareDescribe;
    public string ShareInviteTop;
    public string Shareimg;
    public int ShareID;
}

/// <summary>
/// Display data for one VIP level. Both string arrays start empty rather than null, and bUseVipPlus
/// defaults to true.
/// </summary>
public class ClVIPDescribeInfo
{
    public uint nVipLevel;

    public uint nVipPlus;

    public uint nAwardOneTimeGold;

    public uint nAwardOneTimeDiamond;

    public uint nReliefGold;

    public uint nTeQuanCount;
    public string[] sTeQuanDescribe = new string[] { };

    public string[] sSendYuLeiDescribe = new string[] { };

    public bool bUseVipPlus = true;

    public ClVIPDescribeInfo()
    {
    }

    /// <summary>
    /// Copies the numeric fields from the native struct, splits its byte buffers with DataConvert,
    /// and turns each piece into a string with color markup filtered out.
    /// </summary>
    public ClVIPDescribeInfo(GlobalDef.tagVIPDescribeInfo vipDescribeInfo)
    {
        nVipLevel = vipDescribeInfo.nVipLevel;

        nVipPlus = vipDescribeInfo.nVipPlus;

        nReliefGold = vipDescribeInfo.nReliefGold;
        nAwardOneTimeGold = vipDescribeInfo.nAwardOneTimeGold;
        nAwardOneTimeDiamond = vipDescribeInfo.nAwardOneTimeDiamond;

        nTeQuanCount = vipDescribeInfo.nTeQuanCount;
        // The array is sized by nTeQuanCount, but the loop also stops at the number of split
        // entries, so slots past that stay null. A count of 0 gives an empty array.
        sTeQuanDescribe = new string[nTeQuanCount];
        var teQuanDescribeList = DataConvert.OneToArrayList<byte>(vipDescribeInfo.szTeQuanDescribe, 128);
        for (int index = 0; index < nTeQuanCount && index < teQuanDescribeList.Count; index++)
        {
            sTeQuanDescribe[index] = DataConvert.FilterColorMsg(DataConvert.ByteToString(teQuanDescribeList[index], true));
        }

        // This list always has five slots, filled the same way as the privilege list; missing
        // entries stay null.
        sSendYuLeiDescribe = new string[5];
        var SendYuLeiDescribeList = DataConvert.OneToArrayList<byte>(vipDescribeInfo.szSendYuLeiDescribe, 128);
        for (int index = 0; index < 5 && index < SendYuLeiDescribeList.Count; index++)
        {
            sSendYuLeiDescribe[index] = DataConvert.FilterColorMsg(DataConvert.ByteToString(SendYuLeiDescribeList[index], true));
        }
    }

    /// <summary>
    /// Replaces the privilege list with fixed text for VIP levels 1 to 7 and sets nTeQuanCount to
    /// its length; any other level leaves both unchanged. The rich-text color tags embed nVipPlus,
    /// so it must be set first.
    /// </summary>
    void SetOfficial()
    {
        switch (nVipLevel)
        {
            case 1:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x2倍</color>", "特权3：每日签到奖励<color=#FFFF00>x2倍</color>", "特权4：捕鱼经验提高1%", "特权5：开启<color=#FFFF00>x"+nVipPlus+"</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
            	break;
            case 2:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x3倍</color>", "特权3：每日签到奖励<color=#FFFF00>x2倍</color>", "特权4：在线奖励<color=#FFFF00>x2倍</color>", "特权5：捕鱼经验提高3%", "特权6：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
            case 3:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：开启号角功能", "特权3：单次可领取救济金<color=#FFFF00>x4倍</color>", "特权4：每日签到奖励<color=#FFFF00>x3倍</color>", "特权5：在线奖励<color=#FFFF00>x2倍</color>", "特权6：捕鱼经验提高5%", "特权7：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
            case 4:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x5倍</color>", "特权3：每日签到奖励<color=#FFFF00>x3倍</color>", "特权4：在线奖励<color=#FFFF00>x2倍</color>", "特权5：捕鱼经验提高8%", "特权6：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
            case 5:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x6倍</color>", "特权3：每日签到奖励<color=#FFFF00>x4倍</color>", "特权4：在线奖励<color=#FFFF00>x2倍</color>", "特权5：每日首次登录鱼币补足<color=#FFFF00>20</color>万", "特权6：捕鱼概率小幅提升", "特权7：捕鱼经验提高10%", "特权8：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
            case 6:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x8倍</color>", "特权3：每日签到奖励<color=#FFFF00>x4倍</color>", "特权4：在线奖励<color=#FFFF00>x3倍</color>", "特权5：每日首次登录鱼币补足<color=#FFFF00>30</color>万", "特权6：捕鱼概率中幅提升", "特权7：捕鱼经验提高15%", "特权8：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
            case 7:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x10倍</color>", "特权3：每日签到奖励<color=#FFFF00>x5倍</color>", "特权4：在线奖励<color=#FFFF00>x3倍</color>", "特权5：每日首次登录鱼币补足<color=#FFFF00>50</color>万", "特权6：捕鱼概率大幅提升", "特权7：捕鱼经验提高18%", "特权8：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
        }
    }
    /// <summary>
    /// Same shape as SetOfficial with different lists at some levels. Level 3 has six entries here
    /// and seven there; level 5 has nine here and eight there.
    /// </summary>
    void SetIntranetTest()
    {
        switch (nVipLevel)
        {
            case 1:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x2倍</color>", "特权3：每日签到奖励<color=#FFFF00>x2倍</color>", "特权4：捕鱼经验提高1%", "特权5：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
            case 2:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x3倍</color>", "特权3：每日签到奖励<color=#FFFF00>x2倍</color>", "特权4：在线奖励<color=#FFFF00>x2倍</color>", "特权5：捕鱼经验提高3%", "特权6：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
            case 3:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x4倍</color>", "特权3：每日签到奖励<color=#FFFF00>x3倍</color>", "特权4：在线奖励<color=#FFFF00>x2倍</color>", "特权5：捕鱼经验提高5%", "特权6：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
            case 4:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x5倍</color>", "特权3：每日签到奖励<color=#FFFF00>x3倍</color>", "特权4：在线奖励<color=#FFFF00>x2倍</color>", "特权5：捕鱼经验提高8%", "特权6：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
            case 5:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：开启号角功能", "特权3：单次可领取救济金<color=#FFFF00>x6倍</color>", "特权4：每日签到奖励<color=#FFFF00>x4倍</color>", "特权5：在线奖励<color=#FFFF00>x2倍</color>", "特权6：每日首次登录鱼币补足<color=#FFFF00>20</color>万", "特权7：捕鱼概率小幅提升", "特权8：捕鱼经验提高10%", "特权9：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
            case 6:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x8倍</color>", "特权3：每日签到奖励<color=#FFFF00>x4倍</color>", "特权4：在线奖励<color=#FFFF00>x3倍</color>", "特权5：每日首次登录鱼币补足<color=#FFFF00>30</color>万", "特权6：捕鱼概率中幅提升", "特权7：捕鱼经验提高15%", "特权8：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
            case 7:
                sTeQuanDescribe = new string[] { "特权1：开启赠送功能", "特权2：单次可领取救济金<color=#FFFF00>x10倍</color>", "特权3：每日签到奖励<color=#FFFF00>x5倍</color>", "特权4：在线奖励<color=#FFFF00>x3倍</color>", "特权5：每日首次登录鱼币补足<color=#FFFF00>50</color>万", "特权6：捕鱼概率大幅提升", "特权7：捕鱼经验提高18%", "特权8：开启<color=#FFFF00>x" + nVipPlus + "</color>VIP倍率炮" };
                nTeQuanCount = (uint)sTeQuanDescribe.Length;
                break;
        }
    }
}
/// <summary>
/// Wraps a list of pay entries; Data stays null unless filled.
/// </summary>
public class WebPayList
{
    public System.Collections.Generic.List<WebPayListItem> Data;
}

/// <summary>
/// Payed is kept as a string next to the integer SubType and RMB.
/// </summary>
public class WebPayListItem
{
    public int SubType;
    public int RMB;
    public string Payed;
}

public class WebMeiRiLiBaoPayList
{
    public System.Collections.Generic.List<WebMeiRiLiBaoPayListItem> Data;
}
/// <summary>
/// The same fields as WebPayListItem plus an integer RemTime.
/// </summary>
public class WebMeiRiLiBaoPayListItem
{
    public int SubType;
    public int RMB;
    public int RemTime;
    public string Payed;
}
/// <summary>
/// Every VIP value is held as a string; UserVipResultEx converts them to integers.
/// </summary>
public class UserVipResult
{
    public string VipMonth;
    public string VipTime;
    public string VipOrder;
    public string Vip2;
    public string Vip2Experience;
}

/// <summary>
/// Integer form of UserVipResult. VipTime has a fixed default string that stays when conversion
/// throws before it is assigned.
/// </summary>
public class UserVipResultEx
{
    public int VipMonth;
    public int VipOrder;
    public int Vip2;
    public int Vip2Experience;
    public string VipTime = "1900-1-1 0:0:0";
    public UserVipResultEx()
    {
    }

    /// <summary>
    /// Copies VipTime first, then parses the fields in order. int.Parse throws on null or
    /// non-numeric text, and the catch keeps whatever was already assigned. With VipOrder "abc",
    /// VipMonth is set while VipOrder, Vip2 and Vip2Experience stay 0; a null argument leaves every
    /// default.
    /// </summary>
    public UserVipResultEx(UserVipResult userVipResult)
    {
        try
        {
            VipTime = userVipResult.VipTime;
            VipMonth = int.Parse(userVipResult.VipMonth);
            VipOrder = int.Parse(userVipResult.VipOrder);
            Vip2 = int.Parse(userVipResult.Vip2);
            Vip2Experience = int.Parse(userVipResult.Vip2Experience);
        }catch(Exception)
        {
        }
    }
}

/// <summary>
/// The fields default to empty strings rather than null.
/// </summary>
public class WebViewMsgActivity
{
    public string cmd = string.Empty;
    public string subcmd = string.Empty;
    public string actid = string.Empty;
}

/// <summary>
/// The same command pair as WebViewMsgActivity, with a body string in place of actid.
/// </summary>
public class WebViewMsg
{
    public string cmd = string.Empty;
    public string subcmd = string.Empty;
    public string body = string.Empty;
}

/// <summary>
/// Every purchase value, including the pay subtype, is an integer.
/// </summary>
public class WebViewMsgBuyBody
{
    public int propid;
    public int productid;
    public int price;
    public int amount;
    public int subpaytype;
}


public class RequestNormalRegister
{
    public int Result;
    public string Message;
}

/// <summary>
/// IsCertification is an integer, held alongside the ID card and name strings.
/// </summary>
public class IsShiMingRenZheng
{
    public int Result;
    public string Message;
    public int IsCertification;
    public string IdCard;
    public string RealName;
}

/// <summary>
/// Unlike IsShiMingRenZheng, this type holds only integer status fields besides Message.
/// </summary>
public class IsRealName
{
    public int Result;
    public string Message;
    public int IsCertification;
    public int ReceiveJB;
    public int IsForce;
}


public class IsBangDingShouJi
{
    public int Result;
    public string Message;
    public int IsSetProtect; //是否设置密保
    public string Question1;
    public string Question2;
    public int IsPhoneBind;	//是否手机绑定
    public string Phone;
}

public class ShiMingRenZhengResult
{
    public int Result;
    public string Message;
}
public class BangDingShouJiResult
{
    public int Result;
    public string Message;
}

/// <summary>
/// Adds an integer Seconds to the usual Result and Message pair.
/// </summary>
public class GetYZMResult
{
    public int Result;
    public string Message;
    public int Seconds;
}
