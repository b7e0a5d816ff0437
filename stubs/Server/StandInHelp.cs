// Stand-in for the game's help server: the version and update news that MsgHelpServerDeal asks for at
// the login screen.
public partial class StandInServers
{
    public uint HelpVersion = 1;       //the version the help server announces

    void OnHelpRead(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        if (Command.wMainCmdID != CMD_Help.MDM_CS_UPDATE)
        {
            LogUnknown("help", Command, pData);
            return;
        }
        switch (Command.wSubCmdID)
        {
            case CMD_Help.SUB_CS_GET_UPDATE:
                {
                    CMD_Help.CMD_CS_GetVersion req = ReadStruct<CMD_Help.CMD_CS_GetVersion>(pData);
                    Log("help: version asked, kind " + req.wKindID + " type " + req.wType);
                    CMD_Help.CMD_SC_VersionResult ret = new CMD_Help.CMD_SC_VersionResult();
                    ret.dwVersion = HelpVersion;
                    session.SendStruct(CMD_Help.MDM_CS_UPDATE, CMD_Help.SUB_CS_GET_UPDATE, ret);
                    break;
                }
            case CMD_Help.SUB_CS_GET_NEWS:
                {
                    CMD_Help.CMD_CS_GetNews req = ReadStruct<CMD_Help.CMD_CS_GetNews>(pData);
                    Log("help: news asked, kind " + req.wKindID + " type " + req.wType + " old version " + req.dwOldVersion);
                    CMD_Help.CMD_SC_News ret = new CMD_Help.CMD_SC_News();
                    ret.szNews = Gbk("<p>版本 " + HelpVersion + " 更新内容(原版本 " + req.dwOldVersion + ")：</p><p>本地测试服务器。</p>", 2048);
                    session.SendStruct(CMD_Help.MDM_CS_UPDATE, CMD_Help.SUB_CS_GET_NEWS, ret);
                    break;
                }
            default:
                LogUnknown("help", Command, pData);
                break;
        }
    }
}
