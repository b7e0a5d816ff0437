/// <summary>
/// Views of the game by the scene that shows them, as GameScene.CheckScene takes them: the room
/// list is in the hall, the fishing room in the game scene.
/// </summary>
public class EnGameViewType
{
    public const int roomList = GameScene.c_iSceneHallID;
    public const int gameRoom = GameScene.c_iSceneGameID;
}
