/*
 * Plays background music and sound effects through two AudioSources, looking clips up by name in
 * AssetsLoadCtr.s_dtyGameAudios. The mute flag of each source is read from LocalCacheCtr prefs in
 * Start and written back whenever it changes, so the setting carries over to the next launch.
 * Regular effects are silenced while GameLogic.s_nSmallGameType is above zero; PlaySmallGameEffect
 * still plays during that time. A background track restarts only when a different clip is
 * requested. Other scripts reach the component through the static instance set in Awake.
 */
using LitJson;
using System;
using UnityEngine;

public class AudioCtr : MonoBehaviour
{
    /// <summary>
	/// 音效声音源
	/// </summary>
    public AudioSource effectAudio;
    /// <summary>
    /// 背景音乐声音源
    /// </summary>
    public AudioSource bgmAudio;

    /// <summary>
    /// 音效控制单例对象
    /// </summary>
    public static AudioCtr instance = null;

    //捕鱼用
    public const string c_sBGShiRenYu = "BG_shirenyu";//音乐
    /// <summary>
    /// Prefix joined with a scene ID in PlayGameBGM, so scene 2 looks up "scene2"; scene 0 gives
    /// the same name as c_sGameBgm.
    /// </summary>
    public const string c_sBGSceneContain = "scene";//捕鱼背景BG
    /// <summary>
    /// Prefix for PlayFishDiedEffect, which appends a random index from 0 to 3.
    /// </summary>
    public const string c_sBigfishdeadContain = "Bigfishdead";//大鱼死亡
    public const string c_sHugefishdeadContain = "Hugefishdead";//大鱼死亡
    public const string c_sSmallFishDeadContain = "smallfishdead";//小鱼死亡
    /// <summary>
    /// Prefix for the per-type lookup in PlayFishDiedEffect: fish type 12 first tries "fish12"
    /// before any fallback.
    /// </summary>
    public const string c_sFishContain = "fish";//死亡
    public const string c_sCoinSound = "jinbi";
    public const string c_sBulletBaoZha = "bulletbaozha";
    public const string c_sChangeGun = "changegun";
    public const string c_sCompuleteTask = "CompuleteTask";
    public const string c_sTaskLose = "TaskLose";
    public const string c_sDiamondChange = "diamondChange";
    public const string c_sWave = "fishwave";
    public const string c_sFreezeFish = "freezefish";
    public const string c_sGetAward = "getaward";
    public const string c_sGetWhat = "getwhat";
    public const string c_sGunShot = "gunShot";
    public const string c_sHitFish = "hitFish";
    public const string c_sLevelUp = "levelup";
    public const string c_sSuperTurntableRotate = "SuperTurntableRotate";
    public const string c_sSuperTurntableStart = "SuperTurntableStart";
    public const string c_sUnlockGun = "unlockgun";
    public const string c_sUpDownPao = "updownpao";
    public const string c_sWarning = "warning";
    public const string c_sYiDuiJinBi = "yiduijinbi";

    public const string c_sKeySound = "button";//按钮声音
    public const string c_sLoginBgm = "bg_lobby";
    public const string c_sPlazaBgm = "bg_lobby";
    public const string c_sLoadingBgm = "bg_lobby";
    /// <summary>
    /// Used by PlayGameBGM when no clip exists for the requested scene.
    /// </summary>
    public const string c_sGameBgm = "scene0";

    // 猜拳
    public const string c_sMoraBgm = "mora_bgm";
    public const string c_sMoraWin = "mora_win";
    public const string c_sMoraLose = "mora_lose";
    public const string c_sMoraGold = "jinbi";
    public const string c_sMoraGetReward = "getwhat"; // 老虎机拿奖励
    public const string c_sMoraBtn = "button";

    /// <summary>
    /// Cached on the first successful lookup, so later key presses skip the dictionary search.
    /// </summary>
    private AudioClip m_acKeySound = null;

    private AudioClip m_acGunShot = null;

