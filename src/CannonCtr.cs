/*
 * Plays the cannon's Body animations along with a brief muzzle flash. Firing or entering shows the
 * flash image for 0.1 s and plays the matching clip if it exists. It then queues a crossfade back
 * to the idle clip.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 炮的动画播放
/// </summary>
public class CannonCtr : MonoBehaviour
{
    private Animation m_ani;
    private Image m_imgFlash;

    private string m_sFire = "gongji";
    private string m_sIdle = "daiji";
    private string m_sEnter = "enter";

    void Awake()
    {
        m_ani = transform.FindChild("Body").GetComponent<Animation>();

        Transform trImageFlash = transform.FindChild("ImageFlash");
        if (trImageFlash)
        {
            // The flash object is activated once; after that, only its Image is switched on and
            // off.
            trImageFlash.gameObject.SetActive(true);
            m_imgFlash = trImageFlash.GetComponent<Image>();
            if (m_imgFlash)
                m_imgFlash.enabled = false;
        }
    }

    /// <summary>
    /// 播放开炮动画
    /// </summary>
    public void PlayFire()
    {
        ShowFlash();
        // Stopping first lets a new shot restart the clip from its beginning.
        m_ani.Stop();
        if (m_ani[m_sFire])
        {
            m_ani.Play(m_sFire);
        }
        if (m_ani[m_sIdle])
        {
            // The queued crossfade starts idle only after the clip played above has finished.
            m_ani.CrossFadeQueued(m_sIdle);
        }
    }

    /// <summary>
    /// 播放进入动画
    /// </summary>
    public void PlayEnter()
    {
        ShowFlash();
        m_ani.Stop();
        if (m_ani[m_sEnter])
        {
            m_ani.Play(m_sEnter);
        }
        if (m_ani[m_sIdle])
        {
            m_ani.CrossFadeQueued(m_sIdle);
        }
    }

    private void ShowFlash()
    {
        if (m_imgFlash)
        {
            m_imgFlash.enabled = true;
            // Each call schedules its own hide by name; a second shot within 0.1 s adds another
            // hide without cancelling the first.
            Invoke("HideFlash", 0.1f);
        }
    }

    private void HideFlash()
    {
        if (m_imgFlash)
        {
            m_imgFlash.enabled = false;
        }
    }
}
