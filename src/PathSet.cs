/*
 * Holds a 2D or 3D path mode chosen in the inspector and reapplies it through SetMode on Awake, on
 * every inspector edit and from the context menu.
 */
using UnityEngine;

public class PathSet : MonoBehaviour
{
    public enum EmPathMode
    {
        Mode2D,
        Mode3D
    }

    [SerializeField]
    public EmPathMode m_emPathMode;

    private void Awake()
    {
        SetMode();
    }

    private void OnValidate()
    {
        SetMode();
    }

    [ContextMenu("SetMode")]
    private void SetMode()
    {
        switch (m_emPathMode)
        {
            case EmPathMode.Mode2D:
                break;
            case EmPathMode.Mode3D:
                break;
        }
    }
}
