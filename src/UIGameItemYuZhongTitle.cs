/*
 * Shows a title line: Set binds the single text child once through CheckInit, then writes the
 * given string into it.
 */
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGameItemYuZhongTitle : MonoBehaviour
{
    Text m_txTitle;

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
        m_txTitle = transform.FindChild("Text").GetComponent<Text>();
    }
    #endregion

    #region 方法
    public void Set(string sTitle)
    {
        CheckInit();
        m_txTitle.text = sTitle;
    }
    #endregion
}
