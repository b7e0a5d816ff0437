using UnityEngine;

public class GameObjShowCtr : MonoBehaviour {
    public GameScene.EnScene m_enSceneShow;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable() {
        Debug.Log("OnEnable");
        if (GameScene.CheckScene(GameScene.GetSceneID(m_enSceneShow)))
        {
            Show(true);
        }
        else {
            Show(false);
        }
    }

    void Show(bool bShow) {
        foreach (Transform obj in transform)
        {
            obj.gameObject.SetActive(bShow);
        }
    }
}
