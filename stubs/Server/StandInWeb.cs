// Stand-in for the game's web server (user centre, forms posted by WebInterface), reached as the
// http_proxy of the game's HTTP calls: a minimal HTTP/1.1 server, one request per connection.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using LitJson;

public partial class StandInServers
{
    //the JSON answer of one web call: the action and fields from the query and the form, the reply in the game's result classes
    string OnWebRequest(StandInWebRequest request)
    {
        Log("web: " + request.Method + " " + request.Url + (request.Body.Length > 0 ? " body " + request.Body : ""));
        int nQuery = request.Url.IndexOf('?');
        NameValueCollection form = HttpUtility.ParseQueryString(nQuery < 0 ? "" : request.Url.Substring(nQuery + 1));
        //a sealed form (userid, phone, code ...) comes as the hex of the protocol's DES under the key the game seals it with
        string sBody = request.Body.Length > 0 && !request.Body.Contains("=") ? DESHelp.Decipher(request.Body, SDKConstant.DESKEY) : request.Body;
        if (sBody != request.Body)
            Log("web: opened " + sBody);
        if (sBody.Contains("="))
            form.Add(HttpUtility.ParseQueryString(sBody));
        string sAction = form["action"] ?? "";
        switch (sAction)
        {
            case "login":       //用户中心登录: the account and the MD5 password it was sent, for the hall logon
                {
                    UserCenterLoginResult ret = new UserCenterLoginResult();
                    ret.Result = (int)GlobalDef.EnWebReturnValue.WebResultSuccess;
                    ret.Accounts = form["accounts"];
                    ret.Password = form["password"];
                    ret.Message = "";
                    return JsonMapper.ToJson(ret);
                }
            case "Registerpt":  //普通注册
                {
                    RequestNormalRegister ret = new RequestNormalRegister();
                    ret.Result = (int)GlobalDef.EnWebReturnValue.WebResultSuccess;
                    ret.Message = "帐号 " + form["accounts"] + " 注册成功！";
                    return JsonMapper.ToJson(ret);
                }
            case "sceneonoffconfig":    //场景开关: every switch off
                {
                    SceneOnOffConfigResult ret = new SceneOnOffConfigResult();
                    ret.Result = (int)GlobalDef.EnWebReturnValue.WebResultSuccess;
                    ret.Message = "";
                    foreach (EnSceneOnOffID id in Enum.GetValues(typeof(EnSceneOnOffID)))
                        ret.Data.Add(new SceneOnOffItem { SceneID = (int)id, Status = 0 });
                    return JsonMapper.ToJson(ret);
                }
            case "isuserfirstpaynew":   //已支付的档位: none, payment answers unpaid
                {
                    WebPayList ret = new WebPayList();
                    ret.Data = new List<WebPayListItem>();
                    return JsonMapper.ToJson(ret);
                }
        }
        string sShop = OnHallShopWeb(sAction, form) ?? OnHallWeb(sAction, form);
        if (sShop != null)
            return sShop;
        Log("web: unknown action '" + sAction + "'");
        return "{\"Result\":0,\"Message\":\"unknown action " + sAction + "\"}";
    }
}

public class StandInWebRequest
{
    public string Method, Url, Body;    //Url as sent: absolute when the request came through the proxy
    public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
}

public class StandInWebServer : IDisposable
{
    public readonly int Port;
    readonly TcpListener m_Listener;
    readonly Func<StandInWebRequest, string> m_OnRequest;

    public StandInWebServer(int nPort, Func<StandInWebRequest, string> onRequest)
    {
        m_OnRequest = onRequest;
        m_Listener = new TcpListener(IPAddress.Loopback, nPort);
        m_Listener.Start();
        Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        new Thread(AcceptLoop) { IsBackground = true, Name = "StandIn web" }.Start();
        StandInServers.Log("web server on 127.0.0.1:" + Port + " (http_proxy=http://127.0.0.1:" + Port + ")");
    }

    public void Dispose()
    {
        m_Listener.Stop();
    }

    void AcceptLoop()
    {
        while (true)
        {
            TcpClient client;
            try { client = m_Listener.AcceptTcpClient(); }
            catch (Exception) { return; }
            new Thread(() => Serve(client)) { IsBackground = true, Name = "StandIn web client" }.Start();
        }
    }

    void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StandInWebRequest request = Read(stream);
                if (request == null)
                    return;
                string sStatus = "200 OK", sBody;
                if (request.Method == "CONNECT")
                {
                    StandInServers.Log("web: CONNECT " + request.Url + " refused");
                    sStatus = "405 Method Not Allowed";
                    sBody = "";
                }
                else
                {
                    sBody = m_OnRequest(request);
                }
                byte[] body = Encoding.UTF8.GetBytes(sBody);
                // HTTP/1.1 keeps a connection open for further requests by default. This server
                // answers a single request, says so with Connection: close, and then disposes the
                // client.
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + sStatus + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                    + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                StandInServers.Log("web: " + e.Message);
            }
        }
    }

    static StandInWebRequest Read(Stream stream)
    {
        string sLine = ReadLine(stream);
        if (string.IsNullOrEmpty(sLine))
            return null;
        string[] parts = sLine.Split(' ');
        StandInWebRequest request = new StandInWebRequest();
        request.Method = parts[0];
        request.Url = parts.Length > 1 ? parts[1] : "";
        while ((sLine = ReadLine(stream)) != null && sLine.Length > 0)
        {
            int n = sLine.IndexOf(':');
            if (n > 0)
                request.Headers[sLine.Substring(0, n).Trim()] = sLine.Substring(n + 1).Trim();
        }
        MemoryStream body = new MemoryStream();
        string sValue;
        if (request.Headers.TryGetValue("Transfer-Encoding", out sValue) && sValue.Contains("chunked"))
        {
            int nChunk;
            while ((nChunk = Convert.ToInt32(ReadLine(stream).Split(';')[0].Trim(), 16)) > 0)
            {
                Copy(stream, body, nChunk);
                ReadLine(stream);
            }
            while (!string.IsNullOrEmpty(ReadLine(stream))) { }
        }
        else if (request.Headers.TryGetValue("Content-Length", out sValue))
        {
            Copy(stream, body, int.Parse(sValue));
        }
        request.Body = Encoding.UTF8.GetString(body.ToArray());
        return request;
    }

    static void Copy(Stream stream, MemoryStream to, int nCount)
    {
        byte[] buffer = new byte[4096];
        while (nCount > 0)
        {
            int n = stream.Read(buffer, 0, Math.Min(buffer.Length, nCount));
            if (n <= 0)
                throw new EndOfStreamException("request cut");
            to.Write(buffer, 0, n);
            nCount -= n;
        }
    }

    //one CRLF-ended line (ASCII), null at the end of the stream
    static string ReadLine(Stream stream)
    {
        StringBuilder sb = new StringBuilder();
        int b;
        while ((b = stream.ReadByte()) >= 0)
        {
            if (b == '\n')
                return sb.ToString().TrimEnd('\r');
            sb.Append((char)b);
        }
        return sb.Length > 0 ? sb.ToString() : null;
    }
}
