/// <summary>
/// Scene ids as UIPlaza names them; the numbers are GameScene's.
/// </summary>
public enum GameSceneStateType
{
    Login = GameScene.c_iSceneLoginID,
    Loading = GameScene.c_iSceneLoadingID,
    Plaza = GameScene.c_iSceneHallID,
    RobFish = GameScene.c_iSceneGameID,
}
