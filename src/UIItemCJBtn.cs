/*
 * 抽奖按钮
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemCJBtn : MonoBehaviour
{
    private Image m_imgButton;              //按钮
    private Text m_txName;                  //文本
    private Button m_btnButton;             //按钮
    private int m_id;
    private bool m_bInit = false;      //是否已经初始化
    /// <summary>
    /// Runs its setup once, guarded by m_bInit, so repeated calls to Set never add a second click
    /// listener. It caches this object's Image and Button and the child Text. The ImageNoShow and
    /// ImageShow children are hidden because they serve only as sprite sources that are copied onto
    /// this button's own Image.
    /// </summary>
    void CheckInit()
    {
        if (m_bInit)
        {
            return;
        }
        m_bInit = true;
        m_imgButton = transform.GetComponent<Image>();
        m_txName = transform.FindChild("Text").GetComponent<Text>();
        m_btnButton = transform.GetComponent<Button>();
        m_btnButton.onClick.AddListener(() => { OnClick(m_btnButton); });
        transform.FindChild("ImageNoShow").gameObject.SetActive(false);
        transform.FindChild("ImageShow").gameObject.SetActive(false);
    }

    /// <summary>
    /// id indexes DataStorage.GoldenRaffleStepList, so it must be a valid index there. Each call
    /// resets the button to the ImageNoShow sprite and shows the entry's name.
    /// </summary>
    public void Set(int id)
    {
        CheckInit();
        m_id = id;
        m_imgButton.sprite = transform.FindChild("ImageNoShow").GetComponent<Image>().sprite;
        m_txName.text = DataConvert.ByteToString(DataStorage.GoldenRaffleStepList[id].name_, true);
    }

    void OnClick(Button btn)
    {
        if (btn == m_btnButton)
        {
            // Only reports the stored id to the panel singleton; the highlight changes only when
            // SetOnSelet is called.
            UIGamePanelChouJiangNew.instance.OnSelect(m_id);
        }
    }

    /// <summary>
    /// Needs Set to have run first, because it reads m_id and the cached components. true shows the
    /// ImageShow sprite and the name in the 55dcfa color at size 32; false shows the ImageNoShow
    /// sprite and the name in the 0173cb color at size 26.
    /// </summary>
    public void SetOnSelet(bool bTrue)
    {
        if (bTrue)
        {
            m_txName.text = "<color=#55dcfa>" + DataConvert.ByteToString(DataStorage.GoldenRaffleStepList[m_id].name_, true) + "</color>";
            m_txName.fontSize = 32;
            m_imgButton.sprite = transform.FindChild("ImageShow").GetComponent<Image>().sprite;
        }
        else
        {
            m_imgButton.sprite = transform.FindChild("ImageNoShow").GetComponent<Image>().sprite;
            m_txName.text = "<color=#0173cb>" + DataConvert.ByteToString(DataStorage.GoldenRaffleStepList[m_id].name_, true) + "</color>";
            m_txName.fontSize = 26;
        }
    }
}
