/*
 * Owns the scene's music and effect sources and applies the player's sound settings to them once,
 * in Awake. Music is muted when disabled; otherwise the clip for the current world is loaded and
 * started. Effect sources are all muted together when sound is disabled. The public play and stop
 * methods just forward to the matching source, so muting must have happened first.
 */
using UnityEngine;

public class GlobalGameAudioManager : MonoBehaviour
{
    public AudioSource gameMusic;
    public AudioSource objectiveAudioSource;
    public AudioSource winAudioSource;
    public AudioSource failAudioSource;
    public AudioSource timerAudioSource;
    public AudioSource failureAudioSource;
    public AudioSource wooshAudioSource;

    private void Awake()
    {
        GameManager gm = GameManager.getInstance;
        if (!gm.SETTING_MUSIC_ENABLED)
        {
            gameMusic.mute = true;
        }
        else
        {
            // The clip path is built from the world id, so worldID 2 loads
            // "gfx/game/world/2/ambience"; the clip is loaded only when music is enabled.
            gameMusic.clip = Resources.Load("gfx/game/world/" + gm.worldID + "/ambience") as AudioClip;
            gameMusic.Play();
        }
        if (!gm.SETTING_SOUND_ENABLED)
        {
            objectiveAudioSource.mute = true;
            winAudioSource.mute = true;
            failAudioSource.mute = true;
            timerAudioSource.mute = true;
            failureAudioSource.mute = true;
            wooshAudioSource.mute = true;
        }
    }

    public void playObjectiveCompleteSound()
    {
        objectiveAudioSource.Play();
    }
    public void playLevelCompleteSound()
    {
        winAudioSource.Play();
    }
    public void playLevelFailedSound()
    {
        failAudioSource.Play();
    }
    public void playTimerSound()
    {
        timerAudioSource.Play();
    }
    public void stopTimerSound()
    {
        timerAudioSource.Stop();
    }
    public void playFailureSound()
    {
        failureAudioSource.Play();
    }
    public void playWooshSound()
    {
        wooshAudioSource.Play();
    }
}
