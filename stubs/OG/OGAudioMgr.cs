// Stand-in for the OG framework's OGAudioMgr: there is no sound device, so it only keeps the
// music clip, volume, paused state and the music and effects switches.
using UnityEngine;

public class OGAudioMgr : Singleton<OGAudioMgr> {
    public AudioClip bgmClip;
    public float bgmVolume = 1f;
    public bool bgmPaused;
    public bool bgmEnabled = true;
    public bool sfxEnabled = true;

    /// <summary>
    /// args are name / value pairs ("pitch", 1f, "volume", 1f); with no sound device, nothing plays.
    /// </summary>
    public void PlaySfx(AudioClip clip, params object[] args) {
    }

    public void PlayBgm(AudioClip clip, bool loop) {
        bgmClip = clip;
        bgmPaused = false;
    }

    public void SetBGMVolume(float volume) {
        bgmVolume = volume;
    }

    public void EnabledBgm(bool enabled) {
        bgmEnabled = enabled;
    }

    public void EnabledSfx(bool enabled) {
        sfxEnabled = enabled;
    }

    public void PauseBgm() {
        bgmPaused = true;
    }

    public void ResumeBgm() {
        bgmPaused = false;
    }
}
