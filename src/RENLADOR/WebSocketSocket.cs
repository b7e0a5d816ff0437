namespace RENLADOR
{
    /// <summary>
    /// Socket event codes read by DataGameDeal. ONOPEN is the link event every sink pushes:
    /// GameFrame and HelpServerFrame push 0, RoomView pushes (int)DataGameCache.EnDataType.Socket_LInK.
    /// </summary>
    public class WebSocketSocket
    {
        public const int SOCKET_EVENT_CODE_ONOPEN = (int)DataGameCache.EnDataType.Socket_LInK;
    }
}
