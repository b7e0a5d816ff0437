/*
 * Builds two static lookup tables at startup from text files in the project's Path folder: shapes
 * keyed by numeric ID, and client route point lists keyed by file name. Awake publishes the
 * instance. Start resolves both folders from the application data path and reads them once.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LoadPath : MonoBehaviour
{
    public static LoadPath instance;

    public static Dictionary<int, Shape> s_dtyShape = new Dictionary<int, Shape>();
    
    public static Dictionary<string, List<PathPointItem>> s_dtyPaths = new Dictionary<string, List<PathPointItem>>();

    private string m_sShapePath;
    private string m_sClientPath;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        string strApppath = Application.dataPath;
        // In the editor the data path ends in Assets, so removing that leaves the folder that
        // contains the Path directory.
        strApppath = strApppath.Replace("Assets",string.Empty);
        m_sShapePath = (strApppath + "Path/Shape/").Trim();
        m_sClientPath = (strApppath + "Path/Client/").Trim();
        LoadFile();
    }

    private void LoadFile()
    {
        string[] files = Directory.GetFiles(m_sShapePath);
        for (int i = 0; i < files.Length; i++)
        {
            string sFileName = files[i].Substring(files[i].LastIndexOf("/") + 1);
            if (sFileName.Contains(".meta"))
            {
                continue;
            }

            FileStream file = new FileStream(files[i], FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(file);
            // A file named shape_12.txt becomes ID 12. Names that still contain "a" after
            // stripping are skipped. Any other non-numeric name makes int.Parse throw, and so does
            // a repeated ID on Dictionary.Add.
            string fileName = sFileName.Replace(".txt", string.Empty);
            fileName = fileName.Replace("shape_", string.Empty);
            if (!fileName.Contains("a"))
            {
                int iShapeID = int.Parse(fileName);
                Debug.Log("iShapeID:" + iShapeID);
                string content = sr.ReadToEnd();
                s_dtyShape.Add(iShapeID, new Shape(iShapeID, content));
            }
        }

        string[] pathfiles = Directory.GetFiles(m_sClientPath);
        for (int i = 0; i < pathfiles.Length; i++)
        {
            string sFileName = pathfiles[i].Substring(pathfiles[i].LastIndexOf("/") + 1);
            if (sFileName.Contains(".meta"))
            {
                continue;
            }
            // Only names containing "4_" are loaded. Names with an "a", such as the suffixed
            // copies RE_getroute writes when a file already exists, are skipped. The key is the
            // file name without ".txt".
            if (!sFileName.Contains(@"4_"))
            {
                continue;
            }
            FileStream file = new FileStream(pathfiles[i], FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(file);
            string fileName = sFileName.Replace(".txt", string.Empty);
            if (!fileName.Contains("a"))
            {
                string content = sr.ReadToEnd();
                s_dtyPaths.Add(fileName, ReadTextAsset.ReadPath(content));
            }
        }


    }
}
