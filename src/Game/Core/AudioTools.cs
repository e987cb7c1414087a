/*
 * Holds the current scene's music source and one lasting source for sound effects. Music volume is
 * set from the saved music switch when the source is created, and effects are skipped while the
 * sound switch is off.
 */
using UnityEngine;

/// <summary>
/// 背景音乐：每个场景都有一个 "BGM" 物体
/// </summary>
public class AudioTools : Singleton<AudioTools>
{
    private AudioSource m_aBGM;

    /// <summary>
    /// 场景加载后放入这个场景的背景音乐（切场景时随场景销毁）
    /// </summary>
    public void CreateSceneBGM()
    {
        m_aBGM = new GameObject("BGM").AddComponent<AudioSource>();
        // Either full volume or silent; later changes go through SetBGMVolume.
        m_aBGM.volume = Singleton<GameData>.Instance.OpenBG ? 1f : 0f;
    }

    public void StopBGM()
    {
        m_aBGM.enabled = false;
    }

    public void SetBGMVolume(float fVolume)
    {
        m_aBGM.volume = fVolume;
    }
}

/// <summary>
/// 音效（开关在玩家存档里）
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    private AudioSource m_aSoundSource;

    public void PlaySound(string strPath)
    {
        if (!Singleton<GameData>.Instance.m_aSaveData.bOpenSound)
        {
            return;
        }
        if (m_aSoundSource == null)
        {
            GameObject aObj = new GameObject("AudioManager");
            // Created on the first played sound and kept across scene loads, unlike the music
            // object.
            Object.DontDestroyOnLoad(aObj);
            m_aSoundSource = aObj.AddComponent<AudioSource>();
        }
        // PlayOneShot lets sounds overlap; the clip is requested from the loader on each call.
        m_aSoundSource.PlayOneShot(Singleton<ResouceLoadManager>.Instance.LoadNoInstance<AudioClip>(strPath));
    }
}
