/*
 * Fish catalogue panel. Awake wires the close and background buttons, starts hidden and builds
 * every row once from the config text. Show clears any hide callback; ShowAndCallback sets one
 * after Show, and closing runs it at most once.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 鱼种图鉴界面，可带一个关闭后的回调（从抽奖界面打开时关闭后回到抽奖界面）
/// </summary>
public class UIGamePanelYuZhong : UIPanelBase
{
    public static UIGamePanelYuZhong instance;

    private Button m_btnExit;
    private Button m_btnBlack;
    private Action m_AcOnHide;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Transform trSelf = transform.FindChild("PanelYuZhong");
        Transform trContent = trSelf.FindChild("PanelContent");
        SetSelfAndContent(trSelf, trContent, EmShowType.Scale1, Ease.Linear);
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trSelf.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit.onClick.AddListener(OnClickClose);
        m_btnBlack.onClick.AddListener(OnClickClose);
        base.Hide(false);
        CreateRows(trContent.FindChild("ScrollView/Viewport/Content"));
    }

    // The catalogue's rows from YuZhongConfig, one a line: a heading, or a fish "icon,rate,name,special" (the icon keyed
    // by the fish type, special 1 marks it new). The list's rows ItemTitle and Item are the templates.
    private void CreateRows(Transform trList)
    {
        GameObject goTitleModel = trList.FindChild("ItemTitle").gameObject;
        GameObject goItemModel = trList.FindChild("Item").gameObject;
        goTitleModel.SetActive(false);
        goItemModel.SetActive(false);
        foreach (string sLine in AssetsLoadCtr.s_sYuZhongConfigText.Split('\n'))
        {
            string[] sParts = sLine.Trim().Split(',');
            // Blank or whitespace-only lines trim to an empty first field and are skipped; any
            // line with fewer than four fields, such as "a,b,c", becomes a title.
            if (sParts[0].Length == 0)
            {
                continue;
            }
            GameObject goRow = Instantiate(sParts.Length < 4 ? goTitleModel : goItemModel);
            goRow.transform.SetParent(trList);
            goRow.transform.localScale = Vector3.one;
            goRow.SetActive(true);
            if (sParts.Length < 4)
            {
                Util.AddAnyComponent<UIGameItemYuZhongTitle>(goRow).Set(sParts[0]);
            }
            else
            {
                // Example: "12,100,Shark,1" gives icon key "12", rate "100", name "Shark" and
                // special 1; if the fourth field is not an int, int.Parse throws and later rows
                // are not built.
                Util.AddAnyComponent<UIGameItemYuZhongItem>(goRow).Set(sParts[0], sParts[1], sParts[2], int.Parse(sParts[3]));
            }
        }
    }

    public override void Show()
    {
        m_AcOnHide = null;
        base.Show();
    }

    public void ShowAndCallback(Action AcOnHide)
    {
        Show();
        // Set after Show, because Show clears m_AcOnHide.
        m_AcOnHide = AcOnHide;
    }

    private void OnClickClose()
    {
        AudioCtr.instance.PlayKeySound();
        base.Hide(true);
        if (m_AcOnHide != null)
        {
            // The callback is cleared before it runs, so closing again from inside it won't run it
            // a second time.
            Action ac = m_AcOnHide;
            m_AcOnHide = null;
            ac();
        }
    }
}
