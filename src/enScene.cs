/// <summary>
/// Scene ids as DataGameDeal names them; the numbers are GameScene's.
/// </summary>
public static class enScene
{
    public const int Scene_Login = GameScene.c_iSceneLoginID;
    public const int Scene_Plaza = GameScene.c_iSceneHallID;
    public const int Scene_Room = GameScene.c_iSceneGameID;
}
