/*
 * Plays the music and the sound effects from the clips it holds, found by name (a Musics or Sounds
 * member). The music only plays while PlayerDatas.IsEnableMusic holds, and stops when a
 * SETTING_UPDATED turns it off; effects need IsEnableSound, vibration IsEnableVibration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource BGMPlayer;
    public AudioSource SEPlayer;
    public AudioSource LoopSEPlayer;
    public AudioClip[] Clips;

    /// <summary>
    /// Holds one entry per Sounds value, with a null clip when Clips has none of that name; the
    /// play methods search Clips themselves.
    /// </summary>
    public Dictionary<Sounds, SoundData> mSoundList = new Dictionary<Sounds, SoundData>();

    private Coroutine bgmFade;
    private Coroutine loopFade;

    void Awake()
    {
        foreach (Sounds sound in System.Enum.GetValues(typeof(Sounds)))
        {
            mSoundList[sound] = new SoundData { Sound = Find(sound.ToString()) };
        }
        // Registered here and removed in OnDestroy, so a destroyed manager gets no more setting
        // messages.
        NotificationCenter.Instance.AddObserver(this, OnSettingUpdated, MSG.SETTING_UPDATED);
    }

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveObserver(this, MSG.SETTING_UPDATED);
    }

    private AudioClip Find(string clipName)
    {
        // The first clip whose name matches wins; no match gives null, which each play method
        // treats as nothing to play.
        foreach (AudioClip clip in Clips)
        {
            if (clip.name == clipName)
            {
                return clip;
            }
        }
        return null;
    }

    private void OnSettingUpdated(object nothing)
    {
        if (!PlayerDatas.Instance.IsEnableMusic)
        {
            StopBGM();
        }
        else if (BGMPlayer.clip != null && !BGMPlayer.isPlaying)
        {
            BGMPlayer.volume = 1f;
            BGMPlayer.Play();
        }
    }

    public void PlayBGM(Musics bgm)
    {
        PlayBGM(bgm.ToString(), 0f);
    }

    /// <summary>
    /// Starts the named music, fading in over fadeTime; the music already playing goes on.
    /// </summary>
    public void PlayBGM(string bgm, float fadeTime)
    {
        AudioClip clip = Find(bgm);
        // The same clip already playing is left alone; the same clip when stopped is started
        // again.
        if (clip == null || (BGMPlayer.clip == clip && BGMPlayer.isPlaying))
        {
            return;
        }
        // The clip is kept even while music is off, so a later SETTING_UPDATED can start it.
        BGMPlayer.clip = clip;
        if (!PlayerDatas.Instance.IsEnableMusic)
        {
            return;
        }
        BGMPlayer.Play();
        // With a fade, the volume rises from 0 to 1; without one, it is set to 1 at once.
        Fade(ref bgmFade, BGMPlayer, fadeTime > 0f ? 0f : 1f, 1f, fadeTime, false);
    }

    public void StopBGM()
    {
        StopBGM(0f);
    }

    public void StopBGM(float fadeTime)
    {
        // Fades from the present volume to 0 and then stops; a fadeTime of 0 stops at once.
        Fade(ref bgmFade, BGMPlayer, BGMPlayer.volume, 0f, fadeTime, true);
    }

    public void PlaySE(Sounds se)
    {
        PlaySE(se.ToString());
    }

    public void PlaySE(string se)
    {
        AudioClip clip = Find(se);
        if (clip == null || !PlayerDatas.Instance.IsEnableSound)
        {
            return;
        }
        // All effects share one source, so a new effect cuts off the one playing.
        SEPlayer.clip = clip;
        SEPlayer.Play();
    }

    public void StopSE()
    {
        SEPlayer.Stop();
    }

    public void PlayLoopSE(Sounds se)
    {
        AudioClip clip = Find(se.ToString());
        if (clip == null || !PlayerDatas.Instance.IsEnableSound)
        {
            return;
        }
        LoopSEPlayer.clip = clip;
        LoopSEPlayer.loop = true;
        LoopSEPlayer.volume = 1f;
        LoopSEPlayer.Play();
    }

    public void StopLoopSE()
    {
        StopLoopSE(0f);
    }

    public void StopLoopSE(float fadeTime)
    {
        Fade(ref loopFade, LoopSEPlayer, LoopSEPlayer.volume, 0f, fadeTime, true);
    }

    public void Vibrate()
    {
        if (PlayerDatas.Instance.IsEnableVibration)
        {
            Handheld.Vibrate();
        }
    }

    private void Fade(ref Coroutine running, AudioSource player, float from, float to, float time, bool stop)
    {
        // Each player has its own coroutine field, passed by ref, so a new fade replaces only that
        // player's fade.
        if (running != null)
        {
            StopCoroutine(running);
            running = null;
        }
        // Zero time, or an inactive object where no coroutine can start, jumps straight to the end
        // volume.
        if (time <= 0f || !gameObject.activeInHierarchy)
        {
            player.volume = to;
            if (stop)
            {
                player.Stop();
            }
            return;
        }
        running = StartCoroutine(FadeCoroutine(player, from, to, time, stop));
    }

    private IEnumerator FadeCoroutine(AudioSource player, float from, float to, float time, bool stop)
    {
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            // Fading from 1 to 0 over 2 s, at t = 0.5 the volume is 0.75.
            player.volume = Mathf.Lerp(from, to, t / time);
            yield return null;
        }
        player.volume = to;
        if (stop)
        {
            player.Stop();
        }
    }
}
