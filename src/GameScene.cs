/*
 * Open shows the view, resets the score label to 0 and calls GameScene_GameStart; the pause button
 * and app backgrounding both call CH.GM.PasueGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScene : BaseScene {
    public Button pauseButton;
    public GameObject scoreGroup;
    public Text scoreText;
    public Image scoreImage;

    public override void Open() {
        base.Open();
        scoreText.text = "0";
        OG.EngineDmz.GameScene_GameStart();
    }

    public override void Close() {
        base.Close();
    }

    public void SetScore(int val) {
        scoreText.text = val.ToString();
        // Starting at 125% lets the 0.2-second tween shrink the label back, giving each score
        // change a pop.
        scoreText.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
        LeanTween.scale(scoreText.gameObject, Vector3.one, 0.2f);
    }

    public void OnPauseClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        CH.GM.PasueGame();
    }

    void OnApplicationPause(bool pauseStatus) {
        // Backgrounding pauses only while this view is active, so other screens are unaffected.
        if (pauseStatus && view.activeInHierarchy) {
            CH.GM.PasueGame();
        }
    }
}
