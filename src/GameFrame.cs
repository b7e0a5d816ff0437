  /*
   * Bridges the hall TCP connection to the rest of the client and builds its account logon
   * requests. Socket callbacks push link codes and raw received payloads into DataGameCache under
   * the Hall type, and keep MsgHallDeal.instance.CanSend in step with the link state. After a
   * successful link, the login type chosen by the caller picks which logon packet goes out over
   * the held socket. Each logon is one buffer: the base account struct followed by OS version,
   * device identifier and game kind blocks, sent as command (1, 50).
   */
  using System;
  using UnityEngine;

  public class GameFrame : CMD_Plaza, ITCPSocketSink
  {
    const string TAG = "GameFrame-> ";

    /// <summary>
    /// Cleared on shut, so SetSocket must supply a socket again before either logon method is
    /// called, since both dereference it.
    /// </summary>
    protected TCPSocket m_ClientSocket = null;

    /// <summary>
    /// Besides keeping the socket here, publishes the same instance as GlobalUnits.userLogin.
    /// </summary>
    public GameFrame(ref TCPSocket socket)
    {
      m_ClientSocket = socket;
      GlobalUnits.userLogin = null;
      GlobalUnits.userLogin = socket;
    }

    public void SetSocket(TCPSocket socket)
    {
      m_ClientSocket = socket;
    }

    /// <summary>
    /// Every link code is pushed to the Hall socket cache, so listeners see success, failure and
    /// interrupts alike; the callback always returns true.
    /// </summary>
    public bool OnEventTCPSocketLink(SocketModule.EnLinkCode enCode, int nLoginType)
    {
      switch (enCode)
      {
        case SocketModule.EnLinkCode.Suc:
          {
            DataGameCache.PushSocketEventData(DataGameCache.EnSocketType.Hall, 0, (int)enCode);
            MsgHallDeal.instance.CanSend = true;
            // Login type 1 or 5 sends the stored credentials as they are, 3 hashes the stored
            // password first, 0 only logs, and any other value sends nothing.
            if (nLoginType == 0)
            {
              Debug.Log(TAG + "OnEventTCPSocketLink>>> : 登录类型为空......");
            }
            else if (nLoginType == 1)//普通登录：账号和密码登录
            {
              SendLogonPacket(1);
            }
            else if (nLoginType == 3)//快速登录：自动发送上一次登录保存的账号和密码登录
            {
              SendQuickLogonPacket();
            }
            else if (nLoginType == 5)
            {
              SendLogonPacket(5);
            }
          }
          break;
        case SocketModule.EnLinkCode.Fail:
          {
            MsgHallDeal.instance.CanSend = false;
            DataGameCache.PushSocketEventData(DataGameCache.EnSocketType.Hall, 0, (int)enCode);
          }
          break;
        case SocketModule.EnLinkCode.Interrupt:
          MsgHallDeal.instance.CanSend = false;
          DataGameCache.PushSocketEventData(DataGameCache.EnSocketType.Hall, 0, (int)enCode);
          break;
        // Unlisted codes leave CanSend unchanged.
        default:
          DataGameCache.PushSocketEventData(DataGameCache.EnSocketType.Hall, 0, (int)enCode);
          break;
      }

      return true;
    }

    public bool OnEventTCPSocketShut(SocketModule.EnShutCode nCode)
    {
      MsgHallDeal.instance.CanSend = false;
      m_ClientSocket = null;
      return true;
    }

    /// <summary>
    /// Received data is queued with its command and declared size rather than parsed here.
    /// </summary>
    public bool OnEventTCPSocketRead(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
      DataGameCache.PushData(DataGameCache.EnDataType.Hall, Command, pData, wDataSize);
      return true;
    }

    public void SendLogonPacket(int loginType)
    {
      //发送登录数据包
      CMD_GP_PhoneLogonByAccounts cmdPhoneLoginByAccounts = new CMD_GP_PhoneLogonByAccounts();

      // Sent exactly as stored in s_gUserData, with no trimming or hashing, so it must already be
      // in the form the server expects.
      string passwordMD5 = GlobalUnits.s_gUserData.szPassWord;
      cmdPhoneLoginByAccounts.dwPlazaVersion = 0x1C0021;
      cmdPhoneLoginByAccounts.uChannelID = (uint)Constant.c_nUnionid;
      cmdPhoneLoginByAccounts.uSiteID = (uint)Constant.c_nSiteid;
      // Marks this as the plain account logon; the quick path sets 1.
      cmdPhoneLoginByAccounts.cbLogonType = 0;//登陆类型默认0
      // For example, an iPhone build sends system type 1, and Android or editor builds send 2.
      if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        cmdPhoneLoginByAccounts.cbSystemType = 1;
      else
        cmdPhoneLoginByAccounts.cbSystemType = 2;

      cmdPhoneLoginByAccounts.cbSpID = 2;
      //拷贝账号数据
      byte[] szAccounts1 = DataConvert.StringToByte(GlobalUnits.s_gUserData.szAccounts);
      // Account and password go into fixed fields of 32 and 33 bytes so the struct serialises to a
      // constant size.
      cmdPhoneLoginByAccounts.szAccounts = DataConvert.GetFixLengByteGroup(szAccounts1, 32);

      byte[] szPassWord1 = DataConvert.StringToByte(passwordMD5);
      cmdPhoneLoginByAccounts.szPassWord = DataConvert.GetFixLengByteGroup(szPassWord1, 33);

      //填充发送包
      byte[] buffer = DataConvert.StructToBytes(cmdPhoneLoginByAccounts);
      // The serialised base struct opens the packet, and the buffer is sized by
      // GlobalDef.SOCKET_PACKET; the extra blocks below are appended after it in this order.
      CSendPacketHelper Sender = new CSendPacketHelper(buffer, (ushort)GlobalDef.SOCKET_PACKET);
      CMD_GP_PhoneLogonByAccountsAddOsVersion osv = new CMD_GP_PhoneLogonByAccountsAddOsVersion();
      osv.szOsVersion = DataConvert.GetFixLengByteGroup(DataConvert.StringToByte(SDKConstant.s_sOSVersion), 32);
      byte[] _buffOsv = DataConvert.StructToBytes(osv);
      Sender.AddPacket(_buffOsv, (ushort)_buffOsv.Length, 1100);
      CMD_GP_PhoneLogonByAccountsAddMobileCode mc = new CMD_GP_PhoneLogonByAccountsAddMobileCode();
      mc.szMobileCode = DataConvert.GetFixLengByteGroup(DataConvert.StringToByte(SDKConstant.s_sUniqueIdentifier), 64);
      byte[] _buffmc = DataConvert.StructToBytes(mc);
      Sender.AddPacket(_buffmc, (ushort)_buffmc.Length, 1101);
      CMD_GP_PhoneLogonByAccountsAddKindID kindID = new CMD_GP_PhoneLogonByAccountsAddKindID();
      kindID.wKindID = GAME_KIND_ID;
      byte[] _buffkindID = DataConvert.StructToBytes(kindID);
      Sender.AddPacket(_buffkindID, (ushort)_buffkindID.Length, 1121);
      // The total size is cast to ushort, so the combined packet must stay within 65535 bytes.
      m_ClientSocket.SendData((ushort)1, (ushort)50, Sender.GetDataBuffer(), (ushort)Sender.GetDataSize());
    }

    //快速登陆
    public void SendQuickLogonPacket()
    {
      //发送登录数据包
      CMD_GP_PhoneLogonByAccounts cmdPhoneLoginByAccounts = new CMD_GP_PhoneLogonByAccounts();
      string accountStr = GlobalUnits.s_gUserData.szAccounts;
      string passwordStr = GlobalUnits.s_gUserData.szPassWord;
      // The password is trimmed and hashed before sending, unlike SendLogonPacket.
      string passwordMD5 = MD5Help.GetMD5Code1(passwordStr.Trim());
      cmdPhoneLoginByAccounts.dwPlazaVersion = 0x1C0021;
      cmdPhoneLoginByAccounts.uChannelID = (uint)Constant.c_nUnionid;
      cmdPhoneLoginByAccounts.uSiteID = (uint)Constant.c_nSiteid;
      cmdPhoneLoginByAccounts.cbLogonType = 1;
      if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        cmdPhoneLoginByAccounts.cbSystemType = 1;
      else
        cmdPhoneLoginByAccounts.cbSystemType = 2;
      cmdPhoneLoginByAccounts.cbSpID = 2;
      //拷贝账号数据
      byte[] szAccounts1 = DataConvert.StringToByte(accountStr.Trim());
      byte[] szPassWord1 = DataConvert.StringToByte(passwordMD5);

      cmdPhoneLoginByAccounts.szAccounts = DataConvert.GetFixLengByteGroup(szAccounts1, 32);
      cmdPhoneLoginByAccounts.szPassWord = DataConvert.GetFixLengByteGroup(szPassWord1, 33);

      //填充发送包
      byte[] buffer = DataConvert.StructToBytes(cmdPhoneLoginByAccounts);
      // Storing the hashed password means a later SendLogonPacket sends this hash as is; calling
      // the quick path twice would hash the hash.
      GlobalUnits.s_gUserData.szAccounts = accountStr;
      GlobalUnits.s_gUserData.szPassWord = passwordMD5;
      CSendPacketHelper Sender = new CSendPacketHelper(buffer, (ushort)GlobalDef.SOCKET_PACKET);
      CMD_GP_PhoneLogonByAccountsAddOsVersion osv = new CMD_GP_PhoneLogonByAccountsAddOsVersion();
      osv.szOsVersion = DataConvert.GetFixLengByteGroup(DataConvert.StringToByte(SDKConstant.s_sOSVersion), 32);
      byte[] _buffOsv = DataConvert.StructToBytes(osv);
      Sender.AddPacket(_buffOsv, (ushort)_buffOsv.Length, 1100);
      CMD_GP_PhoneLogonByAccountsAddMobileCode mc = new CMD_GP_PhoneLogonByAccountsAddMobileCode();
      mc.szMobileCode = DataConvert.GetFixLengByteGroup(DataConvert.StringToByte(SDKConstant.s_sUniqueIdentifier), 64);
      byte[] _buffmc = DataConvert.StructToBytes(mc);
      Sender.AddPacket(_buffmc, (ushort)_buffmc.Length, 1101);
      CMD_GP_PhoneLogonByAccountsAddKindID kindID = new CMD_GP_PhoneLogonByAccountsAddKindID();
      kindID.wKindID = GAME_KIND_ID;
      byte[] _buffkindID = DataConvert.StructToBytes(kindID);
      Sender.AddPacket(_buffkindID, (ushort)_buffkindID.Length, 1121);
      // Same command and block layout as SendLogonPacket, so the server tells the two paths apart
      // by cbLogonType.
      m_ClientSocket.SendData((ushort)1, (ushort)50, Sender.GetDataBuffer(), (ushort)Sender.GetDataSize());
    }
  }
