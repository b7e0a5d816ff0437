/*
 * Shows a speech bubble over a hit fish. The first call clones the dialog template from GameLogic
 * under the template's parent, and later calls reuse that clone. Each call picks a random line,
 * shows the bubble and restarts a three-second hide timer. Update keeps the bubble on the fish
 * while it is shown, and the clone is destroyed with this object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 鱼被打中时冒出的对话框：复制 GameLogic 的对话框模板，随机一句鱼的语录，跟着鱼走几秒后隐藏
/// </summary>
public class FishDialogCtr : MonoBehaviour
{
    private GameObject m_goDialog;
    private Text m_txDialog;
    private OneFish m_OneFish;
    private float m_fShowTime = 3f;

    public void ShowFishDialog()
    {
        if (AssetsLoadCtr.s_dtyFishDialog == null || AssetsLoadCtr.s_dtyFishDialog.Count == 0)
        {
            return;
        }
        if (!m_goDialog)
        {
            GameObject goModel = GameLogic.instance.m_goFishDialog;
            m_goDialog = Instantiate(goModel);
            m_goDialog.transform.SetParent(goModel.transform.parent);
            m_goDialog.transform.localScale = Vector3.one;
            m_txDialog = m_goDialog.transform.FindChild("Text").GetComponent<Text>();
            m_OneFish = GetComponent<OneFish>();
        }
        // The int overload of Random.Range excludes the upper bound, so the index is 0 to Count-1;
        // if the keys are not those numbers, the previous line of text stays.
        int nIndex = Random.Range(0, AssetsLoadCtr.s_dtyFishDialog.Count);
        if (AssetsLoadCtr.s_dtyFishDialog.ContainsKey(nIndex))
        {
            m_txDialog.text = AssetsLoadCtr.s_dtyFishDialog[nIndex];
        }
        m_goDialog.SetActive(true);
        RefreshPos();
        // Cancelling first means a repeat hit gets a full three seconds instead of an earlier
        // timer hiding it.
        CancelInvoke("HideFishDialog");
        Invoke("HideFishDialog", m_fShowTime);
    }

    private void Update()
    {
        if (m_goDialog && m_goDialog.activeSelf)
        {
            RefreshPos();
        }
    }

    private void RefreshPos()
    {
        // Without a OneFish component the bubble follows this object's own position.
        m_goDialog.transform.position = m_OneFish ? m_OneFish.GetFishClonePos() : transform.position;
    }

    private void HideFishDialog()
    {
        if (m_goDialog)
        {
            m_goDialog.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        if (m_goDialog)
        {
            Destroy(m_goDialog);
        }
    }
}
