/*
 * Drives the loading screen, where a progress value climbs from 0 to 100 while assets load and the
 * target scene loads in the background, and then the scene is activated. Start picks the plaza or
 * game panel by the target scene and begins asset loading if needed. Update raises the value in
 * random steps, held back by the asset load fraction. Once assets are complete, Update hands off
 * to the StartLoading coroutine, which covers the rest of the range. SetLoadingPercentage clamps
 * every value and forwards it to a panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;
using System.Collections.Generic;

/// <summary>
///资源加载界面
/// </summary>
public class UILoad : MonoBehaviour {

    private const string TAG = "UILoad-> ";
    private AsyncOperation asyncLevel;

    int m_iNowProgress = 0;
    bool m_bStartLoad = false;
    /// <summary>
    /// Progress point where asset loading ends: 0 to 25 runs freely, 25 to this value follows asset
    /// progress, and scene loading covers the rest.
    /// </summary>
    int m_iResLoadInt = 81;
    bool m_bResLoading = true;

    /// <summary>
    /// Lower bound of each random step; the int Random.Range excludes its upper bound, so a step is
    /// this value or one more.
    /// </summary>
    int m_iRangMin = 3;
    void Awake()
    {
        GameScene.s_iCurSceneID = 2;
        AddUICommponent();

        UIPublicPanelXSYD.instance2.HideAllTip();
    }
    void Start()
    {
        UIPublicPanelKeepOut.instance.Hide(true);


        // Steps are 3 or 4 when assets are already in memory, and 2 or 3 while they still have to
        // load.
        if (AssetsLoadCtr.AssetLoaded)
        {
            m_iRangMin = 3;
            Debug.Log("UILoad-> 资源已经加载过了");
        }
        else
        {
            m_iRangMin = 2;
            AssetsLoadCtr.instance.StartLoadAssets();
        }
        //这里需要判断加载的目标场景
        if ( GameScene.s_iLoadingTargetSceneID== 3)
        {
            UILoadPanelPlazaLoad.instance.Show();
            UILoadPanelPlazaLoad.instance.StartLoad();
        }
        else
        {
            UILoadPanelGameLoad.instance.Show();
            UILoadPanelGameLoad.instance.StartLoad();
            AudioCtr.instance.PlayLoadingBgm();
        }
    }

    void AddUICommponent()
    {
        gameObject.AddAnyComponent<UILoadPanelGameLoad>();
        gameObject.AddAnyComponent<UILoadPanelPlazaLoad>();
    }

    void Update()
    {

        if (m_bResLoading)
        {
            if (m_iNowProgress < 25)
            {
                m_iNowProgress += UnityEngine.Random.Range(m_iRangMin, m_iRangMin + 2);
            }
            else if (m_iNowProgress <= GetLoadProgress() * ((m_iResLoadInt  - 25)) + 25)
            {
                m_iNowProgress += UnityEngine.Random.Range(m_iRangMin, m_iRangMin + 2);
            }
            SetLoadingPercentage(m_iNowProgress);
        }
        // The flag makes this hand-off run once; after it, Update stops stepping and the coroutine
        // owns the value.
        if (m_bStartLoad == false && m_iNowProgress >= m_iResLoadInt && GetLoadProgress() >= 1)
        {
            m_bResLoading = false;
            m_bStartLoad = true;
            AssetsLoadCtr.AssetLoaded = true;
            StartCoroutine(StartLoading());
        }
    }


    float GetLoadProgress()
    {
        float fres = 0;
        if (AssetsLoadCtr.instance.m_iResCount == 0)
        {
            fres = 1;
        }
        else
        {
            fres = (float)AssetsLoadCtr.instance.m_iResLoadedCount / (float)AssetsLoadCtr.instance.m_iResCount;
        }
        if (fres > 1)
        {
            fres = 1;
        }
        return fres;
    }


    IEnumerator StartLoading()
    {
        if (!AssetsLoadCtr.AssetLoaded)
        {
            yield return new WaitForSeconds(0.2f);
        }
        int displayProgress = m_iResLoadInt;
        int toProgress = 0;
        AsyncOperation op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(GameScene.s_iLoadingTargetSceneID);
        op.allowSceneActivation = false;//加载完成后不自动切换场景
        // Unity holds an async load's progress at 0.9 until activation is allowed, so this loop
        // ends there and not at 1.
        while (op.progress < 0.9f)
        {
            // Scales scene progress into the range above m_iResLoadInt; at 0.45 this gives
            // (int)(45 * 0.19) + 81 = 89.
            toProgress = (int)(op.progress * 100 * ((100 - m_iResLoadInt) / 100f)) + m_iResLoadInt;
            while (displayProgress < toProgress)
            {
                displayProgress += 2;//越小过渡的速度也就越慢
                SetLoadingPercentage(displayProgress);
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }
        // Once the load reaches 0.9, the bar is finished to 100 before the scene is allowed to
        // switch.
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            displayProgress += 2;
            SetLoadingPercentage(displayProgress);
            yield return new WaitForEndOfFrame();
        }
        op.allowSceneActivation = true;
    }

    void SetLoadingPercentage(int displayProgress)
    {
        if (displayProgress > 100)
        {
            displayProgress = 100;
        }

        // Writing back keeps m_iNowProgress equal to what is shown, including the clamp to 100.
        m_iNowProgress = displayProgress;

        if (GameScene.s_iLoadingTargetSceneID == 4)
        {
            UILoadPanelGameLoad.instance.SetProgress(((float)displayProgress)*0.01f);
        }
        else
        {
            UILoadPanelPlazaLoad.instance.SetProgress(((float)displayProgress) * 0.01f);

        }
    }

    void AutoResolution()
    {
        float fRatio = 1280f / 738f;//宽高比不变
        int kuanMax = 1200;
        int gaoMax = (int)(Screen.currentResolution.height * 0.8f);
        int kuan = (int)(gaoMax * fRatio);

        if (kuan > Screen.currentResolution.width * 0.9f)
        {
            kuan = (int)(Screen.currentResolution.width * 0.9f);
            gaoMax = (int)(kuan / fRatio);
        }

        AssetsLoadCtr.instance.SetResolution(kuan, gaoMax);
    }
}
