/*
 * Plays background music, sound effects and crowd noise from one object kept across scene loads.
 * The music setting gates music and crowd sounds, and the sound setting gates effects and clicks;
 * both are read from Setting. InitCoroutine must run before effects or crowd sounds play, because
 * it collects the child audio sources and their counts. Effects rotate through a pool of sources
 * so overlapping sounds do not cut each other off, and crowd sounds rotate too but leave the first
 * crowd source to a looping base track.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;

    public AudioSource bgmSource;
    public AudioSource[] efxSources;
    private int efxCnt;
    private int playIndex;
    public AudioSource safeEfxSource;
    public AudioSource safeEfxSource2;
    public AudioSource clickSound;

    [Space]
    public AudioClip[] bgm;
    private int bgmIndex;

    #region 계속 변하는 설정 삭제
    private static bool _isMusic;
    private static bool _isSound;

    /// <summary>
    /// These forward to Setting, so setting them here also saves to PlayerPrefs.
    /// </summary>
    public static bool isMusic
    {
        get { return Setting.isMusic; }
        set { Setting.isMusic = value; }
    }

    public static bool isSound
    {
        get { return Setting.isSound; }
        set { Setting.isSound = value; }
    }
    #endregion
    [Space]
    public AudioClip jump70;
    public AudioClip jump100;
    public AudioClip hitLose;
    public AudioClip hitWin;
    public AudioClip cutScene1;
    public AudioClip cutScene2;
    public AudioClip powUp;
    public AudioClip flipCard;
    public AudioClip vs;

    [Space]
    public AudioSource inBoxSource;
    public AudioClip inBox;

    [Space]
    public AudioSource[] crowdSources;
    public int crowdCnt;
    public int crowdIndex;
    public AudioClip crowdBase;
    public AudioClip crowdJump;
    public AudioClip crowdKOLose1;
    public AudioClip crowdKOLose2;
    public AudioClip crowdKOLose3;
    public AudioClip crowdKOWin1;
    public AudioClip crowdKOWin2;


    private void Awake()
    {
        // The first instance stays; a later one is destroyed before it reaches DontDestroyOnLoad.
        if (instance == null) instance = this;
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public IEnumerator InitCoroutine()
    {
        // Sources are found under child objects named "EfxSources" and "CrowdSources", and the
        // order GetComponentsInChildren returns them in sets the rotation order.
        efxSources = gameObject.transform.Find("EfxSources").gameObject.GetComponentsInChildren<AudioSource>();
        efxCnt = efxSources.Length;
        playIndex = 0;

        crowdSources = gameObject.transform.Find("CrowdSources").gameObject.GetComponentsInChildren<AudioSource>();
        crowdCnt = crowdSources.Length;
        // Index 0 belongs to the crowd base loop, so single crowd sounds start at 1.
        crowdIndex = 1;

        yield return null;
    }

    #region BGM
    public void PlayBgm()
    {
        if (!isMusic)
            return;

        PlayBgm(bgmIndex);
    }

    public void PlayBgm(int index)
    {
        if (!isMusic)
            return;

        // The index is kept so that the overload without arguments can replay the last track.
        bgmIndex = index;
        bgmSource.clip = bgm[bgmIndex];
        bgmSource.Play();
    }

    public void StopBgm()
    {
        bgmSource.Stop();
    }
    #endregion BGM

    #region EFX
    public void PlaySingle(AudioClip clip, float pitch = 1f, float volume = 1f)
    {
        if (!isSound)
            return;

        efxSources[playIndex].clip = clip;
        efxSources[playIndex].pitch = pitch;
        efxSources[playIndex].volume = volume;
        efxSources[playIndex].Play();
        // Moves on to the next source and wraps, so with 3 sources the plays land on 0, 1, 2, 0.
        playIndex = (++playIndex) % efxCnt;
    }

    public void playSingleSafe(AudioClip clip)
    {
        if (!isSound)
            return;
        // The second source is used when the first is busy; if both are busy, the second restarts
        // with the new clip.
        if (!safeEfxSource.isPlaying)
        {
            safeEfxSource.clip = clip;
            safeEfxSource.Play();
        }
        else
        {
            safeEfxSource2.clip = clip;
            safeEfxSource2.Play();
        }
    }

    public void PlayClick()
    {
        if (!isSound)
            return;

        clickSound.Play();
    }

    public void PlayInBox()
    {
        if (!isSound)
            return;

        inBoxSource.clip = inBox;
        inBoxSource.loop = false;
        inBoxSource.Play();
    }

    public void StopInBox()
    {
        inBoxSource.Stop();
    }
    #endregion EFX

    #region CROWD
    public void PlayCrowdBase()
    {
        if (!isMusic)
            return;

        crowdSources[0].clip = crowdBase;
        crowdSources[0].loop = true;
        crowdSources[0].Play();
    }

    public void StopCrowdBase()
    {
        crowdSources[0].Stop();
    }

    public void PlayCrowdSingle(AudioClip clip, float pitch = 1f, float volume = 1f)
    {
        if (!isMusic)
            return;

        crowdSources[crowdIndex].clip = clip;
        crowdSources[crowdIndex].pitch = pitch;
        crowdSources[crowdIndex].volume = volume;
        crowdSources[crowdIndex].Play();
        // With 4 crowd sources the index runs 1, 2, 3, then wraps to 0 and is moved back to 1, so
        // the base source is never reused.
        crowdIndex = (++crowdIndex) % crowdCnt;
        if (crowdIndex == 0) crowdIndex = 1;
    }

    #endregion CROWD
}
