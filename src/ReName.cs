/*
 * Renames each direct child of parent to a number counting up from startID, on Awake, on every
 * Inspector edit and from a context menu.
 */
using System.Collections.Generic;
using UnityEngine;


public class ReName : MonoBehaviour
{
    [SerializeField]
    int startID;

    [SerializeField]
    Transform parent;

    void Awake()
    {
        Deploy();
    }

    void OnValidate()
    {
        Deploy();
    }

    [ContextMenu("Deploy")]
    void Deploy()
    {
        List<GameObject> objs = new List<GameObject>();

        foreach (Transform tra in parent)
        {
            objs.Add(tra.gameObject);
        }
        for (int i = 0; i < objs.Count; i++)
        {
            // With startID 5, three children are named 5, 6 and 7 in hierarchy order.
            objs[i].name = $"{startID + i}";
        }
    }
}
