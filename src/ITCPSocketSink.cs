/// <summary>
/// Receiver of a TCPSocket's events. TCPSocket calls it from its own background thread, so an
/// implementation only queues what it gets (DataGameCache) for the frame loop.
/// </summary>
public interface ITCPSocketSink
{
    //连接事件: Suc/Fail after Connect, Interrupt when an open link drops
    bool OnEventTCPSocketLink(SocketModule.EnLinkCode enCode, int nLoginType);
    //关闭事件
    bool OnEventTCPSocketShut(SocketModule.EnShutCode nCode);
    //读取事件: one whole packet, body only
    bool OnEventTCPSocketRead(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize);
}
