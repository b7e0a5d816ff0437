/*
 * Maps the EnScene values to fixed integer scene IDs and checks them against the current level.
 * CheckScene compares against Application.loadedLevel, the build index of the loaded level, so IDs
 * 0 to 4 must match the scene order in the build settings. CheckScene2 compares against
 * s_iCurSceneID instead, a static value that starts at the login ID and is only changed by code
 * outside this class. The nested EmLoading, EmType and EmSceneType classes only give other names
 * to the same IDs.
 */
using UnityEngine;

public class GameScene {
    private const string TAG = "GameScene-> ";

    public enum EnScene
    {
        Lunch,
        Login,
        Loading,
        Hall,
        Game,
        /// <summary>
        /// Lobby shares Hall's value, so GetSceneID(Lobby) takes the Hall case and returns 3.
        /// </summary>
        Lobby = Hall,//大厅
    }
    public const int GAME = c_iSceneGameID;//游戏场景
    //加载目标
    public static class EmLoading
    {
        public const int LOGIN_LOADING = c_iSceneHallID;//登陆后加载大厅
        public const int GAME_LOADING = c_iSceneGameID;//进房加载游戏
    }
    public static class EmType
    {
        public const int ROOM_DZ = c_iSceneHallID;//大厅(房间列表)
    }
    public static class EmSceneType
    {
        public const int Start = c_iSceneHallID;//大厅
    }
    public const int c_iSceneLunchID = 0;//启动场景
    public const int c_iSceneLoginID = 1;//登陆场景
    public const int c_iSceneLoadingID = 2;//加载场景
    public const int c_iSceneHallID = 3;//大厅场景
    public const int c_iSceneGameID = 4;//游戏场景

    public static int s_iCurSceneID = c_iSceneLoginID;//当前场景
    public static int s_iLoadingTargetSceneID = c_iSceneHallID;//Loading场景的目标场景，意思是要进入哪个场景


    public static int GetSceneID(EnScene enScene)
    {
        switch (enScene)
        { 
            case EnScene.Lunch:
                return c_iSceneLunchID;
            case EnScene.Login:
                return c_iSceneLoginID;
            case EnScene.Loading:
                return c_iSceneLoadingID;
            case EnScene.Hall:
                return c_iSceneHallID;
            case EnScene.Game:
                return c_iSceneGameID;
        }
        // Reached only for an integer cast to EnScene that matches no member; such a value is
        // treated as the login scene.
        return c_iSceneLoginID;
    }

    public static bool CheckScene(int targetScene)
    {  
        if (Application.loadedLevel == targetScene)
        { 
             return true;
        }
        return false;
    }
    public static bool CheckScene2(int targetScene)
    {
        if (s_iCurSceneID == targetScene)
        {
            return true;
        }
        return false;
    }
}