    /// <summary>
    /// Scene passed to the last PlayGameBGM call; CancelGameSmallGameState plays it again.
    /// </summary>
    private int m_nCurPlaySceneID = 0;
    /// <summary>
    /// Clip currently assigned to bgmAudio. PlayBGMAudio compares against it so the same track is
    /// not restarted.
    /// </summary>
    private AudioClip m_acCurBg = null;
    void Awake()
    {
        // Only the first AudioCtr to wake becomes the singleton; later ones stay alive but are not
        // reachable through instance.
        if (instance != null)
            return;

        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Prefs store 1 for muted; any other value reads as unmuted.
        bgmAudio.mute = ReadBGMMute();
        effectAudio.mute = ReadEffectMute();
    }

    public void PlayLoginBgm()
    {
        PlayBGM(c_sLoginBgm);
    }

    public void PlayPlazaBgm()
    {
        PlayBGM(c_sPlazaBgm);
    }

    public void PlayLoadingBgm()
    {
        PlayBGM(c_sLoadingBgm);
    }

    public void PlayEffectAudio(AudioClip clip)
    {
        // While a small game is active (type above zero), every effect sent through this method is
        // dropped.
        if (GameLogic.s_nSmallGameType > 0)
            return;

        if (effectAudio.mute)
            return;

        // PlayOneShot lets several effects overlap on the one source without cutting each other
        // off.
        effectAudio.PlayOneShot(clip);
    }

    public void PlayKeySound()
    {
        // If the clip is not loaded yet, nothing plays and the lookup is tried again on the next
        // call.
        if (m_acKeySound == null)
        {
            if (AssetsLoadCtr.s_dtyGameAudios.ContainsKey(c_sKeySound))
            {
                m_acKeySound = AssetsLoadCtr.s_dtyGameAudios[c_sKeySound];
                PlayEffectAudio(m_acKeySound);
            }
        }
        else
        {
            PlayEffectAudio(m_acKeySound);
        }
    }

    public void PlayGunShot()
    {
        if (GameLogic.s_nSmallGameType > 0)
            return;

        if (m_acGunShot == null)
        {
            if (AssetsLoadCtr.s_dtyGameAudios.ContainsKey(c_sGunShot))
            {
                m_acGunShot = AssetsLoadCtr.s_dtyGameAudios[c_sGunShot];
                PlayEffectAudio(m_acGunShot);
            }
        }
        else
        {
            PlayEffectAudio(m_acGunShot);
        }
    }

    /// <summary>
    /// Name-based variant; an unknown name is ignored without any error.
    /// </summary>
    public void PlayEffectAudio(string name)
    {
        if (GameLogic.s_nSmallGameType > 0)
            return;

        if (effectAudio.mute)
            return;

        if (AssetsLoadCtr.s_dtyGameAudios.ContainsKey(name))
        {
            AudioClip acGunFire = AssetsLoadCtr.s_dtyGameAudios[name];

            PlayEffectAudio(acGunFire);
        }
    }

    //捕鱼用
    public void PlayGameBGM(int nSceneID)
    {
        // Stored before the lookup so the scene can be restored later even when the fallback track
        // ends up playing.
        m_nCurPlaySceneID = nSceneID;
        string name = c_sBGSceneContain + nSceneID;
        if (AssetsLoadCtr.s_dtyGameAudios.ContainsKey(name))
        {
            AudioClip acScene = AssetsLoadCtr.s_dtyGameAudios[name];

            PlayBGMAudio(acScene);
        }
        else
        {
            // If c_sGameBgm is also missing, PlayBGM falls back to the login track, and plays
            // nothing if that is absent too.
            PlayBGM(c_sGameBgm);
        }
    }


    public void PlayBGM(string sAudioName)
    {
        if (AssetsLoadCtr.s_dtyGameAudios.ContainsKey(sAudioName))
        {
            AudioClip acScene = AssetsLoadCtr.s_dtyGameAudios[sAudioName];

            PlayBGMAudio(acScene);
        }
        else if (AssetsLoadCtr.s_dtyGameAudios.ContainsKey(c_sLoginBgm))
        {
            AudioClip acScene = AssetsLoadCtr.s_dtyGameAudios[c_sLoginBgm];

            PlayBGMAudio(acScene);
        }
    }

