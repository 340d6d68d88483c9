/*
 * Connects the Cannon Hero game to the OG framework. Scene and game-manager events arrive here and
 * are passed on to OG.Engine, and they drive ads, rewards, analytics and save-data setup. Between
 * GameScene_GameStart and GameScene_OnGameEnd it counts rounds and times a window that opens at
 * the first start after the last interstitial, then checks remote-config thresholds to decide
 * whether to show one. InitGameDb prepares the persisted GameDb for new users, older-schema users
 * and migrated users, then saves it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class OGEngineDmz : Singleton<OGEngineDmz>
{
    /// <summary>
    /// Time.time at the first round start since the last interstitial; later starts leave it alone,
    /// so the measured window can span several rounds.
    /// </summary>
    private float GameStartTime;
    private float GameEndTime;
    /// <summary>
    /// Rounds started since the last interstitial; reset to 0 when one is shown.
    /// </summary>
    private int CurrentPlayTimes;
    /// <summary>
    /// True while a timing window is open; GameScene_GameStart records GameStartTime only while
    /// this is false.
    /// </summary>
    private bool IsShowInterstitial;
    private List<int> InterstitialShowLogicList = new List<int>(10);

    private static OGBackdoorPanelScript.OnClickEvent dp;

    ///////////////////////////////////////////////////
    // OGEngineDmz
    ///////////////////////////////////////////////////
    #region OGEngineDmz

    public static bool EnableSampleProject
    {
        get { return false; }
    }

    public void GameInit()
    {
        // Returns early in the sample scene, since EnableSampleProject is fixed to false;
        // otherwise it initialises the scene's CannonHeroGameMgr.
        if (SceneManager.GetActiveScene().name == "_Project (Sample)")
        {
            Debug.LogError("Enable ENABLE_SAMPLE_PROJECT flag in OGEngineDmz before running _Project.");
            return;
        }

        FindObjectOfType<CannonHeroGameMgr>().Init();
    }

    public void DisableAllGameTouches()
    {
    }

    public void EnableAllGameTouches()
    {
    }

    public void GoToPauseGame()
    {
        CH.GM.PasueGame();
    }

    public void PopulateGameHackToBackdoor()
    {
        // Saves right after adding the coins so the change persists past a restart.
        OG.Backdoor.AddButton(" AddCoin 9999", () =>
        {
            CH.GM.coinCounter.AddCoin(9999);
            OG.Datastore.SaveGameDbToDisk();
        });
    }

    #endregion

    public void HomeScene_OnShow()
    {
        ShowBanner();
    }

    public void GameMgr_GameOverAfterSetScore()
    {
    }

    public void GameScene_GameStart()
    {
        if(!IsShowInterstitial)
        {
            IsShowInterstitial = true;
            GameStartTime = Time.time;
        }

        CurrentPlayTimes++;
        Debug.Log("OGEngineDmz GameStartTime : " + GameStartTime + " ,CurrentPlayTimes : " + CurrentPlayTimes);
        OG.Engine.GameScene_GameStart();
    }

    public void GameScene_OnGameEnd()
    {
        // Get Interstitial Logic f[content]f[iteration]f[iterationTime]f[sessionGapTime]
        InterstitialShowLogicList.Clear();
        // Rebuilt from remote config at every game end, so a changed config takes effect on the
        // next check.
        foreach(int persingInt in OGUtil.ConvertStringtoIntArray(OG.Remote.Config.AdInterstitialShowLogic)) 
        { 
            InterstitialShowLogicList.Add(persingInt);
        }

        // EndPoint of Playing
        GameEndTime = Time.time;
        // Measured from the start that opened the window, not from this round's start.
        float currentRoundTime = GameEndTime - GameStartTime;

        // Condition Check. Also to Check Logic
        if(CurrentPlayTimes > InterstitialShowLogicList[0] && currentRoundTime > InterstitialShowLogicList[1] ||
           CurrentPlayTimes > InterstitialShowLogicList[2] && currentRoundTime > InterstitialShowLogicList[3] ||
           CurrentPlayTimes > InterstitialShowLogicList[4] && currentRoundTime > InterstitialShowLogicList[5] )
        {
            // Reached when any of the three (rounds, seconds) pairs at indexes 0 to 5 is strictly
            // exceeded. For example, with [3, 60, ...] the 4th round ending 70 s after the window
            // opened triggers it. The list needs at least six values. Resetting both fields lets
            // the next start open a fresh window.
            ShowInterstitial();
            CurrentPlayTimes = 0;
            IsShowInterstitial = false;
        }

        Debug.Log("OGEngineDmz GameEndTime : " + GameEndTime + " ,CurrentPlayTimes : " + CurrentPlayTimes + " ,Game Per Round Time : " + currentRoundTime);
        OG.Engine.GameScene_OnGameEnd();
    }

    public void SettingScene_OnShow()
    {
        OG.Backdoor.ShowKnob();
    }

    public void SettingScene_OnClose()
    {
        OG.Backdoor.HideKnob();
    }

    ///////////////////////////////////////////////////
    // OGLib
    ///////////////////////////////////////////////////
    #region OGLib

    //OGAdMgr
    private void ShowBanner()
    {
        Debug.Log("OGEngineDmz ShowBanner");

        // AppLovin
        AppLovin.ShowAd(-10000f, -50000f);
    }

    private void ShowInterstitial()
    {
        Debug.Log("OGEngineDmz ShowInterstitial");
        AppLovin.ShowInterstitial();
    }

    #endregion

    ///////////////////////////////////////////////////
    // OGExtLib
    ///////////////////////////////////////////////////
    #region OGExtLib

    // OGAnalytics

    public void OGAnalytics_Result_AfterRewardedCharacter(string characterName)
    {
        OG.Engine.OGAnalytics_Result_AfterRewardedCharacter(characterName);
    }

    public void OGAnalytics_CharShop_AfterBuyingCharacter(int coinSpent, string characterName)
    {
        OG.Engine.OGAnalytics_CharShop_AfterBuyingCharacter(coinSpent, characterName);
    }

    // OGRateUs

    private bool OGRateUs_ShowRateUsAlertWithConditions()
    {
        // Both the last highscore and the last score must clear remote thresholds. For example,
        // highscore 40 with percent 0.5 gives ceil(20) = 20, so a last score of 20 passes; the
        // timing checks are then left to OGRateUs.
        if (OG.Datastore.GameDb.lastHighscore >= OG.Remote.Config.OGRateUsIncentPromptMinimumHighscore &&
            OG.Datastore.GameDb.lastScore >= Mathf.CeilToInt(OG.Datastore.GameDb.highscore * OG.Remote.Config.OGRateUsIncentPromptMinimumHighScorePercent))
        {
            return Singleton<OGRateUs>.Instance.ShowIncentRateUsIfConditionsAndTimingOk();
        }
        else
        {
            return false;
        }
    }

    public void OnRateUs_WillRewardIncentive()
    {
        // Rewards are added to totalCoinsEarned and saved at once; the same pattern follows for
        // completed video ads.
        OG.Datastore.GameDb.totalCoinsEarned += OG.Remote.Config.OGRateUsIncentCoins;
        OG.Datastore.SaveGameDbToDisk();
    }

    // OGAdMgr

    public void OGAdMgr_OnVideoComplete()
    {
        OG.Datastore.GameDb.totalCoinsEarned += OG.Remote.Config.OGAdMgrVideoAdIncentCoins;
        OG.Datastore.SaveGameDbToDisk();
    }

    // OGIap

    public List<OGIapProductData> OGIap_ProductDataList()
    {
        // Returns a new empty list on each call, so no products are offered.
        List<OGIapProductData> productDataList = new List<OGIapProductData>();

        return productDataList;
    }

    public void OGIap_OnPurchaseProductComplete(string productId, bool isSuccess)
    {
        if (isSuccess)
        {
        }
    }

    public void OGIap_OnRestoreProductComplete(string productId, bool isSuccess)
    {
        if (isSuccess)
        {
        }
    }

    #endregion

    ///////////////////////////////////////////////////
    // OGTechLib
    ///////////////////////////////////////////////////
    #region OGTechLib

    public void OGAnalytics_OnEveryMinute(int appTimeInMinute)
    {
        // Sends events only at the minutes in the tuning list; the event name is "AfterMin"
        // followed by the minute as formatted by OGUtil.PadZero with 5.
        if (OGKeyTech.OGAnalyticsTuningIntervalsInMinutes.Contains(appTimeInMinute))
        {
            string eventName = "AfterMin" + OGUtil.PadZero(appTimeInMinute, 5);

            OG.GoogleAnalytics.BasicEvent(eventName, "Character", "TotalCharactersBuy", OG.Datastore.GameDb.totalCharactersBuy);
            OG.GoogleAnalytics.BasicEvent(eventName, "Character", "TotalCharactersReward", OG.Datastore.GameDb.totalCharactersRewarded);

            OG.GoogleAnalytics.BasicEvent(eventName, "Coin", "TotalCoinsEarn", OG.Datastore.GameDb.totalCoinsEarned);
            OG.GoogleAnalytics.BasicEvent(eventName, "Coin", "TotalCoinsSpent", OG.Datastore.GameDb.totalCoinsSpent);

            OG.GoogleAnalytics.BasicEvent(eventName, "Score", "HighscoreReach", OG.Datastore.GameDb.highscore);
        }
    }

    public void InitGameDb()
    {
        // A new database is stamped with the latest schema version, so it never goes through the
        // patch loop.
        if (OG.Datastore.GameDb.isVirginDb)
        {
            InitValuesForNewUsers();

            // upgrade gamedb schema version
            OG.Datastore.GameDb.gameDbSchemaVersion = GameDb.LatestGameDbSchemaVersion;                
        }
        else
        {
            // Existing users are stepped up to the latest schema version one version at a time.
            PatchValuesForOldUsers();
        }

        // Migrating from OldVersion
        if (OG.Datastore.GameDb.dbDsVersion > 0)
        {
            // Old-format data is copied into the current fields. charactersForCoin must already
            // hold an entry for every index in OGKey.heroName.
            for (int heroIdx = 0; heroIdx < OGKey.heroName.Length; heroIdx++)
            {
                OG.Datastore.GameDb.charactersForCoin[heroIdx].isLocked = !OG.Datastore.GameDb.heroUnlock[heroIdx];

                // Index 0 is skipped, so each other unlocked hero counts as one purchase.
                if(heroIdx > 0 && OG.Datastore.GameDb.heroUnlock[heroIdx])
                {
                    OG.Datastore.GameDb.totalCharactersBuy = OG.Datastore.GameDb.totalCharactersBuy + 1;
                }
            }

            OG.Datastore.GameDb.SetScore(OG.Datastore.GameDb.bestScore);
            OG.Datastore.GameDb.totalCoinsEarned = OG.Datastore.GameDb.curCoin;
            OG.Datastore.GameDb.soundEnabled = !OG.Datastore.GameDb.isSoundOff;
            OG.Datastore.GameDb.musicEnabled = !OG.Datastore.GameDb.isMusicOff;
            OG.Datastore.GameDb.lastCharacterIdSelected = OG.Datastore.GameDb.heroUsedIdx;

            // Cleared so this migration runs only once.
            OG.Datastore.GameDb.dbDsVersion = 0;
        }

        // discardable data
        PopulateReadOnlyData();

        // game db
        OG.Datastore.GameDb.isVirginDb = false;
        // isVirginDb is set false before the save, so later launches take the patch path.
        OG.Datastore.SaveGameDbToDisk();
    }

    private void InitValuesForNewUsers()
    {
        OG.Datastore.GameDb.charactersForCoin = new List<CharacterDb>();
        for (int heroIdx = 0; heroIdx < OGKey.heroName.Length; heroIdx++)
        {
            // Hero 0 is created with both flags false and every other hero with both true; the
            // list follows the order of OGKey.heroName.
            if (heroIdx == 0)
            {
                OG.Datastore.GameDb.charactersForCoin.Add(
                    new CharacterDb(heroIdx, false, false));
            }
            else
            {
                OG.Datastore.GameDb.charactersForCoin.Add(
                    new CharacterDb(heroIdx, true, true));
            }
        }

        OG.Datastore.GameDb.avgScore = 0;
        OG.Datastore.GameDb.themeID = 5;
        OG.Datastore.GameDb.hasNewCharacter = true;
    }

    private void PatchValuesForOldUsers()
    {
        // Each pass bumps the version by one until it matches the latest. For example, version 1
        // with latest 4 runs three passes; a version already at or above the latest runs none.
        while (OG.Datastore.GameDb.gameDbSchemaVersion < GameDb.LatestGameDbSchemaVersion)
        {
            switch (OG.Datastore.GameDb.gameDbSchemaVersion)
            {
                case 1:
                    break;

                case 2:
                    break;

                case 3:
                    break;
            }
            OG.Datastore.GameDb.gameDbSchemaVersion++;
        }
    }

    private void PopulateReadOnlyData()
    {
    }

    #endregion
}
