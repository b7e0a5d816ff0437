/*
 * Runs the life of one pooled fishing net. When enabled, it moves under GameLogic's net holder,
 * keeps its collider on for 0.3 s, and returns itself to GameObjPoolCtr at 0.5 s. Update cycles
 * the net's sprite frames so the whole sequence plays once in that 0.5 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 子弹网控制
/// </summary>
public class BulletNetCtr : MonoBehaviour
{
    public KEYS.BulletAndNetID m_nNetID;

    private CapsuleCollider m_CapsuleCollider;
    public bool m_bRotateSelf; //网是否自转，网2、3 是动态序列帧，不自转

    //动态网
    Image m_imgNet1;
    Image m_imgNet2;
    Sprite[] m_spNets;
    int m_iNet3TextureSize;
    int m_iNet3TextureID;
    float m_fNowTime;
    float m_fColliderExistTime = 0.3f;//碰撞存在时间
    float m_fReturnTime = 0.5f;//子弹网存在时间
    bool m_bReturned = true;//子弹网是否回收
    public float m_fChangeCD = 0.05f;
    private float m_fLastChangeTime = -1f;

    private void Awake()
    {
        m_CapsuleCollider = transform.GetComponent<CapsuleCollider>();

        // Frames are loaded by the numeric value of the net ID.
        m_spNets = AssetsLoadCtr.GetUINetSprite(((int)m_nNetID).ToString());
        m_iNet3TextureSize = m_spNets.Length;

        Transform trChild = transform.FindChild("Image");
        if (trChild)
        {
            m_imgNet1 = trChild.GetComponent<Image>();
            if (m_iNet3TextureSize > 0)
            {
                m_imgNet1.sprite = m_spNets[0];
            }
        }

        // Spreads the frames over the net's lifetime: 10 frames give 0.05 s per frame.
        m_fChangeCD = m_fReturnTime / m_spNets.Length;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        m_fNowTime = Time.time;
        // With one frame or none there is nothing to animate.
        if (m_iNet3TextureSize > 1)
        {
            if (m_fNowTime - m_fLastChangeTime > m_fChangeCD)
            {
                // Wraps back to the first frame after the last one; the index is then used and
                // advanced.
                if (m_iNet3TextureID >= m_iNet3TextureSize)
                {
                    m_iNet3TextureID = 0;
                }
                m_fLastChangeTime = m_fNowTime;
                if (m_imgNet1)
                    m_imgNet1.sprite = m_spNets[m_iNet3TextureID++];
            }
        }
    }

    void OnEnable()
    {
        ShowNet();
    }

    private void ShowNet()
    {
        // Passing true keeps the world position, so the net stays where it was placed when it
        // moves under the shared parent.
        transform.SetParent(GameLogic.instance.m_trFatherNet, true);
        transform.localScale = Vector3.one;
        m_bReturned = false;
        m_CapsuleCollider.enabled = true;
        // Restarts the frame sequence each time the net is reused from the pool.
        m_iNet3TextureID = 0;
        StartCoroutine("DelayHide");

        if (m_imgNet1 && m_bRotateSelf)
            m_imgNet1.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
    }

    IEnumerator DelayHide()
    {
        yield return new WaitForSeconds(m_fColliderExistTime);
        m_CapsuleCollider.enabled = false;

        // Waits the remaining 0.2 s, so the net is freed 0.5 s after it was enabled.
        yield return new WaitForSeconds(m_fReturnTime - m_fColliderExistTime);
        if (!m_bReturned)
            GameObjPoolCtr.instance.FreeBulletNet(gameObject);
    }
}
