using System;
using System.Collections.Generic;
using System.IO;
using SWS;
using UnityEngine;

/// <summary>
/// One route of a scene (OneScenePath): StartRun moves this object along its splineMove path,
/// records its position each fixed step in path units (x*10, (72-y)*10, z*10, one decimal, as
/// RE_getroute does) and, when the move completes, writes the server file
/// Path/Server/path/&lt;m_sFatherName&gt;/&lt;route&gt;.dat and the client file
/// Path/Client/&lt;m_sAddName&gt;_&lt;route&gt;.txt as "(x,y,z,lastPointID)" lines, then calls back.
/// The route is named after the path container (or this object).
/// </summary>
public class GetRouteByPoint : MonoBehaviour
{
    public string m_sFatherName = "scene";//服务器路线类型目录
    public string m_sAddName = "4";//客户端路线前缀（LoadPath读取4_）

    private readonly Vector3 m_v3Origin = new Vector3(0f, 72f, 0f);
    private List<Vector3> m_liRoute = new List<Vector3>();
    private List<int> m_liLastPointID = new List<int>();
    private int m_iLastSameID;
    private splineMove m_spl;
    private Action m_AcDoneCallBack;
    private bool m_bRun;

    public void StartRun(Action AcDoneCallBack)
    {
        m_AcDoneCallBack = AcDoneCallBack;
        m_liRoute.Clear();
        m_liLastPointID.Clear();
        gameObject.SetActive(true);
        m_spl = GetComponent<splineMove>();
        m_spl.OnComplete(RunDone);
        m_spl.StartMove(0f);
        m_bRun = true;
        AddPoint();
    }

    void FixedUpdate()
    {
        if (m_bRun)
        {
            AddPoint();
        }
    }

    private void AddPoint()
    {
        Vector3 v3Pos = transform.position;
        Vector3 curPoint = new Vector3(Round((v3Pos.x - m_v3Origin.x) * 10), Round((m_v3Origin.y - v3Pos.y) * 10), Round((v3Pos.z - m_v3Origin.z) * 10));
        // The same rule as RE_getroute: a point equal to the last new point is written with that
        // point's index minus 2, otherwise with 0.
        int iLastPointID = 0;
        int nCount = m_liRoute.Count;
        if (nCount > 0 && curPoint == m_liRoute[nCount - 1])
        {
            iLastPointID = m_iLastSameID - 2;
        }
        else
        {
            m_iLastSameID = nCount;
        }
        m_liRoute.Add(curPoint);
        m_liLastPointID.Add(iLastPointID);
    }

    private void RunDone()
    {
        m_bRun = false;
        AddPoint();
        string routeName = m_spl.pathContainer != null ? m_spl.pathContainer.name : gameObject.name;
        string serverPath = Environment.CurrentDirectory + "/Path/Server/path/" + m_sFatherName + "/";
        string clientPath = Environment.CurrentDirectory + "/Path/Client/";
        Directory.CreateDirectory(serverPath);
        Directory.CreateDirectory(clientPath);
        string[] aLines = new string[m_liRoute.Count];
        for (int i = 0; i < aLines.Length; i++)
        {
            aLines[i] = "(" + m_liRoute[i].x + "," + m_liRoute[i].y + "," + m_liRoute[i].z + "," + m_liLastPointID[i] + ")";
        }
        File.WriteAllLines(serverPath + routeName + ".dat", aLines);
        File.WriteAllLines(clientPath + m_sAddName + "_" + routeName + ".txt", aLines);
        Debug.Log("GetRouteByPoint-> " + routeName + " done, " + aLines.Length + " points");
        if (m_AcDoneCallBack != null)
        {
            m_AcDoneCallBack();
        }
    }

    private float Round(float data)
    {
        return (float)Math.Round(data, 1);
    }
}
