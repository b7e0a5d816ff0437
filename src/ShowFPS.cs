/*
 * Displays an estimated frame rate in a UI Text that survives scene loads. Update counts frames,
 * turns the count into a rate once at least 0.01 s of real time has passed, and copies that rate
 * to the shown value once every ten frames.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowFPS : MonoBehaviour
{
    private static bool s_bExist = false;

    private float m_LastUpdateShowTime = 0f;    //上一次更新帧率的时间;

    private float m_UpdateShowDeltaTime = 0.01f;//更新帧率的时间间隔;

    private int m_FrameUpdate = 0;//记录这段时间的ui帧数

    private float m_FPS = 0;//当前帧率

    public Text m_txFPS;

    void Awake()
    {
        if (ShowFPS.s_bExist == true)
        {
            Destroy(gameObject);
        }
        ShowFPS.s_bExist = true;
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        m_LastUpdateShowTime = Time.realtimeSinceStartup;
    }
    int frame, cii;
    void Update()
    {
        m_FrameUpdate++;
        if (Time.realtimeSinceStartup - m_LastUpdateShowTime >= m_UpdateShowDeltaTime)
        {
            // The rate is frames divided by the real seconds elapsed, so 3 frames over 0.012 s
            // gives 250.
            frame = (int)((float)m_FrameUpdate / (Time.realtimeSinceStartup - m_LastUpdateShowTime));
            m_FrameUpdate = 0;
            m_LastUpdateShowTime = Time.realtimeSinceStartup;
        }
        if (cii++ % 10 == 0)
        {
            m_FPS = frame;
            if (cii >= 10000) cii = 0;
        }
        m_txFPS.text = "FPS: " + m_FPS;
    }

}
