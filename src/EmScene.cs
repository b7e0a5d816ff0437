/// <summary>
/// Scene ids as the public tip panels name them; the numbers are GameScene's.
/// </summary>
public static class EmScene
{
    public const int Hall = GameScene.c_iSceneHallID;
    public const int Room = GameScene.c_iSceneGameID;
}
