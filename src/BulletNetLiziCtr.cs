/*
 * Pooled particle net. When enabled, it moves under GameLogic's net holder while keeping its world
 * position, keeps its collider active for 0.3 s, and frees itself to GameObjPoolCtr after 0.5 s.
 * This is the same timing as BulletNetCtr, without the sprite animation.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 子弹网粒子控制
/// </summary>
public class BulletNetLiziCtr : MonoBehaviour
{
    private CapsuleCollider m_CapsuleCollider;

    float m_fColliderExistTime = 0.3f;//碰撞存在时间
    float m_fReturnTime = 0.5f;//子弹网存在时间
    bool m_bReturned = true;//子弹网是否回收

    private void Awake()
    {
        m_CapsuleCollider = transform.GetComponent<CapsuleCollider>();
    }

    void OnEnable()
    {
        ShowNet();
    }

    private void ShowNet()
    {
        transform.SetParent(GameLogic.instance.m_trFatherNet, true);
        transform.localScale = Vector3.one;
        m_bReturned = false;
        m_CapsuleCollider.enabled = true;
        StartCoroutine("DelayHide");
    }

    IEnumerator DelayHide()
    {
        yield return new WaitForSeconds(m_fColliderExistTime);
        m_CapsuleCollider.enabled = false;

        yield return new WaitForSeconds(m_fReturnTime - m_fColliderExistTime);
        if (!m_bReturned)
            GameObjPoolCtr.instance.FreeBulletNet(gameObject);
    }
}
