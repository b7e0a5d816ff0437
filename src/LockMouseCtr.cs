/*
 * Shows a lock marker over a target fish and moves it there every 0.02 seconds, keeping the
 * marker's own z. Following stops on its own once the target is destroyed or no longer a child of
 * GameLogic.instance.m_trFatherFishClone.
 */
using UnityEngine;

public class LockMouseCtr : MonoBehaviour {
    private const string TAG = "LockMouseCtr-> ";

    public static LockMouseCtr instance;
    public Transform m_trLockMouse;

    private bool m_bShowed;
    private float m_fZPos;
    private Transform m_trTarget;

    void Awake()
    {
        instance = this;

        // Stored once so the marker keeps its original depth while it copies only the target's x
        // and y.
        m_fZPos = m_trLockMouse.position.z;
        m_trLockMouse.gameObject.SetActive(false);
    }

    public void OpenFollow(Transform trTarget)
    {
        m_trTarget = trTarget;

        // When already showing, only the target changes; the repeating update already running
        // follows the new one.
        if (!m_bShowed)
        {
            m_bShowed = true;
            // Placing the marker before activating it keeps it from showing for one frame at its
            // old position.
            UpdatePos();
            m_trLockMouse.gameObject.SetActive(true);
            InvokeRepeating("UpdatePos", 0, 0.02f);
        }
    }

    public void StopFollow()
    {
        m_bShowed = false;
        m_trLockMouse.gameObject.SetActive(false);
        CancelInvoke("UpdatePos");
    }

    private void UpdatePos()
    {
        if (m_trTarget && m_trTarget.parent == GameLogic.instance.m_trFatherFishClone)
        {
            Vector3 v3Pos = m_trTarget.position;
            v3Pos.z = m_fZPos;
            m_trLockMouse.position = v3Pos;
        }
        else
        { 
            StopFollow();
        }
    }
}
