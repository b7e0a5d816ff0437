/*
 * Fills one entry of a list with an icon, a rate text and a name. Set binds the children once
 * through CheckInit, then loads the icon sprite by name. The new marker shows only when
 * nSpecialType is 1.
 */
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGameItemYuZhongItem : MonoBehaviour
{
    Image m_imgIcon;
    Text m_txRate;
    Text m_txName;
    Image m_imgNew;

    #region 变量
    private bool m_bInited = false;
    #endregion

    #region 定义
    private void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_imgIcon = transform.FindChild("Image").GetComponent<Image>();
        m_txRate = transform.FindChild("TextRate").GetComponent<Text>();
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_imgNew = transform.FindChild("ImageNew").GetComponent<Image>();
    }
    #endregion

    #region 方法
    public void Set(string sIconName, string sRate, string sName, int nSpecialType)
    {
        CheckInit();
        Util.MatchingSpriteFromDty(m_imgIcon, sIconName, AssetsLoadCtr.s_dtyYuZhongPageIcon);
        m_txRate.text = sRate;
        m_txName.text = sName;
        // Any other value, such as 0 or 2, hides the marker.
        m_imgNew.gameObject.SetActive(nSpecialType == 1);
    }
    #endregion
}
