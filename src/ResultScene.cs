/*
 * Game-over screen that records the run's score and offers to continue. Open slides the buttons
 * in, pulses retry, shows either the normal or the new-best banner, updates best and average
 * score, saves, and reveals a coin revive and an ad revive option when each is possible. The coin
 * option spends revivePrice through coinCounter; the ad option shows a rewarded video, whose
 * reward event, received by the separate listener object, calls OnVideoShownEnd to revive.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultScene : BaseScene {
    public delegate void ResultDelegate();

    public GameObject normalBannerGroup;
    public Image normalBannerImage;
    public Text score1Text;
    public Text bestScore1Text;

    public GameObject AppLovinADListener;
    public GameObject newBestBannerGroup;
    public Image newBestBannerImage;
    public Text score2Text;
    public Text bestScore2Text;

    public Text revivePriceText;
    public Text reviveText;

    public Text titleText;
    public Image reviveCoinImage;
    public Image reviveAdImage;
    public Button retryButton;
    public Button rateButton;
    public Button homeButton;
    public Button shareButton;
    public Button shopButton;

    Vector3 ori_rate_pos;
    Vector3 ori_shop_pos;
    Vector3 ori_home_pos;
    Vector3 ori_share_pos;

    int revivePrice;

    float spd = 0.5f;

    public ResultDelegate OnVideoComplete { get; set; }

    /// <summary>
    /// Resting positions are taken here, before any Open shifts the buttons; Open tweens back to
    /// these values every time.
    /// </summary>
    void Awake() {
        ori_home_pos = homeButton.transform.localPosition;
        ori_shop_pos = shopButton.transform.localPosition;
        ori_share_pos = shareButton.transform.localPosition;
        ori_rate_pos = rateButton.transform.localPosition;
    }

    public override void Open() {
        base.Open();

        // Home and shop jump left, share and rate jump right, then tween back; a home button
        // resting at x=-200 starts from -800.
        homeButton.transform.localPosition -= new Vector3(600f, 0f, 0f);
        shopButton.transform.localPosition -= new Vector3(400f, 0f, 0f);
        shareButton.transform.localPosition += new Vector3(400f, 0f, 0f);
        rateButton.transform.localPosition += new Vector3(600f, 0f, 0f);

		LeanTween.moveLocalX(homeButton.gameObject, ori_home_pos.x, spd);
		LeanTween.moveLocalX(shopButton.gameObject, ori_shop_pos.x, spd);
		LeanTween.moveLocalX(shareButton.gameObject, ori_share_pos.x, spd);
		LeanTween.moveLocalX(rateButton.gameObject, ori_rate_pos.x, spd);

        // Any earlier pulse is cancelled first so repeated Opens do not stack ping-pong loops on
        // the retry button.
        LeanTween.cancel(retryButton.gameObject);
        LeanTween.scale(retryButton.gameObject, new Vector3(1.1f, 1.1f, 1f), 0.25f).setLoopPingPong();

        // Both banners start hidden, and exactly one of them is shown by the branch below.
        normalBannerGroup.SetActive(false);
        newBestBannerGroup.SetActive(false);

        // Strictly greater, so tying the best shows the normal banner; the new best is stored
        // before SetScore runs.
        if (CH.Game.curScore > OG.Datastore.GameDb.bestScore) {
            OG.Datastore.GameDb.bestScore = CH.Game.curScore;
            bestScore2Text.color = new Color(1f, 0.9f, 0.45f, 1f);
            bestScore2Text.text = "NEW BEST";
            score2Text.text = CH.Game.curScore.ToString();
            newBestBannerGroup.SetActive(true);
            newBestBannerGroup.transform.localPosition = new Vector3(newBestBannerGroup.transform.localPosition.x, 700f, 0f);
            LeanTween.moveLocalY(newBestBannerGroup, 150f, 0.25f);
        } else {
            bestScore1Text.color = Color.white;
            bestScore1Text.text = "BEST " + OG.Datastore.GameDb.bestScore;
            score1Text.text = CH.Game.curScore.ToString();
            normalBannerGroup.SetActive(true);
            normalBannerGroup.transform.localPosition = new Vector3(normalBannerGroup.transform.localPosition.x, 700f, 0f);
            LeanTween.moveLocalY(normalBannerGroup, 150f, 0.25f);
        }

        // Weights the old average 80% and this run 20%: an average of 10 and a score of 20 give
        // (80 + 40) / 10 = 12.
        OG.Datastore.GameDb.avgScore = (OG.Datastore.GameDb.avgScore * 8 + CH.Game.curScore * 2) / 10;
        OG.Datastore.GameDb.SetScore(CH.Game.curScore);
        OG.ParseAnalytics.SaveGameDataToServer();

        // The price resets to OGKey.ContinueInitPrice on every Open.
        revivePrice = OGKey.ContinueInitPrice;
        revivePriceText.text = revivePrice.ToString();
        // The coin option appears only when the stored coin count covers the price.
        reviveCoinImage.gameObject.SetActive(OG.Datastore.GameDb.curCoin >= revivePrice);
        // With no ad ready, the option stays hidden and a load is started so one may be available
        // on a later Open.
        if (AppLovin.IsIncentInterstitialReady()) {
            reviveAdImage.gameObject.SetActive(AppLovin.IsIncentInterstitialReady());
        } else {
            reviveAdImage.gameObject.SetActive(false);
            AppLovin.LoadRewardedInterstitial();
        }

        // Both options are parked off to the left; only visible ones slide to x=0, the ad option
        // 0.15 seconds after the coin option.
        reviveCoinImage.transform.localPosition = new Vector3(-850f, -115f, 0f);
        reviveAdImage.transform.localPosition = new Vector3(-850f, -215f, 0f);

        if (reviveCoinImage.gameObject.activeInHierarchy) {
            LeanTween.moveLocalX(reviveCoinImage.gameObject, 0f, 0.25f).setEase(LeanTweenType.easeOutSine);
        }
        if (reviveAdImage.gameObject.activeInHierarchy) {
            LeanTween.moveLocalX(reviveAdImage.gameObject, 0f, 0.25f).setDelay(0.15f).setEase(LeanTweenType.easeOutSine);
        }

        // The revive prompt shows when at least one option is visible.
        if (reviveCoinImage.gameObject.activeInHierarchy || reviveAdImage.gameObject.activeInHierarchy) {
            reviveText.gameObject.SetActive(true);
        } else {
            reviveText.gameObject.SetActive(false);
        }
    }

    public override void Close() {
        base.Close();
    }

    public void OnReviveCoinClicked() {
        // SubCoin's result picks the branch; on failure only a lower-pitched click plays and no
        // revive happens.
        if (CH.GM.coinCounter.SubCoin(revivePrice)) {
            OGAudioMgr.Instance.PlaySfx(CH.Game.subCoinSFXAudio, "pitch", 1f, "volume", 1f);
            CH.GM.ReviveGame(true);
        } else {
            OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 0.5f, "volume", 1f);
        }
    }

    public void OnReviveAdClicked() {
        if (AppLovin.IsIncentInterstitialReady()) {
            // Names the GameObject that receives ad events before showing; if no ad is ready, a
            // load is started and nothing is shown.
            AppLovin.SetUnityAdListener("AppLovinADListener");
            AppLovin.ShowRewardedInterstitial();
        } else {
            AppLovin.LoadRewardedInterstitial();
        }
    }

    // When AppLovin returns this info that means the ad was shown and finished
    public void OnVideoShownEnd() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.subCoinSFXAudio, "pitch", 1f, "volume", 1f);
        CH.GM.ReviveGame(false);
    }

    public void OnRetryClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        CH.GM.RetryGame();
    }

    public void OnHomeClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        CH.GM.EnterHome();
    }

    public void OnRateClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        OG.RateUs.ShowNonincentRateUs();
    }

    public void OnShareClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        // The share text fills OGNativeShareMessage's format slot with the stored lastScore.
        string message = string.Format(OGKeyTech.OGNativeShareMessage, OG.Datastore.GameDb.lastScore);
        OGNativeHelper.Instance.TakeScreenshotAndShare(message, OGKeyTech.OGNativeShareUrl);
    }

    public void OnShopClicked() {
        OGAudioMgr.Instance.PlaySfx(CH.Game.clickSFXAudio, "pitch", 1f, "volume", 1f);
        CH.GM.EnterShop();
    }
}
