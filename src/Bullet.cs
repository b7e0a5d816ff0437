/// <summary>
/// 服务器发来的一颗子弹（CMD_S_Send_Bullet）
/// </summary>
public class Bullet
{
    public uint Id;
    public byte Scened;
    public float Rotation;
    public CMD_GameScene.Point Postion;
    public ushort CannonType;
    public uint Time;
    public int m_uLockID;       //锁定的鱼，-1 为没有
    public uint m_uPowerTime;
    public uint VipPlus;

    /// <summary>
    /// Each field of the server's bullet message goes into its matching member without scaling or
    /// checks, so every value is exactly what the server sent.
    /// </summary>
    public Bullet(CMD_GameScene.CMD_S_Send_Bullet bullet)
    {
        Id = bullet.id_;
        Scened = bullet.scened_;
        Rotation = bullet.rotation_;
        Postion = bullet.position_;
        CannonType = bullet.cannon_type_;
        Time = bullet.time_;
        m_uLockID = bullet.locking_bird_id_;
        m_uPowerTime = bullet.power_times_;
        VipPlus = bullet.vip_plus_;
    }
}
