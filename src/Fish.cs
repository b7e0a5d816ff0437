/// <summary>
/// 一条鱼的出生数据（路线、延时、偏移），由服务器消息或鱼阵点生成
/// </summary>
public class Fish
{
    public uint Id;
    public byte Type;
    public byte PathType;
    public ushort PathId;
    public float PathDelay;
    public CMD_GameScene.Point PathOffset;
    public float Elapsed;
    public ushort GroupID;
    public int MainType;    //组合鱼的主鱼类型
    public int ChildType;   //组合鱼的子鱼类型

    /// <summary>
    /// A single fish from the server; MainType and ChildType keep their default 0.
    /// </summary>
    public Fish(CMD_GameScene.CMD_S_Send_Path_Bird bird)
    {
        Id = bird.id_;
        Type = bird.type_;
        PathType = bird.path_type_;
        PathId = bird.path_id_;
        PathDelay = bird.path_delay_;
        PathOffset = bird.path_offset_;
        Elapsed = bird.elapsed_;
        GroupID = bird.group_id_;
    }

    /// <summary>
    /// A mixed-group fish: head_ and child_ fill MainType and ChildType, and GroupID keeps its
    /// default 0.
    /// </summary>
    public Fish(CMD_GameScene.CMD_S_Send_Path_Mix_Group_Bird bird)
    {
        Id = bird.id_;
        Type = bird.type_;
        PathType = bird.path_type_;
        PathId = bird.path_id_;
        PathDelay = bird.path_delay_;
        PathOffset = bird.path_offset_;
        Elapsed = bird.elapsed_;
        MainType = bird.head_;
        ChildType = bird.child_;
    }

    /// <summary>
    /// 鱼阵中的一条鱼：鱼阵走 4_ 类路线（LoadPath 与鱼阵一起只读 4_ 路线），点坐标作为路线偏移
    /// </summary>
    public Fish(uint uId, ShapePoint point)
    {
        // Elapsed, GroupID, MainType and ChildType keep their default 0 for a shape fish.
        Id = uId;
        Type = (byte)point.iType;
        PathType = 4;
        PathId = (ushort)point.iPathID;
        PathDelay = point.fDelay;
        // The point's pixel position becomes the path offset, one component at a time.
        PathOffset.x = point.v3PosPix.x;
        PathOffset.y = point.v3PosPix.y;
        PathOffset.z = point.v3PosPix.z;
    }
}
