/*
 * Instantiates two prefab lists, either directly from Awake or after m_fDelay seconds. Every
 * m_ObjNormal entry is always created, and each m_ObjOnlyOne entry only when no active object
 * already has its name.
 */
using UnityEngine;
/// <summary>
/// 加载流程完毕后实例化的异步加载资源
/// </summary>
public class SceneInitCtr : MonoBehaviour {

    public GameObject[] m_ObjNormal;
    public GameObject[] m_ObjOnlyOne;//这里边的物体只加载1次
    /// <summary>
    /// 开机加载多少秒后才开始实例化，主界面为2秒
    /// </summary>
    public float m_fDelay = 0;

    void Awake()
    {
        if (m_fDelay > 0) Invoke("Init", m_fDelay);
        else Init();
    }
    void Init()
    {
        for (int i = 0; i < m_ObjNormal.Length; i++)
        {
            GameObject obj = GameObject.Instantiate(m_ObjNormal[i]);
            obj.name = m_ObjNormal[i].name;
        }
        for (int i = 0; i < m_ObjOnlyOne.Length; i++)
        {
            //检测是否有同名物体，如果有不实例化
            GameObject objExist = GameObject.Find(m_ObjOnlyOne[i].name);
            if(!objExist)
            {
                GameObject obj = GameObject.Instantiate(m_ObjOnlyOne[i]);
                // Naming the copy after the prefab, without Unity's (Clone) suffix, lets the Find
                // above match it on a later load; Find ignores inactive objects.
                obj.name = m_ObjOnlyOne[i].name;
            }
        }
    }
}
