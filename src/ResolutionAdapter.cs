/*
 * Letterboxes or pillarboxes the listed cameras to hold a fixed aspect, and points the canvas
 * scalers at height or width to suit. Awake records the screen size once per run into statics;
 * SetResolution compares that size's aspect with 1280:720 and with 1280:738, the constant window
 * size. When enabled, at most one instance per run also resizes the window and publishes the
 * camera ratio statically.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResolutionAdapter : MonoBehaviour
{
    public List<Camera> m_liCamera;
    public List<CanvasScaler> m_liCanvasScaler;

    static bool s_SetResolution = false;
    static bool s_Init = false;

    const int c_Exe_Width = 1280;
    const int c_Exe_Height = 738;
    public bool m_bSetResolution;
    static int s_OriScreenWidth = 1280;
    static int s_OriScreenHeight = 720;
    public static float s_Resolution_Width_Ratio = 1;
    public static float s_Resolution_Height_Ratio = 1;
    void Awake()
    {
        // Only the first Awake captures the screen size, so later instances keep computing from it
        // even after the window has been resized.
        if (!s_Init)
        {
            s_Init = true;
            s_OriScreenWidth = Screen.width;
            s_OriScreenHeight = Screen.height;
        }

        SetResolution();
    }

    /// <summary>
    /// 设置相机分辨率
    /// </summary>
    public void SetResolution()
    {
        Vector2 Exe_Resolution = new Vector2(c_Exe_Width, c_Exe_Height);
        Vector2 UI_Resolution = new Vector2(1280, 720);

        float hscale = s_OriScreenWidth * 1f / s_OriScreenHeight;
        float Exe_Scale = Exe_Resolution.x / Exe_Resolution.y;
        float PC_Scale = UI_Resolution.x / UI_Resolution.y;

        float ratio = 1;
        // Wider than 1280:720: cameras are narrowed and centred; a 2560x1080 screen gives ratio
        // 0.75, a viewport from x 0.125 of width 0.75, and a window width of 1706.
        if (hscale > PC_Scale)
        {
            foreach (CanvasScaler cs in m_liCanvasScaler)
            {
                if (cs)
                    cs.matchWidthOrHeight = 1;
            }

            ratio = s_OriScreenHeight * PC_Scale / s_OriScreenWidth;
            Rect camRect = new Rect((1 - ratio) / 2, 0, ratio, 1);
            foreach (Camera cam in m_liCamera)
            {
                if (cam)
                    cam.rect = camRect;
            }

            if (!s_SetResolution && m_bSetResolution)
            {
                s_SetResolution = true;
                Screen.SetResolution((int)(c_Exe_Width * (1 / ratio)), (int)(c_Exe_Height), false);
                s_Resolution_Width_Ratio = ratio;
                s_Resolution_Height_Ratio = 1;
            }
        }
        else if (hscale < Exe_Scale)
        {
            foreach (CanvasScaler cs in m_liCanvasScaler)
            {
                if (cs)
                    cs.matchWidthOrHeight = 0;
            }
            ratio = s_OriScreenWidth / Exe_Scale / s_OriScreenHeight;
            Rect camRect = new Rect(0, (1 - ratio) / 2, 1, ratio);
            foreach (Camera cam in m_liCamera)
            {
                if (cam)
                    cam.rect = camRect;
            }

            if (!s_SetResolution && m_bSetResolution)
            {
                s_SetResolution = true;
                Screen.SetResolution((int)(c_Exe_Width), (int)(c_Exe_Height * (1 / ratio)), false);
                s_Resolution_Width_Ratio = 1;
                s_Resolution_Height_Ratio = ratio;
            }
        }
        
        // Runs only when neither branch above matched, because a matching branch has either
        // already resized or faced the same conditions.
        if (!s_SetResolution && m_bSetResolution)
        {
            s_SetResolution = true;
            Screen.SetResolution((int)(c_Exe_Width), (int)(c_Exe_Height), false);
            s_Resolution_Width_Ratio = 1;
            s_Resolution_Height_Ratio = 1;
        }
    }
}
