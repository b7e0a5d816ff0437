/*
 * Each frame it rotates by minus the speed times the frame time, so 50 degrees per second at
 * 0.02-second frames turns 1 degree clockwise.
 */
using UnityEngine;

/// <summary>
/// 自转组件：每帧绕自身Z轴按m_fRotateSpeed(度/秒)旋转，Forward为顺时针
/// </summary>
public class SelfRotate : MonoBehaviour
{
    public enum EmRotateDir
    {
        Forward,
    }

    public EmRotateDir m_RotateDir = EmRotateDir.Forward;
    public float m_fRotateSpeed = 50f;

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 1), -m_fRotateSpeed * Time.deltaTime);
    }
}
