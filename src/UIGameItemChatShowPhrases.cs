/*
 * Shows a phrase bubble by ID and destroys its own object after fAutoHideTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 座位旁显示的聊天短语气泡：上方座位的气泡翻转朝下，到时自动销毁
/// </summary>
public class UIGameItemChatShowPhrases : MonoBehaviour
{
    public void Set(int nPhrasesID, bool bUp, float fAutoHideTime)
    {
        Transform trBg = transform.FindChild("ImageBg");
        Vector3 v3Scale = trBg.localScale;
        // Only the sign of the y scale is set from bUp, so repeated calls never flip it back.
        v3Scale.y = bUp ? -Mathf.Abs(v3Scale.y) : Mathf.Abs(v3Scale.y);
        trBg.localScale = v3Scale;

        Text txPhrases = transform.FindChild("TextPhrases").GetComponent<Text>();
        // An unknown phrase ID shows empty text.
        txPhrases.text = AssetsLoadCtr.s_dtyChatPhrases.ContainsKey(nPhrasesID) ? AssetsLoadCtr.s_dtyChatPhrases[nPhrasesID] : string.Empty;

        // Cancelling first lets a new Set restart the countdown.
        CancelInvoke("AutoHide");
        Invoke("AutoHide", fAutoHideTime);
    }

    private void AutoHide()
    {
        Destroy(gameObject);
    }
}
