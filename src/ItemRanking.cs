using UnityEngine;

/**   
 * @file     GameLevelRankListDataGrouth.cs
 * @brief    排行榜
 * @date     2015/03/18
 */

/// <summary>
/// 游戏
/// </summary>
public class ItemRanking
{
    #region 数据声明

    /// <summary>
    /// 财富类型
    /// </summary>
    public int iGameLevel;

    /// <summary>
    /// 头像
    /// </summary>
    public int iFaceID;

    /// <summary>
    /// vip显示
    /// </summary>
    public int iVipOrder;

    /// <summary>
    /// 昵称
    /// </summary>
    public string sNick;

    /// <summary>
    /// 最高财富
    /// </summary>
    public long lScore;

    /// <summary>
    /// 上次财富
    /// </summary>
    public long lUpValue;
    
    #endregion

    #region 构造函数
    /// <summary>
    /// 默认构造函数
    /// </summary>
    public ItemRanking()
    {
    }

    /// <summary>
    /// 自定义构造函数
    /// </summary>
    public ItemRanking(int iGameLevel, int iFaceID, int iVipOrder, string sNick, long lScore, long lUpValue)
    {
        this.iGameLevel = iGameLevel;
        this.iFaceID = iFaceID;
        this.iVipOrder = iVipOrder;
        this.sNick = sNick;
        this.lScore = lScore;
        this.lUpValue = lUpValue;
    }
    #endregion

    #region 公共方法
    public override string ToString()
    {
        // sNick is placed last, so a nick with commas leaves the other fields still parseable.
        return string.Format("iGameLevel:{0},iFaceID:{1},iVipOrder:{2},lScore:{3},lUpValue:{4},sNick:{5}",
            iGameLevel, iFaceID, iVipOrder, lScore, lUpValue, sNick);
    }
    #endregion
}
