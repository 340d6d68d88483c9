/*
 * Pause overlay that freezes game time while shown. Open sets timeScale to 0 and pauses music when
 * it is enabled; Close restores time and resumes music before hiding the view. Buttons play a
 * click and forward to CH.GM, and the toggles rewrite the same stored flags as the home screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScene : BaseScene {
    public Text titleText;
    public Button homeButton;
    public Button playButton;
    public Button retryButton;
    public Button soundButton;
    public Button musicButton;

    public override void Open() {
        base.Open();
        // With timeScale at 0, physics and anything scaled by Time.deltaTime stop until Close sets
        // it back to 1.
        Time.timeScale = 0f;
        soundButton.GetComponent<Image>().sprite = OG.Datastore.GameDb.soundEnabled == false ? CH.Game.soundOff : CH.Game.soundOn;
        musicButton.GetComponent<Image>().sprite = OG.Datastore.GameDb.musicEnabled == false ? CH.Game.musicOff : CH.Game.musicOn;
        // Pausing only when enabled mirrors Close, which resumes only under the same condition.
        if (OG.Datastore.GameDb.musicEnabled) {
            OGAudioMgr.Instance.PauseBgm();
        }
    }

    public override void Close() {
        // Time is restored before hiding, so the game runs at normal speed once the overlay is
        // gone.
        Time.timeScale = 1f;
        if (OG.Datastore.GameDb.musicEnabled) {
            OGAudioMgr.Instance.ResumeBgm();
        }
        base.Close();
    }

    public void OnResumeClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        CH.GM.ResumeGame();
    }

    public void OnHomeClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        CH.GM.EnterHome();
    }

    public void OnRetryClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        CH.GM.RetryGame();
    }

    public void OnSoundClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        OG.Datastore.GameDb.soundEnabled = !OG.Datastore.GameDb.soundEnabled;
        OGAudioMgr.Instance.EnabledSfx(OG.Datastore.GameDb.soundEnabled);
        soundButton.GetComponent<Image>().sprite = OG.Datastore.GameDb.soundEnabled == false ? CH.Game.soundOff : CH.Game.soundOn;
    }

    public void OnMusicClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        OG.Datastore.GameDb.musicEnabled = !OG.Datastore.GameDb.musicEnabled;
        OGAudioMgr.Instance.EnabledBgm(OG.Datastore.GameDb.musicEnabled);
        musicButton.GetComponent<Image>().sprite = OG.Datastore.GameDb.musicEnabled == false ? CH.Game.musicOff : CH.Game.musicOn;
    }
}