    public void PlayBGMAudio(AudioClip clip)
    {
        // Reference comparison: requesting the clip that is already playing keeps it running from
        // its current position instead of restarting it.
        if (m_acCurBg != clip)
        {
            m_acCurBg = clip;
            bgmAudio.Stop();

            bgmAudio.clip = clip;
            bgmAudio.Play();
        }
    }

    public void SetMuteBgm(bool mute)
    {
        bgmAudio.mute = mute;

        // Persisted so that Start restores the same setting on the next launch.
        WriteBGMMute(mute);
    }

    public void SetMuteEffect(bool mute)
    {
        effectAudio.mute = mute;
        WriteEffectMute(mute);
    }

    public bool GetBGMMuteState()
    {
        return bgmAudio.mute;
    }

    public bool GetEffectMuteState()
    {
        return effectAudio.mute;
    }

    private bool ReadBGMMute()
    {
        if (LocalCacheCtr.instance.ReadIntFromPrefs(LocalCacheCtr.EmPrefsKey.IsMusicMute) == 1)
            return true;
        return false;
    }

    private bool ReadEffectMute()
    {
        if (LocalCacheCtr.instance.ReadIntFromPrefs(LocalCacheCtr.EmPrefsKey.IsEffectMute) == 1)
            return true;
        return false;
    }

    private void WriteBGMMute(bool mute)
    {
        // Stored as the strings "1" and "0"; ReadBGMMute treats only 1 as muted.
        if (mute)
            LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.IsMusicMute, "1");
        else
            LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.IsMusicMute, "0");
    }

    private void WriteEffectMute(bool mute)
    {
        if (mute)
            LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.IsEffectMute, "1");
        else
            LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.IsEffectMute, "0");
    }

    /// <summary>
    /// 捕鱼用
    /// </summary>
    /// <param name="nFishType"></param>
    /// <param name="nPathType"></param>
    public void PlayFishDiedEffect(int nFishType, int nPathType)
    {
        if (GameLogic.s_nSmallGameType > 0)
            return;

        // Checks run in order. A clip named for this exact type wins. Otherwise type 4 or lower
        // counts as a small fish, then the big list is tried, then the huge list, where path type
        // 10 also counts as huge. A type matching none of these plays nothing.
        string name = c_sFishContain + nFishType;
        if (AssetsLoadCtr.s_dtyGameAudios.ContainsKey(name))
        {
            PlayEffectAudio(AssetsLoadCtr.s_dtyGameAudios[name]);
            return;
        }

        if (nFishType <= 4)
        {
            name = c_sSmallFishDeadContain + UnityEngine.Random.Range(0, 1);
            PlayEffectAudio(name);
        }
        else if (FishGameCfg.SceneBigbirdList.Contains(nFishType))
        {
            // Integer Random.Range excludes the upper bound, so this picks one of "Bigfishdead0"
            // to "Bigfishdead3".
            name = c_sBigfishdeadContain + UnityEngine.Random.Range(0,4);
            PlayEffectAudio(name);
        }
        else if (nPathType == 10 || FishGameCfg.SceneHugebirdList.Contains(nFishType))
        {
            name = c_sHugefishdeadContain + UnityEngine.Random.Range(0,4);
            PlayEffectAudio(name);
        }
    }

    /// <summary>
    /// 取消游戏中小游戏状态
    /// </summary>
    public void CancelGameSmallGameState()
    {
        // The small-game track has replaced m_acCurBg, so the scene clip counts as different and
        // PlayBGMAudio restarts it.
        PlayGameBGM(m_nCurPlaySceneID);
    }

    public void PlayMoraBgm()
    {
        PlayBGM(c_sMoraBgm);
    }

    public void PlaySmallGameEffect(string sAudioName)
    {
        // Unlike PlayEffectAudio, this ignores the small-game flag and only honours the effect
        // mute, so small games can still play sounds.
        if (effectAudio.mute)
            return;

        if (AssetsLoadCtr.s_dtyGameAudios.ContainsKey(sAudioName))
        {
            AudioClip acGunFire = AssetsLoadCtr.s_dtyGameAudios[sAudioName];
            effectAudio.PlayOneShot(acGunFire);
        }
    }
}
