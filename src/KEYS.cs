/*
 * Groups small fixed-ID enums: bullet-and-net kinds 0 to 7 plus 100 and 200, four seats numbered 0
 * to 3, and one prop ID.
 */
using UnityEngine;

public class KEYS
{
    #region--------FishAni & FishPath--------
    public enum BulletAndNetID
    {
        BulletAndNetID0  = 0,    //海星
        BulletAndNetID1  = 1,    //炸弹
        BulletAndNetID2  = 2,    //固定发射
        BulletAndNetID3  = 3,    //闪电
        BulletAndNetID4  = 4,    //激光
        BulletAndNetID5  = 5,    //骨头
        BulletAndNetID6  = 6,    //金弹头
        BulletAndNetID7  = 7,    //金弹头
        BulletAndNetID100 = 100,
        BulletAndNetID200 = 200,
    }

    public enum ChairID
    {
        Chair0 = 0,
        Chair1 = 1,
        Chair2 = 2,
        Chair3 = 3,
    }

    #endregion

    /// <summary>
    /// Takes the integer value of CMD_GameScene.EmItemType.FOCUS at compile time.
    /// </summary>
    public enum PropID { PROP_GOBACK = (int)CMD_GameScene.EmItemType.FOCUS }   //第一个技能道具，buff预制件从0编号
}
