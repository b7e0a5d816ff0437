// Stand-in room server: the requests of the table: sit, fish, fire, catch, leave, answered as the game's handlers read them.
public partial class StandInServers
{
    //true when the request was answered here
    bool OnGameRequest(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        return false;
    }
}
