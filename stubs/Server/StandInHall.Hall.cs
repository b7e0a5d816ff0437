// Stand-in hall server: the requests of the hall's rooms, sign-in, VIP, ranking, profile, notices and activities, answered as the game's handlers read them.
public partial class StandInServers
{
    //true when the request was answered here
    bool OnHallRequest(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        return false;
    }
}
