/// <summary>
/// A user of a room as the room view and the table hold it; UserItem implements it.
/// </summary>
public interface IUserItem
{
    uint GetUserID();
    ushort GetChairID();
    GlobalDef.TagUserData GetUserData();
    void SetUserData(GlobalDef.TagUserData data);
}
