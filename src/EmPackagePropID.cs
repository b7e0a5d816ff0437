namespace PtData
{
    /// <summary>
    /// 背包道具ID：炸弹、激光两种鱼雷（UIItemPackageProp 在禁止鱼币购买鱼雷时对 11、12 同样不显示购买）
    /// </summary>
    public enum EmPackagePropID
    {
        Bomb = 11,      //炸弹
        Laser = 12,     //激光
    }
}
