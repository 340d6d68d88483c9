/*
 * Plays whole games through the Session helpers and checks what a player would see. Start opens a
 * game on the home screen, and Play enters play. Do runs commands such as down, up, wait N, click
 * X, background and foreground, and returns the text then shown. Shoot holds for the given number
 * of frames and fires. Every test calls Start before anything else, and Start(Data) or
 * Start(folder) restarts on a save kept from before. Saved gives back the stored GameDb, so a test
 * can check what was written, while Db and CH.Game expose the live state.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>
/// One test a job of the design, played through the host's commands. With the fixed seed, the
/// first enemy is hit in the body by a hold of 28 frames (the rocket hero) and in the head by 33.
/// </summary>
public class JobTests {
    /// <summary>
    /// Flat, a hold of only 3 frames, barely lifts the gun, and every test that uses it expects
    /// "MISS".
    /// </summary>
    const int Body = 28, Head = 33, Flat = 3;

    [Fact]
    public void StartShowsHomeAndSavesANewPlayer() {
        string screen = Start();
        Assert.Contains("BestText: BEST 0", screen);
        Assert.Contains("HowText: tap & hold anywhere to aim,  then release to fire.", screen);
        Assert.Contains("CoinText: 0", screen);
        GameDb saved = Saved();
        Assert.False(saved.isVirginDb);
        Assert.Equal(10, saved.charactersForCoin.Count);
        // A new player owns only the first of the ten heroes; the other nine start locked.
        Assert.Equal(new[] { false, true, true, true, true, true, true, true, true, true }, saved.charactersForCoin.Select(c => c.isLocked));
        Assert.Equal("HeroRocketBoy(Clone)", CH.Game.hero.name);
    }

    [Fact]
    public void HoldRaisesTheGunAndReleaseFires() {
        Start();
        Play();
        Do("down", "wait 0.5");
        // Half a second of holding lifts the gun to between 30 and 45 degrees, and no rocket
        // exists until the release.
        Assert.InRange(CH.Game.hero.gun.transform.rotation.eulerAngles.z, 30f, 45f);
        Assert.Empty(Object.FindObjectsOfType<Rocket>());
        Do("up");
        Assert.Contains("ATK", Assert.Single(Object.FindObjectsOfType<Rocket>()).name);
    }

    [Fact]
    public void KillsScoreDropCoinsAndWalkOn() {
        Start();
        Play();
        string screen = Shoot(Body);
        Assert.Contains("Info1Text: +1 pt", screen);
        Assert.Contains("ScoreText: 1", screen);
        screen = Do("wait 3");
        // After 3 seconds the dropped coins have been collected (2 to 5 for a body kill). The game
        // has moved on to enemy 2, and the hero has walked 6.4 units past its starting x.
        Assert.InRange(Db.curCoin, 2, 5);
        Assert.Contains("CoinText: " + Db.curCoin, screen);
        Assert.Equal(2, CH.Game.curEnemyID);
        Assert.Equal(CannonHeroScene.HeroX + 6.4f, CH.Game.hero.transform.position.x, 3);

        // A fresh Start, then a headshot, which scores 2 points instead of 1.
        Start();
        Play();
        screen = Shoot(Head);
        Assert.Contains("Info1Text: HEADSHOT +2 pts", screen);
        Assert.Contains("ScoreText: 2", screen);
        Do("wait 3");
        Assert.InRange(Db.curCoin, 5, 8);
    }

    [Fact]
    public void ThreeHeadshotsGiveFeverAndAnUltraKill() {
        Start();
        Play();
        Shoot(Head);
        Do("wait 3");
        // Holds of 38, 34 and 37 frames are used for the later enemies. The third headshot in a
        // row starts the fever.
        Shoot(38);
        Do("wait 3");
        string screen = Shoot(34);
        Assert.Contains("Info2Text: FEVER !", screen);
        Assert.True(CH.Game.hero.IsOnBravoFire());
        Do("wait 3");
        int coins = Db.curCoin;
        screen = Shoot(37);
        // The score of 11 is 2 + 2 + 2 for the three headshots plus 5 for the ultra kill. That
        // kill also drops both gems and resets the bravo count to 0.
        Assert.Contains("Info2Text: ULTRA KILL +5 pts", screen);
        string[] drops = Object.FindObjectsOfType<Coin>().Select(c => c.name).ToArray();
        Assert.Contains("Gem1(Clone)", drops);
        Assert.Contains("Gem2(Clone)", drops);
        Assert.Contains("ScoreText: 11", screen);
        Assert.Equal(0, CH.Game.bravo);
        Do("wait 3");
        Assert.True(Db.curCoin - coins >= 15);
    }

    [Fact]
    public void AMissGetsTheHeroShotAndShowsTheResult() {
        Start();
        Play();
        Shoot(Body);
        Do("wait 3");
        // A miss after one body kill. Five seconds later the hero is dead, and the result shows 1
        // point as a new best with no interstitial ad. All three stored scores read 1.
        string screen = Shoot(Flat);
        Assert.Contains("Info1Text: MISS", screen);
        screen = Do("wait 5");
        Assert.True(CH.Game.hero.isDead);
        Assert.Contains("Score2Text: 1", screen);
        Assert.Contains("BestScore2Text: NEW BEST", screen);
        Assert.DoesNotContain("AppLovin ShowInterstitial", screen);
        GameDb saved = Saved();
        Assert.Equal(1, saved.bestScore);
        Assert.Equal(1, saved.highscore);
        Assert.Equal(1, saved.lastScore);

        // Retrying and missing at once ends with 0 points, and the result now shows the earlier
        // best of 1.
        Do("click RetryButton", "wait 1");
        Shoot(Flat);
        screen = Do("wait 5");
        Assert.Contains("Score1Text: 0", screen);
        Assert.Contains("BestScore1Text: BEST 1", screen);
    }

    [Fact]
    public void ReviveForCoinsOnlyWhenAffordable() {
        Start();
        Play();
        Shoot(Flat);
        Do("wait 5");
        // With no coins the coin revive button is not shown. Do answers with that message rather
        // than failing.
        Assert.Contains("no button named ReviveCoinButton is visible", Do("click ReviveCoinButton"));

        Start();
        // The credits screen's AddCoin gives 9999 coins. The revive then costs 50 (9999 to 9949),
        // keeps the score at 0, and lets the run go on to a body kill for 1.
        Do("click CreditButton", "click AddCoin 9999", "click CreditBackButton");
        Play();
        Shoot(Flat);
        Do("wait 5");
        string screen = Do("click ReviveCoinButton", "wait 1");
        Assert.Contains("ScoreText: 0", screen);
        Assert.Equal(9949, Db.curCoin);
        Assert.Equal(1, Db.payContinueNum);
        Assert.False(CH.Game.hero.isDead);
        Assert.Contains("ScoreText: 1", Shoot(Body));
    }

    [Fact]
    public void ReviveAfterARewardedAd() {
        Start();
        Play();
        Shoot(Flat);
        // The ad revive is tried after a retry and a second miss. It plays a rewarded ad and
        // brings the hero back with the touch area active again.
        Do("wait 5", "click RetryButton", "wait 1");
        Shoot(Flat);
        Do("wait 5");
        string screen = Do("click ReviveAdButton", "wait 1");
        Assert.Contains("AppLovin ShowRewardedInterstitial", screen);
        Assert.Contains("ScoreText: 0", screen);
        Assert.Equal(1, Db.vdoContinueNum);
        Assert.False(CH.Game.hero.isDead);
        Assert.True(CH.Game.touchArea.activeInHierarchy);

        Shoot(Flat);
        // A shown ad with no listener leaves no next ad loaded, so after the next death the revive
        // offer is missing.
        AppLovin.SetUnityAdListener("NoListener");   // an ad shows and the next one has not loaded
        AppLovin.ShowRewardedInterstitial();
        screen = Do("wait 5");
        Assert.DoesNotContain("ReviveText", screen);
        Assert.Contains("no button named ReviveAdButton is visible", Do("click ReviveAdButton"));
    }

    [Fact]
    public void RetryFromResultAndFromPause() {
        Start();
        Play();
        Shoot(Flat);
        Do("wait 5");
        // Retrying from the result hides the result texts and counts one retry.
        string screen = Do("click RetryButton", "wait 1");
        Assert.Contains("ScoreText: 0", screen);
        Assert.DoesNotContain("Score1Text", screen);
        Assert.Equal(1, Db.numOfRetries);

        // Retrying from the pause menu counts a second retry and sets the time scale back to 1, so
        // a hold lifts the gun past 30 degrees again.
        Do("click PauseButton", "click RetryButton", "down", "wait 0.5");
        Assert.Equal(2, Db.numOfRetries);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(CH.Game.hero.gun.transform.rotation.eulerAngles.z > 30f);
    }

    [Fact]
    public void PauseByButtonAndBackgroundResumeAndHome() {
        Start();
        Transform title = CH.GM.homeScene.titleImage.transform;
        float rest = title.localPosition.y;
        Play();
        // While paused the time scale is 0, and a one-second hold leaves the gun level at 0
        // degrees.
        string screen = Do("click PauseButton", "down", "wait 1");
        Assert.Contains("PauseTitleText: PAUSED", screen);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, CH.Game.hero.gun.transform.rotation.eulerAngles.z);
        screen = Do("click ResumeButton", "wait 0.5");
        Assert.DoesNotContain("PauseTitleText", screen);
        Assert.Equal(1f, Time.timeScale);

        // Going to the background and back pauses the game.
        screen = Do("background", "foreground", "wait 1");
        Assert.Contains("PauseTitleText: PAUSED", screen);
        screen = Do("click HomeButton", "wait 1");
        Assert.Contains("BestText: BEST 0", screen);
        Assert.DoesNotContain("ScoreText", screen);
        Assert.False(CH.Game.isPaused);

        // Each return home bobs the title from its resting place again.
        for (int i = 0; i < 3; i++) Do("click PlayButton", "wait 1.3", "click PauseButton", "click HomeButton", "wait 0.2");
        // Over three seconds the title stays within 5 units above its resting height.
        for (int i = 0; i < 30; i++) {
            Do("wait 0.1");
            Assert.InRange(title.localPosition.y, rest, rest + 5f);
        }
    }

    [Fact]
    public void SoundAndMusicSwitchesAreKept() {
        Start();
        // The sound switch turns off both the stored setting and the audio manager's effects at
        // once.
        Do("click SoundButton");
        Assert.False(Db.soundEnabled);
        Assert.False(OGAudioMgr.Instance.sfxEnabled);
        Play();
        Do("click PauseButton", "click MusicButton", "click ResumeButton");
        Assert.False(Db.musicEnabled);
        Assert.False(OGAudioMgr.Instance.bgmEnabled);
        Shoot(Flat);
        Do("wait 5");

        // Restarting on the kept save restores both switches off, and the home screen's sound
        // button shows the off sprite.
        Start(Data);
        Assert.False(Db.soundEnabled);
        Assert.False(Db.musicEnabled);
        Assert.False(OGAudioMgr.Instance.sfxEnabled);
        Assert.Equal(CH.Game.soundOff, CH.GM.homeScene.soundButton.image.sprite);
    }

    [Fact]
    public void ShopPreviewsSellsAndSelectsHeroes() {
        Start();
        Assert.Contains("SelectText", Do("click ShopButton"));
        // Hero1 costs 100. With 0 coins, selecting leaves it locked and the coins unchanged.
        string screen = Do("click Hero1");
        Assert.Contains("PriceText: 100", screen);
        Assert.True(CH.GM.shopScene.heroPreviews[1].activeSelf);
        Do("click SelectButton");
        Assert.True(Db.charactersForCoin[1].isLocked);
        Assert.Equal(0, Db.curCoin);

        // With 9999 coins, selecting buys the hero (9999 - 100 = 9899) and the unlock is stored. A
        // second select then makes it the hero, which fires a fireball.
        Do("click CreditButton", "click AddCoin 9999", "click CreditBackButton", "click Hero1", "click SelectButton");
        Assert.Equal(9899, Db.curCoin);
        Assert.False(Saved().charactersForCoin[1].isLocked);
        Assert.Contains("SelectText", Do("wait 1"));

        Do("click SelectButton", "wait 1");
        Assert.Equal("HeroWizard(Clone)", CH.Game.hero.name);
        Play();
        Do("down", "wait 0.3", "up");
        Assert.Single(Object.FindObjectsOfType<Fireball>());
    }

    [Fact]
    public void CreditsBackdoorRateAndShare() {
        Start();
        Assert.Contains("AddCoin 9999", Do("click CreditButton"));
        // Added coins reach the save at once. Leaving credits hides the AddCoin button again.
        Do("click AddCoin 9999");
        Assert.Equal(9999, Saved().curCoin);
        Assert.DoesNotContain("AddCoin 9999", Do("click CreditBackButton"));
        Assert.Contains(OGKeyTech.AskMessageNonIncent, Do("click RateButton"));
        Play();
        Shoot(Flat);
        Do("wait 5");
        Assert.Contains("I got 0 points in Cannon Hero Must Die!", Do("click ShareButton"));
    }

    [Fact]
    public void SaveIsKeptAndALegacySaveMigratedOnce() {
        Start();
        Do("click CreditButton", "click AddCoin 9999");
        // The 9999 coins survive a restart on the same data folder.
        Assert.Contains("CoinText: 9999", Start(Data));

        // A new temporary folder holds a save in the old layout, version 2. Its unlock array is
        // the inverse of the expected isLocked list. Three heroes are unlocked there, yet 2 count
        // as bought.
        string data = Path.Combine(Path.GetTempPath(), "cannonhero-legacy-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        var legacy = new GameDb { dbDsVersion = 2, heroUnlock = new[] { true, true, false, false, false, false, false, false, false, true },
            bestScore = 12, curCoin = 300, isSoundOff = true, heroUsedIdx = 1 };
        using (FileStream file = File.Create(Path.Combine(data, "GameDb.xml")))
            new XmlSerializer(typeof(GameDb)).Serialize(file, legacy);
        Start(data);
        // heroUsedIdx 1 selects the wizard, and the stored version becomes 0. A second start on
        // the same folder keeps the bought count at 2.
        Assert.Equal(new[] { false, false, true, true, true, true, true, true, true, false }, Db.charactersForCoin.Select(c => c.isLocked));
        Assert.Equal(2, Db.totalCharactersBuy);
        Assert.Equal(12, Db.highscore);
        Assert.Equal(300, Db.totalCoinsEarned);
        Assert.False(Db.soundEnabled);
        Assert.True(Db.musicEnabled);
        Assert.Equal("HeroWizard(Clone)", CH.Game.hero.name);
        Assert.Equal(0, Saved().dbDsVersion);
        Start(data);
        Assert.Equal(2, Db.totalCharactersBuy);
    }

    [Fact]
    public void EveryHeroHitsAndMissesByItsOwnWeapon() {
        // The hold in frames that lands a body hit with each hero, in the order of OGKey.heroName.
        int[] body = { 28, 28, 21, 32, 28, 18, 20, 19, 25, 36 };
        for (int hero = 0; hero < 10; hero++) {
            StartWithHero(hero);
            Play();
            Assert.Equal(OGKey.heroName[hero] + "(Clone)", CH.Game.hero.name);
            Assert.Contains("ScoreText: 1", Shoot(body[hero]));
            Do("wait 3");
            Assert.Contains("Info1Text: MISS", Shoot(Flat));
        }
    }

    [Fact]
    public void MinuteAnalyticsStatReadoutAndThemes() {
        Start();
        // A first game starts on theme 5. After 60 seconds the "AfterMin00001" event appears.
        // After 120 more seconds, 3 minutes in all, "AfterMin00003" is logged but "AfterMin00002"
        // is not.
        Assert.Equal(5, CH.Game.themeID);
        Assert.Equal("Layer0Theme5", CH.Game.bgScroller.srs[0].sprite.name);
        Assert.Contains("AfterMin00001", Do("wait 60"));
        string log = Do("wait 120");
        Assert.DoesNotContain("AfterMin00002", log);
        Assert.Contains("AfterMin00003 Score HighscoreReach 0", log);

        Play();
        Shoot(Body);
        Do("wait 3");
        Shoot(Flat);
        string screen = Do("wait 5", "click RetryButton", "wait 1");
        // After one scoring game and a retry, the stat readout shows the new highscore of 1 and
        // one retry, and the theme has switched to 0.
        Assert.Contains("StatDB: avgScore: 0 highscore: 1 lastHighscore: 0 numOfNewHighscores: 1 numOfRetries: 1", screen);
        Assert.Equal(0, CH.Game.themeID);
        Assert.Equal("Layer0Theme0", CH.Game.bgScroller.srs[0].sprite.name);
    }
}
