/*
 * Places up to 22 children of a parent transform on fixed points of a triangular pyramid scaled to
 * base edge fSideLength. Deploy collects and optionally renames the children, and ListAsPyramid
 * sets their local positions, on every inspector change and from the context menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListToPyramid : MonoBehaviour
{
    [SerializeField]
    private Transform m_trFather;
    [SerializeField]
    private bool bRename;
    [SerializeField]
    private int iRenameStartID;
    [SerializeField]
    private float fSideLength;
    /// <summary>
    /// Base edge length of the template below: its corners (-1.732, -1, -1) and (1.732, -1, -1) are
    /// 3.464 apart.
    /// </summary>
    private float fOriSideLength = 3.4641f;
    /// <summary>
    /// Twelve base-ring points (three corners with three points between each pair), then the apex,
    /// then three points down each slanted edge.
    /// </summary>
    Vector3[] m_av3Pos = new Vector3[]
        {
            new Vector3(0,-1,2),
            new Vector3(-0.433f,-1,1.25f),
            new Vector3(-0.866f,-1,0.5f),
            new Vector3(-1.299f,-1,-0.25f),
            new Vector3(-1.732f,-1,-1),

            new Vector3(-0.866f,-1,-1),
            new Vector3(0,-1,-1),
            new Vector3(0.866f,-1,-1),
            new Vector3(1.732f,-1,-1),

            new Vector3(1.299f,-1,-0.25f),
            new Vector3(0.866f,-1,0.5f),
            new Vector3(0.433f,-1,1.25f),

            new Vector3(0,2,0),
            new Vector3(0,1.25f,0.5f),
            new Vector3(0,0.5f,1),
            new Vector3(0,-0.25f,1.5f),

            new Vector3(-0.433f,1.25f,-0.25f),
            new Vector3(-0.866f,0.5f,-0.5f),
            new Vector3(-1.299f,-0.25f,-0.75f),

            new Vector3(0.433f,1.25f,-0.25f),
            new Vector3(0.866f,0.5f,-0.5f),
            new Vector3(1.299f,-0.25f,-0.75f)
        };
        

    private void OnValidate()
    {
        Deploy();
    }

    [ContextMenu("Deploy")]
    private void Deploy()
    {
        // There is no count check: fewer than 22 children fill only the first entries, and extra
        // children stay untouched.
        int iNeedcount = m_av3Pos.Length;
        int iCount = m_trFather.childCount;

        List<GameObject> liObj = new List<GameObject>();

        for (int i = 0; i < iCount; i++)
        {
            if (i < iNeedcount)
            {
                GameObject go = m_trFather.GetChild(i).gameObject;
                liObj.Add(go);
                if (bRename)
                {
                    go.name = string.Empty + (iRenameStartID + i);
                }
            }
        }
        ListAsPyramid(liObj);
    }

    private void ListAsPyramid(List<GameObject> liObj)
    {
        for (int i = 0; i < liObj.Count; i++)
        {
            // fSideLength 6.9282 doubles every template point, while the default 0 collapses all
            // of them onto the origin.
            liObj[i].transform.localPosition = m_av3Pos[i] * (fSideLength / fOriSideLength);
        }

    }
}
