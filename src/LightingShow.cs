/*
 * Draws a short-lived lightning effect along a chain of points. Each consecutive pair of points
 * gets a stretched, rotated beam clone, and each point gets a ball clone. All clones sit under one
 * new parent object, which is destroyed two seconds later. GetPrefab picks the prefabs by color,
 * and Awake exposes the component through a static instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightingShow : MonoBehaviour
{
    public Transform[] m_points;
    /// <summary>
    /// Assigned in Awake, so it stays null until then; with several components, whichever ran Awake
    /// last is kept.
    /// </summary>
    public static LightingShow instance;

    private void Awake()
    {
        instance = this;
    }
    public enum EnLightColor
    {
        Normal,
        Blue,// 蓝色
        Yellow,// 黄色
    }

    public void Show(List<Vector3> points,EnLightColor enLightColor)
    {
        GameObject goLight, goLightBoll;
        GetPrefab(enLightColor,out goLight,out goLightBoll);
        Transform root = new GameObject().transform;

        float angle;
        float distance;
        Vector3 pos;
        Vector3 localScale1 = Vector3.one;
        Vector3 eulerAngles = Vector3.zero;

        // Starts at 1 so each step pairs a point with the one before; e.g. (0,0,0) to (3,4,0)
        // gives angle 53.13 degrees, distance 5, centre (1.5,2,0). With fewer than two points
        // nothing is spawned.
        for (int i = 1; i < points.Count; i++)
        {
            angle = Mathf.Atan2(points[i].y - points[i - 1].y, points[i].x - points[i - 1].x) * Mathf.Rad2Deg;
            distance = Vector3.Distance(points[i - 1], points[i]);
            pos = 0.5f * (points[i - 1] + points[i]);
            GameObject goLightClone = Instantiate(goLight);
            goLightClone.transform.SetParent(root);

            Vector3 localScale = goLight.transform.localScale;
            localScale1.x = distance;
            // Height keeps the prefab's aspect ratio scaled to the segment length, clamped to
            // 4..10; z stays 1 from its initial value.
            localScale1.y = Mathf.Clamp(distance / localScale.x * localScale.y, 4f, 10f);
            goLightClone.transform.localScale = localScale1;
            goLightClone.transform.position = pos;

            eulerAngles.z = angle;
            goLightClone.transform.eulerAngles = eulerAngles;

            GameObject goLightBollClone = Instantiate(goLightBoll);
            goLightBollClone.transform.SetParent(root);
            goLightBollClone.transform.position = points[i - 1];

            // Balls go on each segment's start point, so the final point needs one extra; n points
            // give n balls and n-1 beams.
            if (i == points.Count - 1)
            {
                GameObject goLightBollClone2 = Instantiate(goLightBoll);
                goLightBollClone2.transform.SetParent(root);
                goLightBollClone2.transform.position = points[i];
            }
        }
        Destroy(root.gameObject, 2f);
    }
    public void Show(Transform[] points, EnLightColor enLightColor)
    {
        List<Vector3> pointList = new List<Vector3>();
        for (int i = 0; i < points.Length; i++)
        {
            pointList.Add(points[i].position);
        }
        Show(pointList, enLightColor);

    }
    /// <summary>
    /// 光带预设体和 电球预设体
    /// </summary>
    private void GetPrefab(EnLightColor enLightColor,
     out GameObject goLight, out GameObject goLightBoll)
    {
        // Enum order gives the suffix: Normal 0, Blue 1, Yellow 2, e.g. "Game/Lighting_1".
        int lightColor = (int)enLightColor;
        goLight = AssetsLoadCtr.GetPrefab("Game/Lighting_" + lightColor);
        goLightBoll = AssetsLoadCtr.GetPrefab("Game/LightDianQiu_" + lightColor);
    }
}
