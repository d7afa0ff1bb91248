/*
 * Holds the scene's music and sound-effect sources behind a static Instance that Awake assigns, so
 * other scripts play clips through AudioManager.Instance. The two toggle methods mute or unmute a
 * whole group at once, and GetMusicForChapter loads a chapter's track from Resources.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so the last AudioManager to wake is the one that
    /// Instance holds.
    /// </summary>
    public static AudioManager Instance;

    [Header("Music")]
    public AudioSource HomeBGM;
    public AudioSource ChapterBGM;

    [Header("SFX")]
    public AudioSource JumpSFX;
    public AudioSource DeathSoundSFX;
    public AudioSource CoinSFX;
    public AudioSource EndDoorStartSFX;
    public AudioSource EndDoorSFX;
    public AudioSource AirJumpSFX;
    public AudioSource ButtonTapSFX;
    public AudioSource BrokenTileSFX;
    public AudioSource BeepSFX;
    public AudioSource CheckPointSFX;

    void Awake()
    {
        Instance = this;
    }

    public void ToggleSFX(bool mute)
    {
        JumpSFX.mute = mute;
        DeathSoundSFX.mute = mute;
        CoinSFX.mute = mute;
        EndDoorStartSFX.mute = mute;
        EndDoorSFX.mute = mute;
        AirJumpSFX.mute = mute;
        ButtonTapSFX.mute = mute;
        BrokenTileSFX.mute = mute;
        BeepSFX.mute = mute;
        CheckPointSFX.mute = mute;
    }

    public void ToggleMusic(bool mute)
    {
        HomeBGM.mute = mute;
        ChapterBGM.mute = mute;
    }

    /// <summary>
    /// Chapters 1 to 3 map to clips under Audio in Resources; any other number, such as 0 or 4,
    /// falls back to chapter 1's clip.
    /// </summary>
    public AudioClip GetMusicForChapter(int chapter)
    {
        if (chapter == 1)
        {
            return Resources.Load<AudioClip>("Audio/1");
        }
        else if (chapter == 2)
        {
            return Resources.Load<AudioClip>("Audio/2");
        }
        else if (chapter == 3)
        {
            return Resources.Load<AudioClip>("Audio/3");
        }
        else
        {
            return Resources.Load<AudioClip>("Audio/1");
        }
    }
}
