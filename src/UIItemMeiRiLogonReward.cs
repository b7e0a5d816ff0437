/*
 * Shows one day's cell in a daily login reward strip: a day label, a gold amount drawn as sprite
 * digits through ChildList, and a look chosen by the claim state. Set fills the whole cell and
 * ends with ChangeGetState, which can also be called alone later to move the cell between states.
 * Both rely on CheckInit having cached the child objects, which Awake or the first Set does,
 * whichever runs first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemMeiRiLogonReward : MonoBehaviour
{
    /// <summary>
    /// The numeric values 0, 1 and 2 matter: ChangeGetState turns them into the sprite key for the
    /// background, so reordering the members changes which background is shown.
    /// </summary>
    public enum EmGetState
    {
        GOT = 0,//已领取
        WAITTOGET,//待领取
        NOTGET,//未领取
    };

    EmGetState m_emGetState = EmGetState.NOTGET;

    bool m_bInited = false;
    protected ChildList m_ChildList;
    protected GameObject m_goImageBox;
    protected GameObject m_goImageCover;
    protected Text m_txDay;
    protected Image m_imgBg;

    void Awake()
    {
        CheckInit();
    }
    void CheckInit()
    {
        if (m_bInited == true)
            return;
        m_bInited = true;
        m_ChildList = transform.FindChild("PanelGoldNum").GetComponent<ChildList>();
        m_goImageBox = transform.FindChild("ImageBox").gameObject;
        m_goImageCover = transform.FindChild("ImageCover").gameObject;
        m_txDay = transform.FindChild("TextDay").GetComponent<Text>();
        m_imgBg = transform.FindChild("ImageBg").GetComponent<Image>();
    }
    public void Set(uint uDay, string sNums, EmGetState emGetState)
    {
        // Set calls CheckInit as well because Awake does not run on an object that has never been
        // active, so Set may arrive first.
        CheckInit();
        m_txDay.text = "第" + uDay + "天";
        m_ChildList.SetList(sNums, AssetsLoadCtr.s_dtyRoomGoldNumSp);
        ChangeGetState(emGetState);
    }

    public void ChangeGetState(EmGetState emGetState)
    {
        m_emGetState = emGetState;
        Util.MatchingSpriteFromDty(m_imgBg, ((int)emGetState).ToString(), AssetsLoadCtr.s_dtyMeiRiLoginRewardBgSp);
        // Each state pairs box and cover visibility with its own day-label colour: GOT shows the
        // cover, WAITTOGET shows the box, and NOTGET shows neither.
        switch(emGetState)
        {
            case EmGetState.GOT:
                {
                    m_goImageBox.SetActive(false);
                    m_goImageCover.SetActive(true);
                    m_txDay.color = new Color(0.51f, 0.17f, 0.886f);
                }
                break;
            case EmGetState.WAITTOGET:
                {
                    m_goImageBox.SetActive(true);
                    m_goImageCover.SetActive(false);
                    m_txDay.color = new Color(0.7f, 0.32f, 0.035f);
                }
                break;
            case EmGetState.NOTGET:
                {
                    m_goImageBox.SetActive(false);
                    m_goImageCover.SetActive(false);
                    m_txDay.color = new Color(0.016f, 0.345f, 0.733f);
                }
                break;
        }
    }
    
}
