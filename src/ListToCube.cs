/*
 * Arranges the children of a parent transform on the edges of a cube centred on the parent's local
 * origin, with iSideCount points per edge counting both corners. Deploy clamps the count, checks
 * that there are enough children and optionally renames them. ListAsPyramid then sets their local
 * positions: the eight corners first, then each edge's interior points in a fixed edge order.
 * Deploy reruns on every inspector change and from the context menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListToCube : MonoBehaviour
{
    [SerializeField]
    private Transform m_trFather;
    [SerializeField]
    private bool bRename;
    [SerializeField]
    private int iRenameStartID;
    [SerializeField]
    private float fSideLength;

    [SerializeField]
    private int iSideCount = 2;

    private void OnValidate()
    {
        Deploy();
    }

    [ContextMenu("Deploy")]
    private void Deploy()
    {
        // Each edge needs at least its two corners, and the clamped value is written back to the
        // serialized field.
        if (iSideCount < 2)
        {
            iSideCount = 2;
        }

        // Eight corners plus iSideCount - 2 interior points on each of the twelve edges, so
        // iSideCount 4 needs 8 + 12 * 2 = 32 children.
        int iNeedcount = 8 + 12 * (iSideCount - 2);
        int iCount = m_trFather.childCount;
        int iDelta = iNeedcount - iCount;
        // Too few children logs the shortfall and moves nothing. Too many only logs, and children
        // past iNeedcount stay where they are.
        if (iDelta > 0)
        {
            Debug.Log("少了 " + Mathf.Abs(iDelta) + " 个点");
            return;
        }
        if (iDelta < 0)
        {
            Debug.Log("多了 " + Mathf.Abs(iDelta) + " 个点");
        }
        List<GameObject> liObj = new List<GameObject>();
        
        for (int i = 0; i < iCount; i++)
        {
            if (i < iNeedcount)
            {
                GameObject go = m_trFather.GetChild(i).gameObject;
                liObj.Add(go);
                if (bRename)
                {
                    // With iRenameStartID 100 the children are named 100, 101, 102 and so on, in
                    // child order.
                    go.name = string.Empty + (iRenameStartID + i);
                }
            }
        }
        ListAsPyramid(liObj);
    }

    private void ListAsPyramid(List<GameObject> liObj)
    {
        // Corners sit at plus or minus half the side, so fSideLength 2 gives ±1. Entries 0 to 3
        // form the top face (positive y) and 4 to 7 the bottom, each face listed around its ring.
        float fhalf = fSideLength / 2;
        Vector3[] av3Pos = new Vector3[]
        {
            new Vector3(fhalf, fhalf, -fhalf),
            new Vector3(fhalf, fhalf, fhalf),
            new Vector3(-fhalf, fhalf, fhalf),
            new Vector3(-fhalf, fhalf, -fhalf),
            new Vector3(fhalf, -fhalf, -fhalf),
            new Vector3(fhalf, -fhalf, fhalf),
            new Vector3(-fhalf, -fhalf, fhalf),
            new Vector3(-fhalf, -fhalf, -fhalf)
        };

        int iIndex = 0;
        for (int i = 0; i < 8; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[i];
        }

        // Each loop below fills one edge with iDelta points at fractions (i + 1) / (iDelta + 1)
        // from its start corner, which are 1/3 and 2/3 when iDelta is 2. The edges come in this
        // order: four top, four bottom, then four vertical from bottom corner to top corner.
        int iDelta = iSideCount - 2;
        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[1] + (av3Pos[0] - av3Pos[1]) * (i + 1) / (iDelta + 1);
        }

        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[2] + (av3Pos[1] - av3Pos[2]) * (i + 1) / (iDelta + 1);
        }

        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[3] + (av3Pos[2] - av3Pos[3]) * (i + 1) / (iDelta + 1);
        }

        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[0] + (av3Pos[3] - av3Pos[0]) * (i + 1) / (iDelta + 1);
        }

        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[5] + (av3Pos[4] - av3Pos[5]) * (i + 1) / (iDelta + 1);
        }

        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[6] + (av3Pos[5] - av3Pos[6]) * (i + 1) / (iDelta + 1);
        }

        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[7] + (av3Pos[6] - av3Pos[7]) * (i + 1) / (iDelta + 1);
        }

        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[4] + (av3Pos[7] - av3Pos[4]) * (i + 1) / (iDelta + 1);
        }



        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[4] + (av3Pos[0] - av3Pos[4]) * (i + 1) / (iDelta + 1);
        }

        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[5] + (av3Pos[1] - av3Pos[5]) * (i + 1) / (iDelta + 1);
        }

        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[6] + (av3Pos[2] - av3Pos[6]) * (i + 1) / (iDelta + 1);
        }

        for (int i = 0; i < iDelta; i++)
        {
            liObj[iIndex++].transform.localPosition = av3Pos[7] + (av3Pos[3] - av3Pos[7]) * (i + 1) / (iDelta + 1);
        }
    }
}
