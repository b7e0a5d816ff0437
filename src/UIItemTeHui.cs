/*
 * Fills a reward row like its base, then rewrites the count label in units of 万 when the fish-coin
 * amount is an exact multiple of ten thousand.
 */
using UnityEngine.UI;

/// <summary>
/// 礼包(特惠、每日、特惠礼包、直升礼包)内容中的一项：道具图标和数量，鱼币满万以"万"显示
/// </summary>
public class UIItemTeHui : UIItemShareReward
{
    public new void Set(int nItemID, int nPropID, int nCount)
    {
        base.Set(nItemID, nPropID, nCount);
        // For example, 30000 becomes "X3万". 25000 leaves 5000 as the remainder, so the base label
        // is kept.
        if (nPropID == (int)GlobalDef.enPropId.yu_bi && nCount >= 10000 && nCount % 10000 == 0)
        {
            transform.FindChild("TextCount").GetComponent<Text>().text = "X" + (nCount / 10000) + "万";
        }
    }
}
