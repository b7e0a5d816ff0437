/*
 * Keeps this object alive across scene loads and, on every scene load and on enable, activates its
 * direct children only when the loaded level index matches the scene chosen in m_enSceneShow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameObjShowCtr : MonoBehaviour {
    public GameScene.EnScene m_enSceneShow;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Show(GameScene.CheckScene(GameScene.GetSceneID(m_enSceneShow)));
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
