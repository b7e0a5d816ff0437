/*
 * Runs on the launch scene. On iOS it fades each icon in turn from transparent to its set colour
 * and then loads the scene at build index 1. On other platforms it hides the icons and loads that
 * scene at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class UILunch : MonoBehaviour
{
    public Image m_imgBg;
    public Image[] m_imgIcon;
    Sequence sequence;
    void Awake()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            CreateLunchAni();
        }
        else
        {
            for (int i = 0; i < m_imgIcon.Length; i++)
            {
                m_imgIcon[i].enabled = false;
            }
            LoadNextScene();
        }
    }

    void CreateLunchAni()
    {
        // Each icon fades in for one second, with a 0.5 s pause before the next. For example,
        // three icons take 1 + 0.5 + 1 + 0.5 + 1 = 4 s before OnComplete starts the scene load.
        sequence = DOTween.Sequence();
        for (int i = 0; i < m_imgIcon.Length; i++)
        {
            Color color = m_imgIcon[i].color;
            Color colorSet = color;
            colorSet.a = 0.0f;
            Color colorInit = color;
            colorInit.a = 0.0f;
            // Alpha is set to zero first, and the tween brings it back to the colour read from the
            // image.
            m_imgIcon[i].color = colorSet;
            Tween t1 = m_imgIcon[i].DOColor(color, 1.0f);
            sequence.Append(t1);
            if (i == m_imgIcon.Length - 1)
            {
                sequence.AppendInterval(0.0f);
            }
            else
            {
                sequence.AppendInterval(0.5f);
            }
        }

        sequence.OnComplete(LoadNextScene);
    }

    void OnDestroy()
    {
        if (sequence != null)
        {
            // Killing without completing means OnComplete does not fire, so destroying this object
            // mid-animation skips LoadNextScene.
            sequence.Kill(false);
            sequence = null;
        }
    }

    void LoadNextScene()
    {
        this.StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        //通过场景的sceneBuildIndex加载，场景号从File->BuildSetting里面查看
        AsyncOperation async = SceneManager.LoadSceneAsync(1);
        yield return async;
    }
}
