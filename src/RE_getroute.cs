/*
 * Records the path an object takes while a splineMove drives it. Once SetBegin starts the spline,
 * each sampled FixedUpdate stores the position relative to a fixed origin, scaled by ten and
 * rounded, with a back-reference when a point repeats. On completion, MoveDone stops sampling and
 * Createtxt writes the points to a server .dat file and a client .txt file. Createtxt then raises
 * PathCreator's counter and deactivates the object, and only after that does the optional callback
 * run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SWS;
using UnityEngine;

public class RE_getroute : MonoBehaviour
{
    /// <summary>
    /// Holds the most recent distinct sampled point and the sample index at which it was first
    /// recorded.
    /// </summary>
    private struct PointLine
    {
        public int iPointID;
        public Vector3 v3Point;
    }

    private List<Vector3> route = new List<Vector3>();
    private List<Vector3> routeangle = new List<Vector3>();
    private List<float> routespeed = new List<float>();

    /// <summary>
    /// One entry per sample, kept in step with route: 0 for a new point, otherwise the repeated
    /// point's first index minus 2.
    /// </summary>
    private List<int> m_liLastPointID = new List<int>();
    
    private int m_iCurPointID;
    private PointLine lastPointLine;
    private Vector3 origin;
    private bool begin;
    private splineMove spl;

    private float waySpeed = 1;
    private int DefultCountPrint = 1;
    private int countPrint = 1;
    private int currentCountP;
    public string fathername = string.Empty;//记录对应类型
    public string addname = string.Empty;//记录类型对应的编号
    private int iDotCount=1;
    private Action AcDoneCallBack;
    private bool isMo;
    public bool m_bRun = true;
    public void SetWaySpeed(float speed)
    {
        if (spl)
        {
            spl.ChangeSpeed(speed);
        }
    }
    public void SetPauseTime(float time)
    {
        if (spl)
        {
            spl.Pause(time);
        }
    }
    // Use this for initialization
    void Start()
    {
        SetOrigin(new Vector3(0f, 72f, 0f));
        // With both factors at 1 this is 1, so every FixedUpdate is sampled, while a value of 3
        // would keep every third.
        countPrint = (int)(DefultCountPrint * waySpeed);
        lastPointLine = new PointLine();
        if (!m_bRun)
        {
            gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        if (!m_bRun)
        {
            return;
        }
        if (begin)
        {
            currentCountP += 1;
            if (currentCountP % countPrint == 0)
            {
                currentCountP = 0;

                float nx = Round((transform.position.x - origin.x)*10);
                // Y is measured downward from origin.y, so with origin (0, 72, 0) a position
                // (1.234, 70, -0.5) becomes (12.3, 20, -5).
                float ny = Round((origin.y - transform.position.y)*10);
                float nz = Round((transform.position.z - origin.z)*10);

                Vector3 curPoint = new Vector3(nx, ny, nz);
                route.Add(curPoint);
                routeangle.Add(transform.eulerAngles);
                routespeed.Add(waySpeed * spl.speed);

                int iLastPointID = 0;
                // Only the immediately preceding distinct point is compared, so samples 5 and 6 at
                // the same point record 0 and then 3. lastPointLine starts at the zero vector with
                // index 0, so a first sample at (0, 0, 0) records -2.
                if (curPoint == lastPointLine.v3Point)
                {
                    iLastPointID = lastPointLine.iPointID - 2;
                }
                else
                {
                    lastPointLine.v3Point = curPoint;
                    lastPointLine.iPointID = m_iCurPointID;
                }
                m_liLastPointID.Add(iLastPointID);
                m_iCurPointID++;
            }

        }
    }

    public void SetBegin(string name1,string name2, Action AcDoneCallBack = null)
    {
        if (!m_bRun)
        {
            return;
        }
        // The callback is replaced on every call, including with null.
        this.AcDoneCallBack = AcDoneCallBack;
        spl = GetComponent<splineMove>();
        spl.OnComplete(MoveDone);
        spl.StartMove(0f);
        fathername = name1;
        addname = name2;
        begin = true;
    }

    public void SetBegin(string name1,string name2,Vector3[] ve)
    {
        if (!m_bRun)
        {
            return;
        }
        spl = GetComponent<splineMove>();
        spl.OnComplete(MoveDone);
        spl.StartMove(ve);
        fathername = name1;
        addname = name2;
        begin = true;

        // Saves the route under the fixed name 10 instead of the path container's name. This
        // overload leaves any earlier callback in place.
        isMo = true;
    }

    public void SetOrigin(Vector3 og)
    {
        origin = og;
    }

    private void MoveDone()
    {
        begin = false;
        Createtxt();
        if(AcDoneCallBack != null)
        {
            AcDoneCallBack();
        }
    }

    public void Createtxt()
    {
        string routeName;
        if (!isMo)
        {
            routeName = spl.pathContainer.name;
        }
        else
        {
            routeName = "10";
        }
        //server路线
        string serverPath = System.Environment.CurrentDirectory + "/Path/Server/path/" + fathername + "/";
        string servername = serverPath + routeName + ".dat";
        CheckDirectory(serverPath);
        // An existing file is kept and the output switches to the name with an "a" suffix. Any
        // earlier "a" file is deleted first, so the newest recording replaces it.
        if (File.Exists(servername))
        {
            servername = servername.Replace(".dat", string.Empty);
            servername = servername + "a.dat";
            Debug.Log("serverfileExist:" + servername);
            if (File.Exists(servername))
            {
                File.Delete(servername);
            }
        }
        if (!File.Exists(servername))
        {

            FileStream stream = new FileStream(servername, FileMode.CreateNew, FileAccess.ReadWrite);
            StreamWriter sw = new StreamWriter(stream);
            // Starts at index 1, so the first sample is never written, and each line reads
            // (x,y,z,lastId).
            for (int i = 1; i < route.Count; i++)
            {
                float angle = Mathf.Atan((route[i].y - route[i - 1].y) / (route[i].x - route[i - 1].x)) * Mathf.Rad2Deg;
                if (route[i].x >= route[i - 1].x)
                {
                    angle = 90 - angle;
                }
                else
                {
                    angle = 270 - angle;
                }
                sw.WriteLine("(" + route[i].x + "," + route[i].y + "," + route[i].z +"," + m_liLastPointID[i] + ")");
            }
            sw.Close();
            stream.Close();
        }

        //客户端路线
        string clientPath = System.Environment.CurrentDirectory + "/Path/Client/";
        string clientname = clientPath + addname + "_" + routeName + ".txt";
        CheckDirectory(clientPath);
        // Unlike the server file, an existing "a" client file is not deleted, so when both names
        // exist no client file is written.
        if (File.Exists(clientname))
        {
            clientname = clientname.Replace(".txt", string.Empty);
            clientname = clientname + "a.txt";
            Debug.LogError("clientfileExist:" + clientname);
        }
        if (!File.Exists(clientname))
        {
            FileStream streamC = new FileStream(clientname, FileMode.CreateNew, FileAccess.ReadWrite);
            StreamWriter swC = new StreamWriter(streamC);
            for (int i = 1; i < route.Count; i++)
            {
                swC.WriteLine("(" + route[i].x + "," + route[i].y + "," + route[i].z + "," + m_liLastPointID[i] + ")");
            }
            swC.Close();
            streamC.Close();
        }

        PathCreator.instance.alcount += 1;
        gameObject.SetActive(false);
    }

    private float Round(float data)
    {
        return Round(data, iDotCount);
    }

    private float Round(float data, int count)
    {
        // Rounds by formatting to iDotCount decimals (one by default) and parsing the text back,
        // so 12.34 becomes 12.3.
        string temp = data.ToString("f"+count);
        return float.Parse(temp);
    }

    private void CheckDirectory(string sDirectory)
    {
        if (!Directory.Exists(sDirectory))
        {
            Directory.CreateDirectory(sDirectory);
        }
    }
}
