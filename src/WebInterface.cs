/*
 * Sends the game's HTTP requests to one web service and hands each reply to caller callbacks,
 * either as raw text or as a parsed result object. Most public methods follow the same steps. They
 * build the request fields and, in most cases, an MD5 "sign" over a fixed concatenation of those
 * fields ending with Constant.s_sGameKey. Then they create a WWW POST and start a coroutine
 * (RequestUrl, or SuccessUrl for registration) that waits, disposes the WWW and calls exactly one
 * callback. Some methods post plain WWWForm fields; others put the action in the URL and post a
 * DES-encrypted query string as raw bytes. The pay flows chain two requests: a payrequest reply
 * with Result 10000 leads to an order request whose reply opens a native SDKFunction pay call.
 * Awake and Start must run first, and user-scoped requests read GlobalUnits.s_gUserData at call
 * time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has to live on an active GameObject, because every request runs as a coroutine started with
/// StartCoroutine on this component; callers reach it through the static instance.
/// </summary>
public class WebInterface : MonoBehaviour
{
    private const String TAG = "WebInterface-> ";
    /// <summary>
    /// Set by the first component to run Awake. A later copy leaves it pointing at the first, so
    /// all requests run on that first object.
    /// </summary>
    public static WebInterface instance;

    /** 支付相关服务接口 */
    private String m_sFinalUrl = string.Empty;

    /// <summary>
    /// Gate checked by both RequestPay overloads and by RequestWXPay. It stays false until Start
    /// runs, so those calls made earlier fail at once through AcFailCallBack. RequestQuDaoPay,
    /// RequestALiOrder and RequestWXOrder do not check it.
    /// </summary>
    private bool m_bEnablePay;

    /* 支付类型 */
    public enum EmPayType
    {
        /// <summary>
        /// Each value is posted as its int in the PayType or paytype field and folded into signs,
        /// so the numbers must stay as they are. GetShangChengData forces QUDAO when
        /// Constant.s_nQudaoVersion is 1.
        /// </summary>
        ALI = 17,
        APPSTORE = 18,
        WX = 29,
        QUDAO = 9999
    }

    /// <summary>
    /// GetShangChengData casts this to int for subpaytype. The implicit values DIAMOND = 0 and GOLD
    /// = 1 therefore line up with the same two values in EmSubPayType.
    /// </summary>
    public enum EmSCGoodsType
    {
        DIAMOND,
        GOLD
    }

    /// <summary>
    /// The pay methods take the sub type as a plain int (nSubPayType), so these values only matter
    /// as the numbers the callers pass in.
    /// </summary>
    public enum EmSubPayType
    {
        DIAMOND=0,
        GOLD=1,
        CZXG=2,
        YUEKA=3,
        TEHUI=4,
        MEIRILIBAO=5,
        NONE=1000
    }

    /// <summary>
    /// Cast to int for the plat field and for the ShareGame sign. Members take implicit values from
    /// WB_XL = 0 through WHATSAPP = 26, so inserting or reordering one renumbers every later
    /// member, while OTHER stays fixed at 999.
    /// </summary>
    public enum EmSharePlat
    {
        WB_XL,    // 微博-新浪
        WX_HY,    // 微信-好友
        WX_PYQ,   // 微信-朋友圈
        WX_SC,    // 微信-收藏
        QQ_HY,    // QQ-好友
        QQ_KJ,    // QQ-空间
        WB_TX,    // 微博-腾讯
        ZFB_LT,   // 支付宝
        YX_LT,    // 易信
        YX_PYQ,   // 易信-朋友圈
        YX_SC,    // 易信-收藏
        DDC_LT,   // 点点虫
        DDC_DT,   // 点点虫-动态
        MESSAGE,  // 信息
        MAIL,     // 邮件
        RENREN,   // 人人
        FACEBOOK, // FaceBook
        TWITTER,  // Twitter
        DOUBAN,   // 豆瓣
        KAKAOTALK,// KakaoTalk
        PINTERES,
        LINE,     // LINE
        LINGYING, // 领英
        FLICKR,   // Flicker
        TUMBLR,   // Tumblr
        INSTAGRAM,// instagram
        WHATSAPP, // 即时通讯
        OTHER = 999
    } //分享平台

    /// <summary>
    /// Keeps only the first instance. A second component returns early, stays alive, and is never
    /// reachable through instance.
    /// </summary>
    void Awake()
    {
        if (instance != null)
            return;

        instance = this;
    }

    /// <summary>
    /// Copies Constant.WebUrl once into m_sFinalUrl, which every request except MakeNormalRegist
    /// uses as its base. It also enables payments, so this must run before any request or pay call.
    /// </summary>
    void Start()
    {
        m_sFinalUrl = Constant.WebUrl;

        m_bEnablePay = true;
    }


    /// <summary>
    /// 刷新最终Url
    /// </summary>
    public void RefreshFinalUrl()
    {
        // Needed whenever Constant.WebUrl changes after Start, because requests read the copy made
        // in Start rather than the live constant.
        m_sFinalUrl = Constant.WebUrl;
    }

    /// <summary>
    /// 获取商城物品数据
    /// </summary>
    public void GetShangChengData(EmSCGoodsType emSCGoodsType, EmPayType emPayType, Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        // Overrides the caller's choice. With s_nQudaoVersion equal to 1, a request made for ALI
        // goes out with paytype 9999.
        if (Constant.s_nQudaoVersion == 1)
        { emPayType = EmPayType.QUDAO; Debug.Log("emPayType::" + emPayType); }
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        WWWForm form = new WWWForm();
        form.AddField("action", "getpayitem");
        // Posted as the enum's int; for example, WX becomes 29.
        form.AddField("paytype", (int)emPayType);
        form.AddField("gameid", 688);
        // Posted as the goods type's int, so GOLD sends 1.
        form.AddField("subpaytype", (int)emSCGoodsType);

        // The raw reply text goes straight to AcSucCallBack. Unlike the pay requests, this does
        // not parse the reply or check Result.
        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), form), AcSucCallBack, AcFailCallBack));
    }
    /// <summary>
    /// 兑换寻事客
    /// </summary>
    public void ExchangeXsk(string sCardId, string sPwd, string sUserId,
                          Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        // The sign is the MD5 of the three values joined without separators, followed by the game
        // key. For example, card "A1", password "p" and user "7" hash the text "A1p7" plus the
        // key.
        String sSign = MD5Help.GetMD5Code1(sCardId + sPwd + sUserId + Constant.s_sGameKey);

        WWWForm form = new WWWForm();
        form.AddField("action", "cardpay");
        form.AddField("cardid", sCardId);
        form.AddField("password", sPwd);
        form.AddField("userid", sUserId);
        form.AddField("sign", sSign);

        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), form), AcSucCallBack, AcFailCallBack));
    }


    /// <summary>
    /// 请求支付订单（Description:描述当前购买产品信息）
    /// </summary>
    public void RequestPay(int nUserId, int nEmPayType, int nRmb, int nProID, int nSubPayType, string sAppKey,
        Action<RequestPayResult> AcSucCallBack, Action<String> AcFailCallBack)
    {
        // Fails synchronously, before any request is built, while payments are disabled, which
        // holds until Start has run.
        if (!m_bEnablePay)
        {
            AcFailCallBack("当前无法使用支付功能！");
            return;
        }
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        // Because the chain starts with nUserId.ToString(), every + is string concatenation; if
        // the int were used instead, the first ints would be summed. Example: user 5, type 17, 6
        // rmb and product 688 give "5176688" followed by the key.
        String sSign = MD5Help.GetMD5Code1(nUserId.ToString() + nEmPayType + nRmb + nProID + sAppKey);

        WWWForm form = new WWWForm();
        form.AddField("action", "payrequest");
        form.AddField("UserID", nUserId);
        form.AddField("PayType", nEmPayType);
        form.AddField("Rmb", nRmb);
        form.AddField("ProID", nProID);
        form.AddField("sign", sSign);
        form.AddField("subpaytype", nSubPayType);

        // The success wrapper parses the reply into RequestPayResult and accepts only Result
        // 10000. Both callbacks are invoked without null checks, so callers must pass both.
        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), form), delegate(String sResult)
        {
            RequestPayResult tempResult = new RequestPayResult();
            if (ReadJson.ReadObj(sResult, ref tempResult))
            {
                // Any other Result passes the server's Message to AcFailCallBack, so callers see
                // the server text rather than a fixed message.
                if (tempResult.Result == 10000)
                    AcSucCallBack(tempResult);
                else
                    AcFailCallBack(tempResult.Message);
            }
            else
            {
                AcFailCallBack("数据解析失败，请检查网络连接或稍后再试！");
            }
        }, delegate(String sResult)
        {
            // Receives only RequestUrl's fixed failure text and replaces it with the same fixed
            // message, so transport details never reach the caller.
            AcFailCallBack("请求数据失败，请检查网络连接或稍后再试！");
        }));
    }
    /// <summary>
    /// 请求支付订单(重载，金额与商品类型指定)
    /// </summary>
    public void RequestPay(int nUserId, int nRmb, int nSubPayType, Action<String> AcFailCallBack)
    {
        if (!m_bEnablePay)
        {
            AcFailCallBack("当前无法使用支付功能！");
            return;
        }
        // Pay type and product are fixed here. The caller supplies only the user, the amount, the
        // sub type and the failure callback.
        EmPayType nPayType = EmPayType.ALI;
        int nProID = 688;
        string sAppKey = Constant.s_sGameKey;

        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        // Same sign layout as the other payrequest calls, with the type taken from the enum. For
        // user 5 and 6 rmb, the text is "5" + "17" + "6" + "688" + key.
        String sSign = MD5Help.GetMD5Code1(nUserId.ToString() + (int)nPayType + nRmb + nProID + sAppKey);

        WWWForm form = new WWWForm();
        form.AddField("action", "payrequest");
        form.AddField("UserID", nUserId);
        form.AddField("PayType", (int)nPayType);
        form.AddField("Rmb", nRmb);
        form.AddField("ProID", nProID);
        form.AddField("sign", sSign);
        form.AddField("subpaytype", nSubPayType);

        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), form), delegate(String sResult)
        {
            RequestPayResult tempResult = new RequestPayResult();
            if (ReadJson.ReadObj(sResult, ref tempResult))
            {
                // On Result 10000 the server's OrderNum and the same nRmb go to RequestALiOrder.
                // There is no success callback; the flow ends in the native pay call.
                if (tempResult.Result == 10000)
                    RequestALiOrder(tempResult.OrderNum,nRmb, AcFailCallBack);
                else
                    AcFailCallBack(tempResult.Message);
            }
            else
            {
                AcFailCallBack("数据解析失败，请检查网络连接或稍后再试！");
            }
        }, delegate(String sResult)
        {
            // Transport failure ends the chain here with the fixed message.
            AcFailCallBack("请求数据失败，请检查网络连接或稍后再试！");
        }));
    }

    /// <summary>
    /// 拉起支付宝支付
    /// </summary>
    public void RequestALiOrder(String sOrderID, int nTotalFee, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        WWWForm form = new WWWForm();
        form.AddField("action", "alipaymaketrade");
        // The order number comes from the preceding payrequest reply.
        form.AddField("OrderID", sOrderID);
        form.AddField("subject", "快乐渔夫");
        form.AddField("body", "快乐渔夫");
        // total_fee is the amount passed through unchanged from RequestPay.
        form.AddField("total_fee", nTotalFee);

        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), form), delegate(String sResult)
        {
            // No sign is sent with this request; the reply is parsed into RequestALiOrderResult
            // and only Result 10000 proceeds.
            RequestALiOrderResult tempResult = new RequestALiOrderResult();
            if (ReadJson.ReadObj(sResult, ref tempResult))
            {
                if (tempResult.Result == 10000)
                {
                    // Android calls AN_Start_AliPay; any other platform, the editor included,
                    // takes the IOS_Start_AliPay branch. In both cases the reply's Message text is
                    // what is handed to the SDK.
                    if (Application.platform == RuntimePlatform.Android)
                        SDKFunction.instance.AN_Start_AliPay(tempResult.Message);
                    else
                        SDKFunction.instance.IOS_Start_AliPay(tempResult.Message);
                }
                else
                    AcFailCallBack(tempResult.Message);
            }
            else
            {
                AcFailCallBack("数据解析失败，请检查网络连接或稍后再试！");
            }
        }, delegate(String sResult)
        {
            AcFailCallBack("请求数据失败，请检查网络连接或稍后再试！");
        }));
    }

    /// <summary>
    /// 请求微信支付订单
    /// </summary>
    public void RequestWXPay(int nUserId, int nRmb, int nSubPayType, Action<String> AcFailCallBack)
    {
        if (!m_bEnablePay)
        {
            AcFailCallBack("当前无法使用支付功能！");
            return;
        }
        // 暂时固定不变
        EmPayType nPayType = EmPayType.WX;
        // Product id fixed at 688, the same value the other pay paths use.
        int nProID = 688;

        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        // Mirrors the ALI payrequest sign with type 29. For user 5 and 6 rmb, the text is "5" +
        // "29" + "6" + "688" + key.
        String sSign = MD5Help.GetMD5Code1(nUserId.ToString() + (int)nPayType + nRmb + nProID + Constant.s_sGameKey);

        WWWForm form = new WWWForm();
        form.AddField("action", "payrequest");
        form.AddField("UserID", nUserId);
        form.AddField("PayType", (int)nPayType);
        form.AddField("Rmb", nRmb);
        form.AddField("ProID", nProID);
        form.AddField("sign", sSign);
        form.AddField("subpaytype", nSubPayType);

        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), form), delegate(String sResult)
        {
            RequestPayResult tempResult = new RequestPayResult();
            if (ReadJson.ReadObj(sResult, ref tempResult))
            {
                // On Result 10000 the order number and the same amount continue to RequestWXOrder;
                // no success callback exists on this path either.
                if (tempResult.Result == 10000)
                    RequestWXOrder(tempResult.OrderNum,nRmb, AcFailCallBack);
                else
                    AcFailCallBack(tempResult.Message);
            }
            else
            {
                AcFailCallBack("数据解析失败，请检查网络连接或稍后再试！");
            }
        }, delegate(String sResult)
        {
            AcFailCallBack("请求数据失败，请检查网络连接或稍后再试！");
        }));
    }
    /// <summary>
    /// 拉起微信支付
    /// </summary>
    public void RequestWXOrder(String sOrderID, int nTotalFee, Action<String> AcFailCallBack)
    {
        // Game id is fixed at 688 and is used both in the sign and in the gameid field.
        int nGameId = 688;
        string sAppKey = Constant.s_sGameKey;
        // The int nGameId comes first, but adding the string sOrderID turns the rest into string
        // concatenation: "688" + order + fee + user id + key. The user id is read from
        // GlobalUnits.s_gUserData at call time.
        String sSign = MD5Help.GetMD5Code1(nGameId + sOrderID + nTotalFee + GlobalUnits.s_gUserData.dwUserID + sAppKey);

        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        WWWForm form = new WWWForm();
        form.AddField("action", "wxpayrequestnew");
        form.AddField("gameid", nGameId);
        form.AddField("ordernum", sOrderID);
        form.AddField("rmb", nTotalFee);
        // Posted as an int, while the sign uses dwUserID's own text; the two agree as long as the
        // value fits in an int.
        form.AddField("userid", (int)GlobalUnits.s_gUserData.dwUserID);
        form.AddField("sign", sSign);

        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), form), delegate(String sResult)
        {
            // The reply is parsed into RequestWXOrderResult, whose fields feed the native pay call
            // one by one.
            RequestWXOrderResult tempResult = new RequestWXOrderResult();
            if (ReadJson.ReadObj(sResult, ref tempResult))
            {
                if (tempResult.Result == 10000)
                {
                    // Only Android and iPhone players open the native pay call. On any other
                    // platform a Result 10000 reply reaches neither the SDK nor either callback.
                    if (Application.platform == RuntimePlatform.Android)
                        SDKFunction.instance.AN_WX_Pay(tempResult.appid,
                                                tempResult.partnerid,
                                                tempResult.prepayid,
                                                tempResult.timestamp,
                                                tempResult.noncestr,
                                                tempResult.package,
                                                tempResult.sign);
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                        SDKFunction.instance.IOS_WX_Pay(tempResult.appid,
                                                tempResult.partnerid,
                                                tempResult.prepayid,
                                                tempResult.timestamp,
                                                tempResult.noncestr,
                                                tempResult.package,
                                                tempResult.sign);
                }
                else
                    AcFailCallBack(tempResult.Message);
            }
            else
            {
                AcFailCallBack("数据解析失败，请检查网络连接或稍后再试！");
            }
        }, delegate(String sResult)
        {
            AcFailCallBack("请求数据失败，请检查网络连接或稍后再试！");
        }));
    }

    /// <summary>
    /// Web接口之用户中心登陆
    /// </summary>
    public void UserCenterLogin(string sAccount, string sPwd,
                          Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        // The password is hashed first; that hash, not the plain text, is both signed and posted.
        string sFinalPwd = MD5Help.GetMD5Code1(sPwd);

        // The sign order differs from the form field order: account, machine id, hashed password,
        // siteid, unionid, game key. Reordering these appends changes the resulting sign.
        StringBuilder sbSign = new StringBuilder();
        sbSign.Append(sAccount);
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(sFinalPwd);
        sbSign.Append(Constant.c_nSiteid);
        sbSign.Append(Constant.c_nUnionid);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.GetMD5Code1(sbSign.ToString());

        WWWForm form = new WWWForm();
        form.AddField("action", "login");
        form.AddField("accounts", sAccount);
        form.AddField("password", sFinalPwd);
        form.AddField("unionid", Constant.c_nUnionid);
        form.AddField("siteid", Constant.c_nSiteid);
        form.AddField("machineid", SDKConstant.s_sUniqueIdentifier);
        form.AddField("sign", sSign);

        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), form), AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// Web接口之微信登录
    /// </summary>
    /// <param name="sAccessToken">临时Code</param>
    /// <param name="sOpenid">微信OpenID</param>
    /// <param name="AcFailCallBack">失败回调</param>
    public void WX_Login(string sAccessToken, string sOpenid, Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        // The literal 688 sits between the code and the openid in the sign: code + "688" + openid
        // + siteid + unionid + key.
        StringBuilder sbSign = new StringBuilder();
        sbSign.Append(sAccessToken);
        sbSign.Append(688);
        sbSign.Append(sOpenid);
        sbSign.Append(Constant.c_nSiteid);
        sbSign.Append(Constant.c_nUnionid);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.GetMD5Code1(sbSign.ToString());

        WWWForm form = new WWWForm();
        form.AddField("action", "wxloginex");
        // The sAccessToken argument is posted under the name "code".
        form.AddField("code", sAccessToken);
        form.AddField("gameid", 688);
        form.AddField("openid", sOpenid);
        form.AddField("siteid", Constant.c_nSiteid);
        form.AddField("unionid", Constant.c_nUnionid);
        form.AddField("sign", sSign);

        WWW www = new WWW(sFinalUrl.ToString(), form);

        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// Web接口之获取VIP信息
    /// </summary>
    public void GetUserVip(string sUserID, Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        WWWForm form = new WWWForm();
        form.AddField("action", "getuservip");
        // Sent with only the action and user id; no sign is built for this request.
        form.AddField("userid", sUserID);

        WWW www = new WWW(sFinalUrl.ToString(), form);

        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }
    
    /// <summary>
    /// Web接口之分享游戏
    /// </summary>
    public void ShareGame(EmSharePlat emSharePlat, String sCustom, Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        // One variable feeds both the posted type field and the sign, keeping the two equal.
        int nShareType = 2;

        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        // The action goes into the URL, since the body below is an encrypted string rather than
        // form fields.
        sFinalUrl.Append("action=wxsharegame");

        // The sign covers twelve values in this fixed order, ending with the game key. The field
        // order in sbData differs, so adding or removing a field means editing both lists.
        StringBuilder sbUserPass = new StringBuilder();
        sbUserPass.Append(sCustom);
        sbUserPass.Append(688);
        sbUserPass.Append(SDKConstant.s_sUniqueIdentifier);
        sbUserPass.Append(SDKConstant.s_sOSVersion);
        sbUserPass.Append(GlobalUnits.s_gUserData.szPassWord);
        sbUserPass.Append((int)emSharePlat);
        sbUserPass.Append(Constant.c_nSiteid);
        sbUserPass.Append(nShareType);
        sbUserPass.Append(Constant.c_nUnionid);
        sbUserPass.Append(GlobalUnits.s_gUserData.dwUserID);
        sbUserPass.Append(Application.version);
        sbUserPass.Append(Constant.s_sGameKey);

        String sSign = MD5Help.GetMD5Code1(sbUserPass.ToString());

        // Values are appended unescaped, so a value containing & or = changes how the decrypted
        // query splits; sCustom comes straight from the caller.
        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        sbData.Append("&gameid=" + 688);
        sbData.Append("&unionid=" + Constant.c_nUnionid);
        sbData.Append("&siteid=" + Constant.c_nSiteid);
        sbData.Append("&version=" + Application.version);
        sbData.Append("&osversion=" + SDKConstant.s_sOSVersion);
        sbData.Append("&type=" + nShareType);
        sbData.Append("&custom=" + sCustom);
        sbData.Append("&plat=" + (int)emSharePlat);
        sbData.Append("&sign=" + sSign);

        // Encrypts the whole query, sign included, with DES in ECB mode and PKCS7 padding under
        // SDKConstant.DESKEY.
        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);

        // The encrypted string is posted as its UTF-8 bytes through the WWW(url, byte[])
        // constructor, which sends a raw POST body.
        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(),data);

        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }
    /// <summary>
    /// 获取支付状态
    /// </summary>
    public void GetPayList(Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        WWWForm form = new WWWForm();
        // Reads the user id at call time and sends no sign.
        form.AddField("action", "isuserfirstpaynew");
        form.AddField("userid", (int)GlobalUnits.s_gUserData.dwUserID);

        WWW www = new WWW(sFinalUrl.ToString(), form);

        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }
    /// <summary>
    /// 获取每日礼包是否领取
    /// </summary>
    public void GetMeiRiLiBaoPayed(Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        WWWForm form = new WWWForm();
        // Same shape as GetPayList, differing only in the action name.
        form.AddField("action", "isusereverydaypay");
        form.AddField("userid", (int)GlobalUnits.s_gUserData.dwUserID);

        WWW www = new WWW(sFinalUrl.ToString(), form);

        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// Shared completion step for most requests. It waits for the WWW, then calls exactly one of
    /// the two callbacks and disposes the request on both paths.
    /// </summary>
    IEnumerator RequestUrl(WWW www, Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        // Yielding a WWW suspends the coroutine until the request finishes.
        yield return www;

        // Success needs no error, non-empty text and a non-null AcSucCallBack. A good reply with a
        // null success callback falls through to the failure path.
        if (www.isDone && www.error == null && www.text != null && www.text.Length > 0 && AcSucCallBack != null)
        {
            AcSucCallBack(www.text);
            www.Dispose();
            yield break;
        }
        www.Dispose();

        // With a null failure callback, a failed request ends silently.
        if (AcFailCallBack != null)
            AcFailCallBack("请求数据失败，请检查网络连接或稍后再试！");
    }
    /// <summary>
    /// 渠道支付用请求支付订单 
    /// </summary>
    public void RequestQuDaoPay(int nUserId, int nEmPayType, int nRmb, int nProID, int nSubPayType,string sAppKey, 
                                Action<RequestPayResult> AcSucCallBack, Action<String> AcFailCallBack)
    {
        // Builds the same request and does the same parsing as the first RequestPay overload, but
        // without the m_bEnablePay check.
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        // Same concatenation as RequestPay: the user id text, then type, rmb, product and key
        // joined with no separators.
        String sSign = MD5Help.GetMD5Code1(nUserId.ToString() + nEmPayType + nRmb + nProID + sAppKey);

        WWWForm form = new WWWForm();
        form.AddField("action", "payrequest");
        form.AddField("UserID", nUserId);
        form.AddField("PayType", nEmPayType);
        form.AddField("Rmb", nRmb);
        form.AddField("ProID", nProID);
        form.AddField("sign", sSign);
        form.AddField("subpaytype", nSubPayType);

        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), form), delegate(String sResult)
        {
            RequestPayResult tempResult = new RequestPayResult();
            if (ReadJson.ReadObj(sResult, ref tempResult))
            {
                if (tempResult.Result == 10000)
                    AcSucCallBack(tempResult);
                else
                    AcFailCallBack(tempResult.Message);
            }
            else
            {
                AcFailCallBack("数据解析失败，请检查网络连接或稍后再试！");
            }
        }, delegate(String sResult)
        {
            AcFailCallBack("请求数据失败，请检查网络连接或稍后再试！");
        }));
    }

    /// <summary>
    /// 套用方案批量消费付款统计
    /// </summary>
    public void RecordPaySuc(String orderNum, String descript, int price, EmPayType emPayType)
    {
        // Builds the label passed to DCVirtualCurrency.paymentSuccess; only ALI, WX and APPSTORE
        // get label text.
        string sTemp = string.Empty;
        if (emPayType == EmPayType.ALI)
        {
            sTemp = "支付宝";
        }
        else if (emPayType == EmPayType.WX)
        {
            sTemp = "微信";
        }
        else if (emPayType == EmPayType.APPSTORE)
        {
            sTemp = "APPSTORE";
        }

        // Skips reporting for this site id and channel version combination; in that case the label
        // built above goes unused.
        if (Constant.s_nQuDaoSiteid == 99 && Constant.s_nQudaoVersion == 1)
        {
            return;
        }        
        // Reports the amount exactly as given, with the currency fixed to "CNY".
        DCVirtualCurrency.paymentSuccess(orderNum, descript, (int)price, "CNY", sTemp);
    }

    /// <summary>
    /// 获取游戏是否审核中
    /// </summary>
    public void GetGameIsCheck(Action<IsCheckResult> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        // The sign is "688" + s_sApplicationVersion + key, and the same version string is posted
        // as gameversion.
        StringBuilder sbSign = new StringBuilder();

        sbSign.Append(688);
        sbSign.Append(Constant.s_sApplicationVersion);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.GetMD5Code1(sbSign.ToString());

        WWWForm form = new WWWForm();
        form.AddField("action", "gameischeck");
        form.AddField("gameid", 688);
        form.AddField("gameversion", Constant.s_sApplicationVersion);
        form.AddField("sign", sSign);

        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), form), delegate(String sResult)
        {
            IsCheckResult tempResult = new IsCheckResult();
            if (ReadJson.ReadObj(sResult, ref tempResult))
            {
                if (tempResult.Result == 10000)
                    AcSucCallBack(tempResult);
                else
                    AcFailCallBack(tempResult.Message);
            }
            else
            {
                AcFailCallBack("数据解析失败，请检查网络连接或稍后再试！");
            }
        }, delegate(String sResult)
        {
            AcFailCallBack("请求数据失败，请检查网络连接或稍后再试！");
        }));
    }

    /// <summary>
    /// 检测游戏是否需要更新
    /// </summary>
    public void GetGameIsUpdateNew( Action<IsCheckGameUpdate> AcSucCallBack, 
        Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);

        StringBuilder sbSign = new StringBuilder();

        sbSign.Append(688);
        // Signs and posts s_strApplicationVersionNoSite, not s_sApplicationVersion as the other
        // requests do.
        sbSign.Append(Constant.s_strApplicationVersionNoSite);
        sbSign.Append(Constant.c_nSiteid);
        sbSign.Append(Constant.c_nUnionid);
        sbSign.Append(Constant.s_sGameKey);
        String sSign = MD5Help.GetMD5Code1(sbSign.ToString());


        // A plain, unencrypted form-encoded string posted as raw bytes, so here the action sits
        // inside the body rather than in the URL.
        StringBuilder sFormat = new StringBuilder();

        sFormat.Append("action=checkgameupdate");
        sFormat.Append("&gameid=" + 688);
        sFormat.Append("&gameversion=" + Constant.s_strApplicationVersionNoSite);
        sFormat.Append("&siteid=" + Constant.c_nSiteid);
        sFormat.Append("&unionid=" + Constant.c_nUnionid);
        sFormat.Append("&sign=" + sSign);

        // Converted to UTF-8 bytes so it can go through the byte[] WWW constructor together with
        // the header dictionary.
        byte[] data = DataConvert.StringToUtf8Byte(sFormat.ToString());

        // Passed as request headers; only the UserAgent entry is set.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("UserAgent", "Mozilla/5.0 (iPhone; U; CPU like Mac OS X; en)AppleWebKit/420+ (KHTML, like Gecko) Version/3.0 Mobile/1C28 Safari/419.3");


        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), data, dict), delegate(String sResult)
        {
            // Logs the full reply before it is parsed into IsCheckGameUpdate.
            Debug.Log("WebInterface-> sResult:" + sResult);
            IsCheckGameUpdate tempResult = new IsCheckGameUpdate();
            if (ReadJson.ReadObj(sResult, ref tempResult))
            {
                if (tempResult.Result == 10000)
                    AcSucCallBack(tempResult);
                else
                    AcFailCallBack(tempResult.Message);
            }
            else
            {
                AcFailCallBack("数据解析失败，请检查网络连接或稍后再试！");
            }
        }, delegate(String sResult)
        {
            AcFailCallBack("请求数据失败，请检查网络连接或稍后再试！");
        }));
    }

    /// <summary>
    /// 快速注册接口
    /// </summary>
    public void MakeNormalRegist(string sPhoneIMEI, string sAccouts, string sNickName, string sPassword,
                             Action<String> Acsuceess, Action<String> AcFail)
    {
        // The password is hashed before signing and posting, as in UserCenterLogin.
        string sMD5Password = MD5Help.GetMD5Code1(sPassword);

        // The converted nickname, not the raw argument, is both signed and posted.
        string sEncodeNickName = DataConvert.UTF8String(sNickName);

        StringBuilder sFormat = new StringBuilder();
        sFormat.Append(sAccouts).Append(sPhoneIMEI).Append(sEncodeNickName).Append(sMD5Password).Append(Constant.c_nSiteid).Append(Constant.c_nUnionid).Append(Constant.s_sApplicationVersion).Append(Constant.s_sGameKey);
        // Sign order: account, machine id, nickname, hashed password, siteid, unionid, version,
        // key.
        String sSign = MD5Help.GetMD5Code1(sFormat.ToString());

        StringBuilder sbMakeUrl = new StringBuilder();
        // Reads Constant.WebUrl at call time, so this request does not depend on Start or
        // RefreshFinalUrl.
        sbMakeUrl.Append(Constant.WebUrl);

        WWWForm form = new WWWForm();
        form.AddField("action", "Registerpt");
        form.AddField("accounts", sAccouts);
        form.AddField("nickname", sEncodeNickName, Encoding.UTF8);
        form.AddField("password", sMD5Password);
        form.AddField("unionid", Constant.c_nUnionid);
        form.AddField("siteid", Constant.c_nSiteid);
        form.AddField("version", Constant.s_sApplicationVersion);
        form.AddField("machineid", sPhoneIMEI);
        form.AddField("sign", sSign);

        WWW www = new WWW(sbMakeUrl.ToString(), form);
        // Runs through SuccessUrl, whose body matches RequestUrl's.
        StartCoroutine(SuccessUrl(www, Acsuceess, AcFail));
    }

    /// <summary>
    /// Same steps as RequestUrl: wait, call one callback, dispose, and use the fixed failure text.
    /// It is public, unlike RequestUrl.
    /// </summary>
    public IEnumerator SuccessUrl(WWW www, Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        yield return www;

        if (www.isDone && www.error == null && www.text != null && www.text.Length > 0 && AcSucCallBack != null)
        {
            AcSucCallBack(www.text);
            www.Dispose();
            yield break;
        }
        www.Dispose();

        if (AcFailCallBack != null)
            AcFailCallBack("请求数据失败，请检查网络连接或稍后再试！");
    }

    /// <summary>
    /// 用户是否已做实名认证
    /// </summary>
    public void IsShiMingRenZheng(Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        // Follows the encrypted-body pattern: the action goes in the URL and the DES-encrypted
        // query is the body.
        sFinalUrl.Append("action=iscertification");

        StringBuilder sbSign = new StringBuilder();
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sGameKey);

        // Signs with Md5WithUTF8String, while the gift-pack, voucher, scene and share requests use
        // GetMD5Code1.
        String sSign = MD5Help.Md5WithUTF8String(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        sbData.Append("&sign=" + sSign);

        // Uses the same DES key, mode and padding as ShareGame.
        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);

        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// 用户手机是否绑定
    /// </summary>
    public void IsRealName(Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {     
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        sFinalUrl.Append("action=isrealname");

        StringBuilder sbSign = new StringBuilder();
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);
        // The literal "1" in the sign matches type=1 in the body. They are separate literals, so
        // change both together.
        sbSign.Append("1");
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.Md5WithUTF8String(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        sbData.Append("&type=1");
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);

        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }


    /// <summary>
    /// 实名认证接口
    /// </summary>
    public void ShiMingRenZheng(string stridcard, string strRealName, Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        sFinalUrl.Append("action=certification");

        StringBuilder sbSign = new StringBuilder();
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        // The sign interleaves values in this order: machine id, id card, password, real name,
        // user id, key. This order differs from the body order.
        sbSign.Append(stridcard);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);
        sbSign.Append(strRealName);
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.Md5WithUTF8String(sbSign.ToString());
        Debug.Log("WebInterface-> sMD5Sign:" + sSign);

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        // Real name and id card are appended unescaped, so they must not contain & or =.
        sbData.Append("&realname=" + strRealName);
        sbData.Append("&idcard=" + stridcard);
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);
        UnityEngine.Debug.Log("sFinalDESData::" + sFinalDESData);

        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// 查询首冲特惠礼包
    /// </summary>
    public void GetTeHuiLiBaoInfo(Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        sFinalUrl.Append("action=preferentialgiftpack");

        // Sign frame for the gift-pack queries: 688, machine id, password, siteid, unionid, user
        // id, version, key.
        StringBuilder sbSign = new StringBuilder();
        sbSign.Append(688);
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);
        sbSign.Append(Constant.c_nSiteid);
        sbSign.Append(Constant.c_nUnionid);
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sApplicationVersion);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.GetMD5Code1(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&unionid=" + Constant.c_nUnionid);
        sbData.Append("&siteid=" + Constant.c_nSiteid);
        sbData.Append("&version=" + Constant.s_sApplicationVersion);
        sbData.Append("&gameid=" + 688);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);

        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// 查询直升礼包
    /// </summary>
    public void GetZhiShengLiBaoInfo(Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        // The sign and body match GetTeHuiLiBaoInfo; only the action in the URL differs.
        sFinalUrl.Append("action=upgradesgiftpack");

        StringBuilder sbSign = new StringBuilder();
        sbSign.Append(688);
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);
        sbSign.Append(Constant.c_nSiteid);
        sbSign.Append(Constant.c_nUnionid);
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sApplicationVersion);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.GetMD5Code1(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&unionid=" + Constant.c_nUnionid);
        sbData.Append("&siteid=" + Constant.c_nSiteid);
        sbData.Append("&version=" + Constant.s_sApplicationVersion);
        sbData.Append("&gameid=" + 688);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);

        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// 查询用户是否已绑定手机
    /// </summary>
    public void IsBangDingShouJi(Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        sFinalUrl.Append("action=issetprotectorpbind");

        // The sign and body match IsShiMingRenZheng; only the action differs.
        StringBuilder sbSign = new StringBuilder();
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.Md5WithUTF8String(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);

        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// 绑定手机号
    /// </summary>
    public void BangDingShouJi(string strYZMcode,string strPhoneNum,Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        sFinalUrl.Append("action=phonebind");

        StringBuilder sbSign = new StringBuilder();
        // The sign starts with the verification code: code, machine id, password, phone, user id,
        // key.
        sbSign.Append(strYZMcode);
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);
        sbSign.Append(strPhoneNum);
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.Md5WithUTF8String(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        // bxxpwd is posted empty and left out of the sign.
        sbData.Append("&bxxpwd=");
        sbData.Append("&phone=" + strPhoneNum);
        sbData.Append("&code=" + strYZMcode);
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);

        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// 获取验证码
    /// </summary>
    public void GetYZM(string  strPhoneNum, Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        sFinalUrl.Append("action=sendmessage");

        StringBuilder sbSign = new StringBuilder();
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);
        sbSign.Append(strPhoneNum);
        // The "0" in the sign matches sendtype=0 in the body; change both together.
        sbSign.Append("0");
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.Md5WithUTF8String(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        sbData.Append("&phone=" + strPhoneNum);
        sbData.Append("&sendtype=0");
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);

        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// 查询兑换项目信息
    /// </summary>
    public void GetAllItemDuiHuaninfo(Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        // Uses the same sign frame as IsBangDingShouJi, under a different action.
        sFinalUrl.Append("action=redpackageinfo");

        StringBuilder sbSign = new StringBuilder();
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.Md5WithUTF8String(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);
        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// 花费兑换
    /// </summary>
    public void HuaFeiDuiHuanResult(int nCost,Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        sFinalUrl.Append("action=getpackagecode");

        StringBuilder sbSign = new StringBuilder();
        // nCost comes first in the sign and is posted under the field name "amout".
        sbSign.Append(nCost);
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.Md5WithUTF8String(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        sbData.Append("&amout=" + nCost);
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);
        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// 查询全部领取信息
    /// </summary>
    public void GetAllItemLingQuInfo(Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        // A plain form with no sign and no user fields, unlike the requests around it.
        WWWForm form = new WWWForm();
        form.AddField("action", "getsceneconfigjson");
        // sceneType is fixed at 6.
        form.AddField("sceneType", 6);
        StartCoroutine(RequestUrl(new WWW(sFinalUrl.ToString(), form), AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// 花费领取
    /// </summary>
    public void HuaFeiLingQuResult(int nGid, Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        sFinalUrl.Append("action=voucherexchange");

        StringBuilder sbSign = new StringBuilder();
        // Uses the gift-pack sign frame with nGid inserted after 688; the same nGid is posted as
        // gid.
        sbSign.Append(688);
        sbSign.Append(nGid);
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);  
        sbSign.Append(Constant.c_nSiteid);
        sbSign.Append(Constant.c_nUnionid);
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sApplicationVersion);
        sbSign.Append(Constant.s_sGameKey);

        String sSign = MD5Help.GetMD5Code1(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&unionid=" + Constant.c_nUnionid);
        sbData.Append("&siteid=" + Constant.c_nSiteid);
        sbData.Append("&version=" + Constant.s_sApplicationVersion);
        sbData.Append("&gameid=" + 688);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        // phone and code are posted empty and are not signed.
        sbData.Append("&phone=");
        sbData.Append("&code=");
        sbData.Append("&gid=" + nGid);
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);
        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);

        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// 获取领取记录
    /// </summary>
    public void GetLingQuJiLuInfo(Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        sFinalUrl.Append("action=voucherrecordlist");

        StringBuilder sbSign = new StringBuilder();

        sbSign.Append(688);
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        // Appends "0" then "10", so the signed text contains "...guid010password...". These must
        // equal pageindex=0 and pagesize=10 below, which are separate literals.
        sbSign.Append((int)0);
        sbSign.Append((int)10);
        sbSign.Append(GlobalUnits.s_gUserData.szPassWord);
        sbSign.Append(Constant.c_nSiteid);
        sbSign.Append(Constant.c_nUnionid);
        sbSign.Append(GlobalUnits.s_gUserData.dwUserID);
        sbSign.Append(Constant.s_sApplicationVersion);
        sbSign.Append(Constant.s_sGameKey);


        String sSign = MD5Help.GetMD5Code1(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        sbData.Append("userid=" + GlobalUnits.s_gUserData.dwUserID);
        sbData.Append("&password=" + GlobalUnits.s_gUserData.szPassWord);
        sbData.Append("&unionid=" + Constant.c_nUnionid);
        sbData.Append("&siteid=" + Constant.c_nSiteid);
        sbData.Append("&version=" + Constant.s_sApplicationVersion);
        sbData.Append("&gameid=" + 688);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        // Always asks for the first page of ten records.
        sbData.Append("&pageindex=0");
        sbData.Append("&pagesize=10");
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);
        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);
        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }

    /// <summary>
    /// Reads nothing from GlobalUnits.s_gUserData: no user id or password is signed or posted, only
    /// site, union, version, game and machine identifiers.
    /// </summary>
    public void GetSceneOnOffConfig(Action<String> AcSucCallBack, Action<String> AcFailCallBack)
    {
        StringBuilder sFinalUrl = new StringBuilder();
        sFinalUrl.Append(m_sFinalUrl);
        sFinalUrl.Append("action=sceneonoffconfig");
        StringBuilder sbSign = new StringBuilder();

        // Sign: 688, machine id, siteid, unionid, version, key; the body carries the same values
        // in a different order.
        sbSign.Append(688);
        sbSign.Append(SDKConstant.s_sUniqueIdentifier);
        sbSign.Append(Constant.c_nSiteid);
        sbSign.Append(Constant.c_nUnionid);
        sbSign.Append(Constant.s_sApplicationVersion);
        sbSign.Append(Constant.s_sGameKey);


        String sSign = MD5Help.GetMD5Code1(sbSign.ToString());

        StringBuilder sbData = new StringBuilder();
        // Unlike the other encrypted requests, the body has no userid or password fields.
        sbData.Append("unionid=" + Constant.c_nUnionid);
        sbData.Append("&siteid=" + Constant.c_nSiteid);
        sbData.Append("&version=" + Constant.s_sApplicationVersion);
        sbData.Append("&gameid=" + 688);
        sbData.Append("&guid=" + SDKConstant.s_sUniqueIdentifier);
        sbData.Append("&sign=" + sSign);

        String sFinalDESData = DESHelp.Encrypt(sbData.ToString(), SDKConstant.DESKEY, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);
        byte[] data = DataConvert.StringToUtf8Byte(sFinalDESData);
        WWW www = new WWW(sFinalUrl.ToString(), data);
        StartCoroutine(RequestUrl(www, AcSucCallBack, AcFailCallBack));
    }
}
