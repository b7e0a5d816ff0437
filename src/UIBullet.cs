/*
 * Moves a bullet each frame along its muzzle direction, or toward a locked fish, and bounces it
 * off the 128×72 scene edges. It then compares its distance to every active fish clone in
 * GameLogic.s_dtyFishClones. On a hit it flashes the fish through OneFish.OnHit, places a pooled
 * net chosen by m_nNetID and destroys itself. OnDestroy then returns the local player's bullet
 * count and removes the bullet's own entry from GameLogic.s_dtyBullets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 子弹飞行控制：沿炮口方向飞行，碰到屏幕边反弹，锁定时追向目标鱼；
/// 碰到鱼（鱼的克隆体）时在该处撒网，回收自己并归还本家的在飞子弹数
/// </summary>
public class UIBullet : MonoBehaviour
{
    private const string TAG = "UIBullet-> ";

    /// <summary>
    /// 渔网ID，也是 NetModel 下渔网的名字。普通子弹按炮台外形设置，能量、暴击子弹用预置自带的
    /// </summary>
    public KEYS.BulletAndNetID m_nNetID;
    public float m_fSpeed = 60f;            //每秒飞行距离（场景单位，屏幕宽128）
    public float m_fRotateSpeed = 720f;     //自转速度，度每秒
    public float m_fHitRadius = 2f;         //最小碰撞半径

    [HideInInspector]
    public int m_iBulletID;
    [HideInInspector]
    public int m_iChairId = -1;             //只有本家本地发射的子弹设置

    private Vector3 m_v3Dir;
    private bool m_bInit;
    private bool m_bRotate;
    private bool m_bHit;
    private Transform m_trTarget;
    private Vector2 m_v2SceneSize = new Vector2(128f, 72f);

    public void SetNetID(int nNetID)
    {
        m_nNetID = (KEYS.BulletAndNetID)nNetID;
    }

    public void SetRotate(bool bRotate)
    {
        m_bRotate = bRotate;
    }

    public void SetTarget(Transform trTarget)
    {
        m_trTarget = trTarget;
    }

    /// <summary>
    /// 补上消息延迟的飞行时间
    /// </summary>
    public void SpeedUp(float fTime)
    {
        Move(fTime);
    }

    private void CheckInit()
    {
        if (m_bInit) return;
        m_bInit = true;
        // The direction is taken once, at the first move, from the rotation at that moment, so a
        // rotation set after spawning but before the first Update still counts. Zeroing z keeps
        // the motion in the screen plane.
        m_v3Dir = transform.rotation * Vector3.up;
        m_v3Dir.z = 0;
        m_v3Dir = m_v3Dir.normalized;
    }

    private void Update()
    {
        if (m_bHit) return;
        Move(Time.deltaTime);
        if (m_bRotate)
        {
            transform.Rotate(new Vector3(0, 0, 1), m_fRotateSpeed * Time.deltaTime);
        }
        CheckHit();
    }

    private void Move(float fTime)
    {
        CheckInit();
        // 目标鱼已死（克隆体回收或隐藏）时放弃锁定，按当前方向直飞
        if (m_trTarget && !m_trTarget.gameObject.activeInHierarchy)
        {
            m_trTarget = null;
        }
        Vector3 v3Pos = transform.position;
        if (m_trTarget)
        {
            Vector3 v3ToTarget = m_trTarget.position - v3Pos;
            v3ToTarget.z = 0;
            // When the bullet sits almost on the target, it keeps its last direction instead of
            // normalizing a near-zero vector.
            if (v3ToTarget.sqrMagnitude > 0.0001f)
            {
                m_v3Dir = v3ToTarget.normalized;
            }
        }
        v3Pos += m_v3Dir * m_fSpeed * fTime;
        // 屏幕边反弹
        if (v3Pos.x < 0 || v3Pos.x > m_v2SceneSize.x)
        {
            // The overshoot is mirrored back inside: x = 130 in the 128-wide scene becomes
            // 2×128−130 = 126, and the x direction flips.
            v3Pos.x = v3Pos.x < 0 ? -v3Pos.x : 2 * m_v2SceneSize.x - v3Pos.x;
            m_v3Dir.x = -m_v3Dir.x;
        }
        if (v3Pos.y < 0 || v3Pos.y > m_v2SceneSize.y)
        {
            v3Pos.y = v3Pos.y < 0 ? -v3Pos.y : 2 * m_v2SceneSize.y - v3Pos.y;
            m_v3Dir.y = -m_v3Dir.y;
        }
        transform.position = v3Pos;
        if (!m_bRotate)
        {
            // Turns the sprite to face its travel: Atan2(-x, y) gives 0° for straight up and 90°
            // for the direction (-1, 0), matching the rotation*up read in CheckInit.
            transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(-m_v3Dir.x, m_v3Dir.y) * Mathf.Rad2Deg);
        }
    }

    /// <summary>
    /// 与鱼的克隆体（z=0 平面上鱼在屏幕上的位置）比距离；锁定时只打目标鱼
    /// </summary>
    private void CheckHit()
    {
        Vector3 v3Pos = transform.position;
        foreach (KeyValuePair<int, GameObject> kv in GameLogic.s_dtyFishClones)
        {
            GameObject goClone = kv.Value;
            if (!goClone || !goClone.activeInHierarchy) continue;
            // While locked, every other fish is skipped, so the bullet passes through them.
            if (m_trTarget && goClone.transform != m_trTarget) continue;
            Vector3 v3Fish = goClone.transform.position;
            Vector3 v3Scale = goClone.transform.localScale;
            // The hit radius is half the clone's smaller scale axis, but at least m_fHitRadius.
            // For example, scale (10, 6) gives 3 and scale (2, 2) gives the minimum 2.
            float fRadius = Mathf.Max(m_fHitRadius, Mathf.Min(v3Scale.x, v3Scale.y) * 0.5f);
            float fDx = v3Fish.x - v3Pos.x;
            float fDy = v3Fish.y - v3Pos.y;
            if (fDx * fDx + fDy * fDy <= fRadius * fRadius)
            {
                Hit(goClone);
                return;
            }
        }
    }

    private void Hit(GameObject goClone)
    {
        // Set first so Update stops moving and testing for the rest of the frame, because Destroy
        // takes effect only at the end of the frame.
        m_bHit = true;
        // 没有碰撞系统：渔网碰到鱼的闪烁由这里直接通知
        OriFish oriFish = goClone.GetComponent<OriFish>();
        if (oriFish && oriFish.m_goOrifish)
        {
            OneFish oneFish = oriFish.m_goOrifish.GetComponent<OneFish>();
            if (oneFish)
            {
                oneFish.OnHit();
            }
        }
        ShowNet();
        Destroy(gameObject);
    }

    private void ShowNet()
    {
        // Nets are pooled under the net ID as a string. A missing net is only logged, and Hit
        // still destroys the bullet.
        GameObject goNet = GameObjPoolCtr.instance.GetBulletNet(((int)m_nNetID).ToString());
        if (!goNet)
        {
            Debug.LogError(TAG + "net not found:" + (int)m_nNetID);
            return;
        }
        Vector3 v3Pos = transform.position;
        goNet.transform.position = v3Pos;
        goNet.SetActive(true);
    }

    private void OnDestroy()
    {
        // 本家本地子弹在开火时计数，消失时归还
        if (m_iChairId >= 0 && m_iChairId == GameLogic.s_iSelfChairID && GameLogic.s_iCurBulletCount > 0)
        {
            GameLogic.s_iCurBulletCount--;
        }
        GameObject goBullet;
        // The entry is removed only if it still holds this object; an entry holding another object
        // under the same ID is left in place.
        if (GameLogic.s_dtyBullets.TryGetValue(m_iBulletID, out goBullet) && goBullet == gameObject)
        {
            GameLogic.OperateDtyBulletsRemove(m_iBulletID);
        }
    }
}
