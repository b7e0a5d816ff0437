/*
 * MonoBehaviour component that only carries a settable integer room identifier.
 */
using UnityEngine;

public class RoomID : MonoBehaviour {
    public RoomID()
    { }
    public int m_iID
    {
        get;
        set;
    }
}
