// Stand-in room server: the requests of bet, gun skin, props, torpedo, missions, mini games and chat, answered as the game's handlers read them.
public partial class StandInServers
{
    //true when the request was answered here
    bool OnGamePlayRequest(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        return false;
    }
}
