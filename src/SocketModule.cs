/// <summary>
/// Codes a TCPSocket reports to its ITCPSocketSink. The link codes are also the result codes of
/// DataGameCache.SocketEventData (0 success, 1 failed, 2 interrupted).
/// </summary>
public class SocketModule
{
    public enum EnLinkCode
    {
        Suc = 0,                //连接成功
        Link_Sucess = Suc,
        Fail = 1,               //连接失败
        Interrupt = 2,          //连接中断
    }

    public enum EnShutCode
    {
        Shut_Client = 0,        //本地关闭
        Shut_Remote = 1,        //服务器关闭
        Shut_Error = 2,         //网络错误或数据包错误
    }
}
