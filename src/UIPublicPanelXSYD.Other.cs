/*
 * Returns true as soon as any page in UICtr.s_liPages has ShowState set; an empty list gives
 * false.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIPublicPanelXSYD : UIPanelBase
{
    /// <summary>
    /// 是否有已经显示了的界面
    /// </summary>
    public bool HasShowPage()
    {
        for (int i = 0; i < UICtr.s_liPages.Count; i++)
        {
            if (UICtr.s_liPages[i].ShowState)
            {
                return true;
            }
        }
        return false;
    }

}
