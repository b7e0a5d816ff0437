// Stand-in hall server: the requests of the hall's shop, packs, package, friends, mail and red packets, answered as the game's handlers read them.
public partial class StandInServers
{
    //true when the request was answered here
    bool OnHallShopRequest(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        return false;
    }
}
