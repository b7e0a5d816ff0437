/// <summary>
/// Build indices of the scenes, as GameScene.CheckScene takes them.
/// </summary>
public class EnSceneBuildType
{
    public const int Hall = GameScene.c_iSceneHallID;
}
