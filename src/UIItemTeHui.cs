/// <summary>
/// 礼包(特惠、每日、特惠礼包、直升礼包)内容中的一项：道具图标和数量，鱼币满万以"万"显示
/// </summary>
public class UIItemTeHui : UIItemShareReward
{
    protected override string CountText(int nPropID, int nCount)
    {
        if (nPropID == (int)GlobalDef.enPropId.yu_bi && nCount >= 10000 && nCount % 10000 == 0)
        {
            return "x" + (nCount / 10000) + "万";
        }
        return base.CountText(nPropID, nCount);
    }
}
