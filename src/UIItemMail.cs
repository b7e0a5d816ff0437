using System.Collections;                       // 包含集合的命名空间
using System.Collections.Generic;               // 系统集合泛型的命名空间
using UnityEngine.UI;                       // UnityEngine下有UI端口的命名空间
using UnityEngine;                       // UnityEngine下有UI端口的命名空间
using UnityEngine.Events;                       // UnityEngine下的事件相关的命名空间


/// <summary>
/// UIItemMail : 物品类
/// 描    述:邮件面板物品类
/// </summary>
public class UIItemMail : MonoBehaviour
{

    /// <summary> 是否 初始化 </summary>
    private  bool m_bInited = false;

    /// <summary> Mail 图 物品 </summary>
    private GameObject m_goImgItem;

    /// <summary> 按下放大图 物品 </summary>
    private Button m_btnItem;

    /// <summary> 已打开图 物品 </summary>
    private GameObject m_goOpen;

    /// <summary> 是否 附件的图标 物品 </summary>
    private Image m_imgIcon;

    /// <summary> 是否 邮件标题 物品 </summary>
    private Text m_txTitle;

    /// <summary> 是否 邮件时间 物品 </summary>
    private Text m_txTime;

    /// <summary> 勾选按钮 </summary>
    private Button m_btnChoose;

    /// <summary> 勾选对的图片 </summary>
    private GameObject m_goChooseRight;

    /// <summary> 红点图片 </summary>
    private GameObject m_goImageDot;

    /// <summary> 开关状态</summary>
    public bool OpenState { get; set; }

    /// <summary> 选中状态</summary>
    public bool ChooseState { get; set; }

    /// <summary> 邮件ID</summary>
    public uint MailID { get; set; }

    /// <summary> 邮件 类型 </summary>
    public ushort MailType { get; set; }

    // 点击回调
    System.Action<uint> AcClickCallBack;

    /// <summary> 消息数据 </summary>
    GlobalDef.tagMailInfo m_MailInfo;

    /// <summary> Awake </summary>
    void Awake()
	{
	    // 检测 
	    CheckInit ();
	}
    
	/// <summary> 检测 是否初始化 </summary>
	void CheckInit()
	{
				if (m_bInited) return;
				m_bInited = true;

				// Mail 图
				m_goImgItem = transform.FindChild ("ImageItem").gameObject;
			
				// 按下放大图
				m_btnItem = transform.FindChild ("ButtonItem").GetComponent<Button> ();

				// 已打开图
				m_goOpen = transform.FindChild ("ImageOpen").gameObject;

				// 是否 附件的图标
				m_imgIcon = transform.FindChild ("ImageIcon").GetComponent<Image> ();

				// 是否 邮件标题
				m_txTitle = transform.FindChild ("TextTitle").GetComponent<Text> ();

				// 是否 邮件时间
				m_txTime = transform.FindChild ("TextTime").GetComponent<Text> ();

				// 勾选按钮
				m_btnChoose = transform.FindChild ("ButtonChoose").GetComponent<Button> ();

				// 勾选对的图片
				m_goChooseRight = m_btnChoose.transform.FindChild ("ImageRight").gameObject;

		// 红点图片
				m_goImageDot = transform.FindChild ("ImageDot").gameObject;

				
				// Flags are reset here in the once-only init; Set also resets them through
				// SetOpenState and OpenChooseState.
				this.OpenState = false;
				this.ChooseState = false;

				m_btnItem.onClick.AddListener (() => {
			OnClick (m_btnItem);	
		});

				m_btnChoose.onClick.AddListener (() => {
			OnClick (m_btnChoose);	
		});


	}

    /// <summary>
    /// 点击面板时调用
    /// </summary>
    /// <param name="btn"></param>
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        if (btn == m_btnItem)
        {
            if (null != AcClickCallBack)
            {
                // The ID comes from the stored mail data, so Set must have run before the first
                // click.
                AcClickCallBack(m_MailInfo.dwID);
            }
        }
        else if (btn == m_btnChoose)
        {
            ChangeChooseState(!this.ChooseState);
        }

    }
    
    /// <summary>
    /// 公开方法:设置
    /// </summary>
    /// <param name="MailInfo">消息数据</param>
    /// <param name="AcClickCallBack">点击面板方法 </param>
    public void Set(GlobalDef.tagMailInfo MailInfo, System.Action<uint> AcClickCallBack)
    {
		// 检测 
	    CheckInit ();

	    this.AcClickCallBack = AcClickCallBack;
        // Mail data is stored before SetReadGetState, which reads its item count for the red dot.
        m_MailInfo = MailInfo;
	    this.MailID = MailInfo.dwID;
		this.MailType = MailInfo.wType;
        this.SetOpenState(false);
        this.OpenChooseState(false);
        
        this.SetReadGetState(MailInfo.wReadGetFlag);

		// 邮件标题
        m_txTitle.text = DataConvert.ByteToString(DataConvert.CutOutByteArray(MailInfo.szMailTitleContant, 0, 21), true);

        // Date shows month and day only, taken from the send time stamp.
        System.DateTime serveTime = TimeUtil.TimeStampToDateTime(MailInfo.iSendTime);

        // 邮件日期
        m_txTime.text = serveTime.Month + "月" + serveTime.Day + "日";
    }

    /// <summary>
    /// 公开方法:设置打开状态
    /// </summary>
    /// <param name="bOpen">是否打开信封</param>
    public void SetOpenState(bool bOpen)
    {
        this.OpenState = bOpen;
        m_goOpen.SetActive(bOpen);

        m_btnItem.gameObject.SetActive(!bOpen);
    }

    /// <summary>
    /// 公开方法:设置逻辑读取状态
    /// </summary>
    /// <param name="uReadGetState">阅读标识</param>
    public void SetReadGetState(ushort uReadGetState)
    {
        // Bit 0 picks the read or unread icon by key "0" or "1"; bit 1 marks attachments taken,
        // e.g. flag 0x0001 with items shows read icon plus red dot.
        string sKey = (uReadGetState & 0x0001).ToString();
        Util.MatchingSpriteFromDty(m_imgIcon, sKey, AssetsLoadCtr.s_dtyMailReadStateSp);

        // 有附件 && （逻辑未读）
        m_goImageDot.SetActive(m_MailInfo.wItemCount > 0 && (uReadGetState & 0x0002) == 0);
    }

    /// <summary>
    /// 公开方法:设置勾选状态
    /// </summary>
    /// <param name="bOpen"></param>
    public void OpenChooseState(bool bOpen)
    {
        // Choose mode swaps the open-mail button for the checkbox and always clears the tick.
        m_btnItem.gameObject.SetActive(!bOpen && !this.OpenState);
        m_btnChoose.gameObject.SetActive(bOpen);
        this.ChangeChooseState(false);

        // An opened mail hides its opened image while in choose mode and gets it back on leaving;
        // unopened mails are left alone.
        if (bOpen && this.OpenState)
        {
            m_goOpen.SetActive(false);
        }
        else if (false == bOpen && this.OpenState)
        {
            m_goOpen.SetActive(true);
        }
    }
   
    /// <summary>
    /// 改变选中状态
    /// </summary>
    /// <param name="bChoose">是否选中</param>
    void ChangeChooseState(bool bChoose)
    {
        this.ChooseState = bChoose;
        m_goChooseRight.SetActive(bChoose);
    }

}
