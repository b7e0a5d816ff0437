/*
 * Receives events for the help-server connection and forwards them into DataGameCache instead of
 * handling them here. Link results are pushed as HelpServer socket events, and every received
 * packet is queued as HelpServer data together with its command and size.
 */
using System;
using System.Net.Sockets;

using DG.Tweening;
using UnityEngine;



public class HelpServerFrame : CMD_Help, ITCPSocketSink
{
    const string TAG = "HelpServerFrame-> ";

    protected TCPSocket m_ClientSocket;

    //构造函数
    public HelpServerFrame(ref TCPSocket socket)
    {
        m_ClientSocket = socket;
    }
    //创建连接
    public void SetSocket(TCPSocket socket)
    {
        m_ClientSocket = socket;
    }
    
    public bool OnEventTCPSocketLink(SocketModule.EnLinkCode enCode, int nLoginType)
    {
        // Every branch pushes the same event with the link code as an int, so success, failure,
        // interrupt and other codes differ only in that value. Only success is also logged.
        switch (enCode)
        {
            case SocketModule.EnLinkCode.Suc:
                {
                    Debug.Log("HelpServerFrame-> socket连接成功");
                    DataGameCache.PushSocketEventData(DataGameCache.EnSocketType.HelpServer, 0, (int)enCode);
                    break;
                }
                
            case SocketModule.EnLinkCode.Fail:
                {
                    DataGameCache.PushSocketEventData(DataGameCache.EnSocketType.HelpServer, 0, (int)enCode);
                    break;
                }

            case SocketModule.EnLinkCode.Interrupt:
                {
                    DataGameCache.PushSocketEventData(DataGameCache.EnSocketType.HelpServer, 0, (int)enCode);
                    break;
                }
            default:
                {
                    
                    DataGameCache.PushSocketEventData(DataGameCache.EnSocketType.HelpServer, 0, (int)enCode);
                    break;
                } 
        }

        return true;
    }


    //连接中断
    public bool OnEventTCPSocketShut(SocketModule.EnShutCode nCode)
    {
        // Drops the reference without closing the socket and pushes no cache event.
        m_ClientSocket = null;
        return true;
    }

    //读取事件
    public bool OnEventTCPSocketRead(GlobalDef.CMD_Command Command, Byte[] pData, UInt16 wDataSize)
    {
        DataGameCache.PushData(DataGameCache.EnDataType.HelpServer, Command, pData, wDataSize);
        return true;
    }


}
