/*
 * Singleton that owns the game's audio sources. Start silences the looping effects by disabling
 * their components, applies the saved music and sound switches, switches the background clip on
 * the play and idle events, starts the main music and then applies the saved volume. Named
 * one-shot clips play through two effect sources. Looping effects start and stop by toggling their
 * AudioSource components. ActiveMusic and ActiveSound store the on/off flags and set volumes to 1
 * or 0, and SetVolume applies a level only where the matching flag is on.
 */
using UnityEngine;
using System;

public class SoundController : MonoBehaviourSingleton<SoundController>
{
    public AudioSource[] AudioSources;
    public AudioClip[] Clips;
    public string[] ClipsName;

    [Space(5)]
    [Header("背景音乐")]
    public AudioSource BgSound;
    public AudioClip GameBgMusiClip;
    public AudioClip MainBgMusicClip;

    [Space(5)]
    public AudioSource CoinSoundSource;
    public AudioSource JetPackSound;
    public AudioSource SuperShieldSoundSource;
    public AudioSource MagnetSoundSource;

    [Space(5)]
    public AudioClip CoinSound;


    bool isActiveMusic;
    bool isActiveSound;

    private void Start()
    {
        StopSuperShieldSound();
        StopMagnetSound();
        StopJetPackSound();
        ActiveMusic(PlayData.OpenMusic);
        ActiveSound(PlayData.OpenSound);

        GameController.Instance.OnGamePlayEvent += PlayGameBgMusic;
        GameController.Instance.OnGameIdleEvent += PlayMainBgMusic;
        PlayMainBgMusic();

        // This runs last, so the saved volume replaces the 1 that ActiveMusic and ActiveSound just
        // set on the sources that are switched on; switched-off sources stay at 0.
        SoundController.Instance.SetVolume(PlayData.MusicValume);
    }

    public void PlaySoundFromName(string clipName)
    {
        // The lookup uses the name's position in ClipsName, so Clips and ClipsName must be in the
        // same order. An unknown name gives index -1, and Clips[-1] throws
        // IndexOutOfRangeException.
        SwitchAudioSources(Clips[Array.IndexOf(ClipsName, clipName)]);
    }

    void SwitchAudioSources(AudioClip clip)
    {
        // The second source is used only while the first is playing. PlayOneShot allows clips to
        // overlap on a single source.
        if (AudioSources[0].isPlaying)
        {
            AudioSources[1].PlayOneShot(clip);
        }
        else
        {
            AudioSources[0].PlayOneShot(clip);
        }
    }

    public void PlayCoinSound()
    {
        CoinSoundSource.PlayOneShot(CoinSound);
    }

    void StopBg()
    {
        BgSound.volume = 0;
    }

    public void PlayGameBgMusic()
    {
        BgSound.clip = GameBgMusiClip;
        // Assigning the clip and calling Play restarts the background track from the beginning,
        // even if that clip is already playing.
        BgSound.Play();
    }

    public void PlayMainBgMusic()
    {
        BgSound.clip = MainBgMusicClip;
        BgSound.Play();
    }

    public void PlaySuperShieldsSound()
    {
        // These looping effects are started and stopped by enabling and disabling the component,
        // not by Play and Stop.
        SuperShieldSoundSource.enabled = true;
    }

    public void StopSuperShieldSound()
    {
        SuperShieldSoundSource.enabled = false;
    }

    public void PlayMagnetSound()
    {
        MagnetSoundSource.enabled = true;
    }

    public void StopMagnetSound()
    {
        MagnetSoundSource.enabled = false;
    }

    public void PlayJetPackSound()
    {
        JetPackSound.enabled = true;
    }

    public void StopJetPackSound()
    {
        JetPackSound.enabled = false;
    }

    public void ActiveMusic(bool active)
    {
        isActiveMusic = active;
        BgSound.volume = active ? 1 : 0;
    }

    public void ActiveSound(bool active)
    {
        isActiveSound = active;
        float volume = active ? 1 : 0;
        AudioSources[0].volume = volume;
        AudioSources[1].volume = volume;
        CoinSoundSource.volume = volume;
        JetPackSound.volume = volume;
        SuperShieldSoundSource.volume = volume;
        MagnetSoundSource.volume = volume;
    }

    public void SetVolume(float volume)
    {
        // For example, SetVolume(0.6) with music on and sound off gives the background 0.6 and
        // every effect source 0.
        BgSound.volume = isActiveMusic ? volume : 0;
        if (!isActiveSound) volume = 0;
        AudioSources[0].volume = volume;
        AudioSources[1].volume = volume;
        CoinSoundSource.volume = volume;
        JetPackSound.volume = volume;
        SuperShieldSoundSource.volume = volume;
        MagnetSoundSource.volume = volume;
    }
}
