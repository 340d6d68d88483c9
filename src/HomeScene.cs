/*
 * Animates the home menu in and out and toggles the stored sound and music flags. Init must run
 * before the first Open, because it records the resting positions that Open slides buttons back to
 * and Close offsets them from. Open fades and slides everything in, and when the sound button's
 * slide ends, OnOpenEnd shows the new-character badge, starts the title bob and enables play.
 * Close disables play at once, fades and slides out, and hides the view only when the sound
 * button's slide ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeScene : BaseScene {
    public Image titleImage;
    public GameObject bestGroup;
    public Text bestText;
    public Image bestImage;
    public Image black_mask;
    public Image newCharNoteImage;

    public Button playButton;
    public Button rateButton;
    public Button musicButton;
    public Button soundButton;
    public Button creditButton;
    public Button shopButton;

    Vector3 ori_rateButton_pos;
    Vector3 ori_credit_pos;
    Vector3 ori_shop_pos;
    Vector3 ori_sound_pos;
    Vector3 ori_music_pos;
    Vector3 ori_title_pos;

    float spd = 0.5f;

    /// <summary>
    /// If this ran after a Close, the offset positions would be stored as resting ones and every
    /// later Open would slide to the wrong place.
    /// </summary>
    public override void Init() {
        ori_rateButton_pos = rateButton.transform.localPosition;
        ori_credit_pos = creditButton.transform.localPosition;
        ori_sound_pos = soundButton.transform.localPosition;
        ori_music_pos = musicButton.transform.localPosition;
        ori_shop_pos = shopButton.transform.localPosition;
        ori_title_pos = titleImage.transform.localPosition;
    }

    public override void Open() {
        base.Open();
        // Icons follow the stored flags, which the pause screen also toggles, so they match
        // whatever was last set there.
        soundButton.GetComponent<Image>().sprite = OG.Datastore.GameDb.soundEnabled == false ? CH.Game.soundOff : CH.Game.soundOn;
        musicButton.GetComponent<Image>().sprite = OG.Datastore.GameDb.musicEnabled == false ? CH.Game.musicOff : CH.Game.musicOn;
        // Kept hidden during the intro; OnOpenEnd shows it only when hasNewCharacter is set.
        newCharNoteImage.gameObject.SetActive(false);

        bestText.text = "BEST " + OG.Datastore.GameDb.bestScore;

        // The mask starts opaque and fades out over 1 second, twice the 0.5-second element fades,
        // so the menu emerges from black.
        black_mask.color = Color.black;
        LeanTween.alpha(black_mask.rectTransform, 0f, 1f);

        // Brings alpha back to 1 after a previous Close faded these elements to 0.
        LeanTween.alpha(titleImage.rectTransform, 1f, spd);
        LeanTween.textAlpha(bestText.rectTransform, 1f, spd);
        LeanTween.alpha(bestImage.rectTransform, 1f, spd);

        LeanTween.alpha(rateButton.image.rectTransform, 1f, spd);
        LeanTween.alpha(musicButton.image.rectTransform, 1f, spd);
        LeanTween.alpha(soundButton.image.rectTransform, 1f, spd);
        LeanTween.alpha(creditButton.image.rectTransform, 1f, spd);
        LeanTween.alpha(shopButton.image.rectTransform, 1f, spd);

        // Each button returns to its Init x; all use spd so they finish together, and only the
        // last tween carries the completion callback.
        LeanTween.moveLocalX(creditButton.gameObject, ori_credit_pos.x, spd);
        LeanTween.moveLocalX(rateButton.gameObject, ori_rateButton_pos.x, spd);
        LeanTween.moveLocalX(shopButton.gameObject, ori_shop_pos.x, spd);
        LeanTween.moveLocalX(musicButton.gameObject, ori_music_pos.x, spd);
        LeanTween.moveLocalX(soundButton.gameObject, ori_sound_pos.x, spd).setOnComplete(OnOpenEnd);
    }

    void OnOpenEnd() {
        // Play is re-enabled only here, after Close disabled it, so it cannot be pressed while the
        // buttons are still sliding in.
        newCharNoteImage.gameObject.SetActive(OG.Datastore.GameDb.hasNewCharacter);
        // Starts an endless 5-unit bob from the title's resting y; Close ends it.
        LeanTween.moveLocalY(titleImage.gameObject, titleImage.transform.localPosition.y + 5f, 1f).setLoopPingPong();
        playButton.interactable = true;
    }

    public override void Close() {
        // Disabled first so the play button cannot fire again while the screen animates out.
        playButton.interactable = false;

        // Ends the title's bob and puts the title back where the next bob starts from.
        LeanTween.cancel(titleImage.gameObject);
        titleImage.transform.localPosition = ori_title_pos;
        LeanTween.alpha(titleImage.rectTransform, 0f, spd);
        LeanTween.textAlpha(bestText.rectTransform, 0f, spd);
        LeanTween.alpha(bestImage.rectTransform, 0f, spd);

        LeanTween.alpha(rateButton.image.rectTransform, 0f, spd);
        LeanTween.alpha(musicButton.image.rectTransform, 0f, spd);
        LeanTween.alpha(soundButton.image.rectTransform, 0f, spd);
        LeanTween.alpha(creditButton.image.rectTransform, 0f, spd);
        LeanTween.alpha(shopButton.image.rectTransform, 0f, spd);

        // Offsets grow from 300 for sound to 700 for credit over the same 0.5 seconds, so credit
        // moves fastest; a credit button resting at x=100 ends at -600.
        LeanTween.moveLocalX(creditButton.gameObject, ori_credit_pos.x - 700, spd);
        LeanTween.moveLocalX(rateButton.gameObject, ori_rateButton_pos.x - 600, spd);
        LeanTween.moveLocalX(shopButton.gameObject, ori_shop_pos.x - 500, spd);
        LeanTween.moveLocalX(musicButton.gameObject, ori_music_pos.x - 400, spd);
        LeanTween.moveLocalX(soundButton.gameObject, ori_sound_pos.x - 300, spd).setOnComplete(OnCloseEnd);
    }

    /// <summary>
    /// Calls BaseScene.Close directly, bypassing this class's override, so the view is hidden only
    /// once the slide-out has finished.
    /// </summary>
    void OnCloseEnd() {
        base.Close();
    }

    public void OnPlayClicked() {
        CH.GM.StartGame();
    }

    public void OnShopClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        CH.GM.EnterShop();
        // Clears both the badge and the stored flag, so later Opens keep it hidden until
        // hasNewCharacter is set again.
        newCharNoteImage.gameObject.SetActive(false);
        OG.Datastore.GameDb.hasNewCharacter = false;
    }

    public void OnCreditClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        CH.GM.EnterCredit();
    }

    public void OnRateClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        OG.RateUs.ShowNonincentRateUs();
    }

    public void OnSoundClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        // The click is issued before the flip; the flag is then pushed to the audio manager and
        // the icon swapped to match.
        OG.Datastore.GameDb.soundEnabled = !OG.Datastore.GameDb.soundEnabled;
        OGAudioMgr.Instance.EnabledSfx(OG.Datastore.GameDb.soundEnabled);
        soundButton.GetComponent<Image>().sprite =  OG.Datastore.GameDb.soundEnabled == false ? CH.Game.soundOff : CH.Game.soundOn;
    }

    public void OnMusicClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        // Same pattern as sound, applied to background music through EnabledBgm.
        OG.Datastore.GameDb.musicEnabled = !OG.Datastore.GameDb.musicEnabled;
        OGAudioMgr.Instance.EnabledBgm(OG.Datastore.GameDb.musicEnabled);
        musicButton.GetComponent<Image>().sprite = OG.Datastore.GameDb.musicEnabled == false ? CH.Game.musicOff : CH.Game.musicOn;
    }
}
