/*
 * Checks the game's rules through its live objects. Each test calls Session.Start for a fresh
 * scene with a new temporary save folder and a fixed random seed, and may then enter a round with
 * Session.Play. It drives the game by calling its methods directly, or by sending OnTriggerEnter2D
 * with a named throwaway collider, and moves time on with Session.Do waits or EngineHost frames.
 * Assertions read G, the GameDb in Session.Db, UI text and the host's printed output. All tests
 * share one loaded scene and console, so Session's assembly attribute turns off parallel runs, and
 * every test starts with Session.Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's own rules, branches and error paths, driven through its code in the loaded scene.
/// </summary>
public class RuleTests {
    /// <summary>
    /// Evaluated on each use, so it follows whatever CH.Game holds after each Session.Start instead
    /// of keeping one instance.
    /// </summary>
    static CannonHero G => CH.Game;

    /// <summary>A collider to hand to OnTriggerEnter2D; disabled and far off, so physics ignores it.</summary>
    static Collider2D Col(string name) {
        // A new GameObject per call; the tests rely on its name alone, such as "TestATK", "Coin"
        // or "BoundaryTop", to pick the handler's branch.
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(-500, -500, 0);
        BoxCollider2D c = go.AddComponent<BoxCollider2D>();
        c.enabled = false;
        return c;
    }

    /// <summary>
    /// SendMessage calls OnTriggerEnter2D on each script of the target's GameObject that defines
    /// it, so enemy, projectile or hero logic runs as for a physics trigger, but at once inside the
    /// test.
    /// </summary>
    static void Hit(Component target, string name) => target.SendMessage("OnTriggerEnter2D", Col(name));

    /// <summary>
    /// Local z rotation in degrees, as Unity reports it in 0 to 360; the touch tests compare it
    /// with the rest angle to tell whether a press raised the gun.
    /// </summary>
    static float GunAngle => G.hero.gun.transform.localRotation.eulerAngles.z;

    [Fact]
    public void CoinCounter_SubCoinRefusesBadAmounts_SpendsAffordable_AddCoinCountsEarnings() {
        Session.Start();
        CoinCounter counter = CH.GM.coinCounter;
        GameDb db = Session.Db;

        counter.AddCoin(75);
        Assert.Equal((75, 75, 75), (db.curCoin, db.totalCoinsEarned, db.lastCoinsEarned));
        counter.AddCoin(26);
        Assert.Equal((101, 101, 101), (db.curCoin, db.totalCoinsEarned, db.lastCoinsEarned));
        // At 2 a frame the text needs 51 frames to climb from 0 to 101, within the 60 frames of
        // one second.
        Session.Do("wait 1");
        Assert.Equal("101", counter.coinText.text);   // counts up 2 a frame, clamped at the target

        // 102 is one more than the balance of 101; each refusal is checked against the unchanged
        // balance and a spent total still at 0.
        foreach (int refused in new[] { 0, -5, 102 }) {
            Assert.False(counter.SubCoin(refused), "SubCoin(" + refused + ")");
            Assert.Equal((101, 0), (db.curCoin, db.totalCoinsSpent));
        }

        Assert.True(counter.SubCoin(31));
        Assert.Equal((70, 31), (db.curCoin, db.totalCoinsSpent));
        // The drop from 101 to 70 is 31, less than one frame's step of 50, so the clamp reaches 70
        // in the first frame.
        Session.Do("wait 0.5");
        Assert.Equal("70", counter.coinText.text);    // counts down 50 a frame, clamped at the target
        Assert.True(counter.SubCoin(70));             // exactly affordable
        Assert.Equal((0, 101), (db.curCoin, db.totalCoinsSpent));
        Assert.Equal((101, 101), (db.totalCoinsEarned, db.lastCoinsEarned));   // spending leaves earnings alone
    }

    [Fact]
    public void Interstitial_OnlyWhenOnePairIsStrictlyExceeded_ThenCountAndStampReset() {
        Session.Start();
        // The six numbers are read as the (plays, seconds) pairs (4,0), (3,60) and (2,100); an ad
        // shows when, for any one pair, both the plays since the last ad and the seconds since its
        // stamp strictly exceed it.
        Assert.Equal("{4,0,3,60,2,100}", OG.Remote.Config.AdInterstitialShowLogic);
        OGEngineDmz dmz = OG.EngineDmz;
        void Starts(int n) { for (int i = 0; i < n; i++) dmz.GameScene_GameStart(); }
        // The first Do flushes earlier output, so the text returned by the second holds only what
        // was printed after the game-end call.
        bool EndShowsAd() {
            Session.Do();
            dmz.GameScene_OnGameEnd();
            return Session.Do().Contains("AppLovin ShowInterstitial");
        }

        Starts(3);
        EngineHost.Run(61);
        Assert.False(EndShowsAd());    // 3 plays: not > 3 for (3,60); 61 s not > 100 for (2,100)
        Starts(1);
        Assert.True(EndShowsAd());     // 4 plays > 3 and 61 s > 60, timed from the first game's stamp

        Starts(4);
        Assert.False(EndShowsAd());    // count and stamp reset: 4 plays, 0 s
        Starts(1);
        Assert.False(EndShowsAd());    // 5 plays > 4 but 0 s is not > 0
        EngineHost.Frame();
        Assert.True(EndShowsAd());     // 5 plays > 4 and 1/60 s > 0

        // Three plays exceed only the (2,100) pair's count, so here time alone decides: 99 s fails
        // and 101 s passes.
        Starts(3);
        EngineHost.Run(99);
        Assert.False(EndShowsAd());    // 3 plays, 99 s: no pair exceeded
        EngineHost.Run(2);
        Assert.True(EndShowsAd());     // 3 plays > 2 and 101 s > 100
    }

    [Fact]
    public void InitGameDb_NewUser_LegacyMigratedOnce_SchemaPatchedUpButNeverDown() {
        Session.Start();
        GameDb db = Session.Db;
        Assert.Equal(Enumerable.Range(0, 10), db.charactersForCoin.Select(c => c.id));
        Assert.Equal(new[] { 0 }, db.charactersForCoin.Where(c => !c.isLocked).Select(c => c.id));
        Assert.Equal(5, G.themeID);      // this round uses the new user's theme 5; the save moves on to 0
        Assert.Equal(0, db.themeID);
        Assert.Equal((GameDb.LatestGameDbSchemaVersion, false, true), (db.gameDbSchemaVersion, db.isVirginDb, db.hasNewCharacter));

        // An old save: legacy fields set and an old schema.
        db.dbDsVersion = 3;
        // Legacy unlock flags by hero index; the migration sets each character's isLocked to the
        // inverse of the flag at the same index.
        db.heroUnlock = new[] { true, false, true, false, false, true, false, false, false, false };
        db.bestScore = 42;
        db.curCoin = 300;
        db.isSoundOff = true;
        db.isMusicOff = false;
        db.musicEnabled = false;
        db.heroUsedIdx = 2;
        db.gameDbSchemaVersion = 2;
        // Saving and then starting on the same folder reloads the scene against this file, which
        // is when the old fields get read.
        OG.Datastore.SaveGameDbToDisk();
        Session.Start(Session.Data);
        db = Session.Db;
        Assert.Equal(db.heroUnlock.Select(u => !u), db.charactersForCoin.Select(c => c.isLocked));
        Assert.Equal(2, db.totalCharactersBuy);                  // heroes 2 and 5; hero 0 is free
        // The legacy bestScore of 42 fills highscore and lastScore and counts as one new
        // highscore, while lastHighscore stays 0.
        Assert.Equal((42, 42, 0, 1), (db.highscore, db.lastScore, db.lastHighscore, db.numOfNewHighscores));
        Assert.Equal(300, db.totalCoinsEarned);
        // isSoundOff true gives soundEnabled false; musicEnabled ends true because isMusicOff was
        // false, even though musicEnabled itself was saved as false.
        Assert.Equal((false, true), (db.soundEnabled, db.musicEnabled));
        Assert.Equal(2, db.lastCharacterIdSelected);
        // lastCharacterIdSelected 2 makes HeroRanger the round's hero.
        Assert.IsType<HeroRanger>(G.hero);
        Assert.Equal((0, GameDb.LatestGameDbSchemaVersion), (db.dbDsVersion, db.gameDbSchemaVersion));

        // The next start leaves the player's later changes alone.
        db.curCoin = 999;
        db.soundEnabled = true;
        db.charactersForCoin[1].isLocked = false;
        OG.Datastore.SaveGameDbToDisk();
        Session.Start(Session.Data);
        db = Session.Db;
        // totalCoinsEarned stays 300 though curCoin is now 999, and unlocking character 1 leaves
        // totalCharactersBuy at 2, so no legacy field was applied a second time.
        Assert.Equal((300, true, false, 2, 1), (db.totalCoinsEarned, db.soundEnabled, db.charactersForCoin[1].isLocked, db.totalCharactersBuy, db.numOfNewHighscores));

        // A newer schema is not patched down.
        db.gameDbSchemaVersion = GameDb.LatestGameDbSchemaVersion + 3;
        OG.Datastore.SaveGameDbToDisk();
        Session.Start(Session.Data);
        Assert.Equal(GameDb.LatestGameDbSchemaVersion + 3, Session.Db.gameDbSchemaVersion);
    }

    [Fact]
    public void ResultScene_Open_BestOnlyWhenGreater_Average_SetScore_CoinReviveWhenAffordable() {
        Session.Start();
        ResultScene result = CH.GM.resultScene;
        GameDb db = Session.Db;
        db.bestScore = db.highscore = db.avgScore = 10;
        // The db values carry over between calls, so each case builds on the best score and
        // average left by the one before.
        void Open(int score, int coins) {
            result.Close();
            G.curScore = score;
            db.curCoin = coins;
            result.Open();
        }

        // One coin short of the revive price keeps the coin revive hidden.
        Open(20, OGKey.ContinueInitPrice - 1);
        Assert.True(result.newBestBannerGroup.activeSelf);
        Assert.False(result.normalBannerGroup.activeSelf);
        Assert.Equal(("NEW BEST", "20", 20), (result.bestScore2Text.text, result.score2Text.text, db.bestScore));
        Assert.Equal(12, db.avgScore);                                   // (10*8 + 20*2) / 10
        // lastHighscore keeps the highscore from before this result (10), while highscore takes
        // the new 20.
        Assert.Equal((20, 10, 20, 1), (db.lastScore, db.lastHighscore, db.highscore, db.numOfNewHighscores));
        Assert.False(result.reviveCoinImage.gameObject.activeSelf);

        Open(20, OGKey.ContinueInitPrice);                               // equal is not a new best
        Assert.False(result.newBestBannerGroup.activeSelf);
        Assert.True(result.normalBannerGroup.activeSelf);
        Assert.Equal(("BEST 20", "20", 20), (result.bestScore1Text.text, result.score1Text.text, db.bestScore));
        Assert.Equal(13, db.avgScore);                                   // 136 / 10, truncated
        Assert.Equal((20, 20, 20, 1), (db.lastScore, db.lastHighscore, db.highscore, db.numOfNewHighscores));
        Assert.True(result.reviveCoinImage.gameObject.activeSelf);
        Assert.Equal(OGKey.ContinueInitPrice.ToString(), result.revivePriceText.text);

        // Score 7 gives an average of (13*8 + 7*2) / 10 = 118 / 10 = 11; best, highscore and the
        // new-highscore count stay as they were.
        Open(7, 500);
        Assert.Equal(("BEST 20", "7", 20), (result.bestScore1Text.text, result.score1Text.text, db.bestScore));
        Assert.Equal(11, db.avgScore);                                   // 118 / 10
        Assert.Equal((7, 20, 20, 1), (db.lastScore, db.lastHighscore, db.highscore, db.numOfNewHighscores));
    }

    [Fact]
    public void Enemy_HeadshotsAndBodyHits_ComboAndUltraKill_IgnoredHits() {
        Session.Start();
        Session.Play();
        Enemy target = G.targetEnemy;
        Assert.Equal((1, 1), (G.curEnemyID, target.id));
        Enemy other = G.stageSet2.enemy1;
        Assert.Equal(2, other.id);

        // None of these three calls may kill or score: the wrong id, a non-shot name, and a hit
        // held back while a headshot is pending.
        Hit(other, "TestATK");                     // another enemy's id
        Hit(target, "Coin");                      // not a shot
        G.isHeadshot = true;
        Hit(target, "TestATK");                   // a headshot is pending
        Assert.False(other.isKilled || target.isKilled);
        Assert.Equal((0, 0), (G.curScore, G.bravo));
        EngineHost.Frame();                        // the pending headshot, below the combo threshold
        Assert.True(target.isKilled);
        Assert.False(other.isKilled);
        Assert.Equal((2, 1, false, 1), (G.curScore, G.bravo, G.isHeadshot, G.enemyKill));

        // Three seconds let the hero walk on, after which enemy 2 is the target.
        Session.Do("wait 3");
        Assert.Equal((2, 2), (G.curEnemyID, G.targetEnemy.id));
        G.bravo = G.bravoCond;                     // a headshot at the threshold: ultra kill
        G.isHeadshot = true;
        EngineHost.Frame();
        Assert.True(G.targetEnemy.isKilled);
        // The ultra kill adds 5, taking the score from 2 to 7, and clears the combo.
        Assert.Equal((7, 0), (G.curScore, G.bravo));

        Session.Do("wait 3");
        Assert.Equal(3, G.targetEnemy.id);
        G.bravo = G.bravoCond - 1;                 // a body hit resets the combo
        Hit(G.targetEnemy, "TestATK");
        Assert.True(G.targetEnemy.isKilled);
        // A plain body hit adds 1, from 7 to 8.
        Assert.Equal((8, 0), (G.curScore, G.bravo));

        Session.Do("wait 3");
        Assert.Equal(4, G.targetEnemy.id);
        G.bravo = G.bravoCond;                     // a body hit at the threshold: ultra kill
        Hit(G.targetEnemy, "TestATK");
        // A body hit at the threshold also earns the ultra kill's 5, from 8 to 13.
        Assert.Equal((13, 0, 4), (G.curScore, G.bravo, G.enemyKill));

        Session.Do("wait 3");
        G.isGameOver = true;                       // no hits count once the round is over
        Hit(G.targetEnemy, "TestATK");
        Assert.False(G.targetEnemy.isKilled);
        Assert.Equal(13, G.curScore);
    }

    [Fact]
    public void CannonHero_TouchesIgnoredWhilePausedOrOutsideIdle() {
        Session.Start();
        Session.Play();
        // The gun's rest angle; a press that takes effect raises it by more than 10 degrees within
        // 0.3 s, as checked further down.
        float rest = GunAngle;

        Hit(G.targetEnemy, "TestATK");             // a kill without a shot: the hero walks
        Session.Do("wait 0.5");
        Assert.True(G.hero.isWalking);
        G.OnTouchDown();                           // a press while walking is dropped
        Session.Do("wait 0.3");
        Assert.Equal(rest, GunAngle);
        G.OnTouchUp();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Rocket>());

        Session.Do("wait 3");                      // IDLE before the second enemy
        Assert.Equal((2, false), (G.curEnemyID, G.hero.isWalking));
        // PasueGame and ResumeGame are the manager's pause calls; a press made while paused does
        // not carry over after resuming, so the angle is still at rest.
        CH.GM.PasueGame();
        G.OnTouchDown();                           // a press while paused is dropped
        Session.Do("wait 0.3");
        CH.GM.ResumeGame();
        Session.Do("wait 0.3");
        Assert.Equal(rest, GunAngle);

        G.OnTouchDown();
        Session.Do("wait 0.3");
        Assert.True(GunAngle > rest + 10);
        CH.GM.PasueGame();
        G.OnTouchUp();                             // a release while paused is dropped
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Rocket>());
        CH.GM.ResumeGame();
        Hit(G.targetEnemy, "TestATK");             // still aiming when a kill starts the walk
        Session.Do("wait 0.5");
        Assert.True(G.hero.isWalking);
        G.OnTouchUp();                             // a release while walking is dropped
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Rocket>());

        Session.Do("wait 3");                      // IDLE before the third enemy: press and release fire
        Assert.Equal(3, G.curEnemyID);
        G.OnTouchDown();
        G.OnTouchUp();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Rocket>());
    }

    [Fact]
    public void CannonHero_ReviveForCoinsFacesTheSameEnemyAgain() {
        Session.Start();
        Session.Play();
        Enemy enemy = G.targetEnemy;
        // 80 coins cover the revive; 30 are left afterwards, so the first revive costs 50 here.
        Session.Db.curCoin = 80;
        G.isGameOver = true;                       // a miss: the enemy shoots back
        // Six seconds let the enemy's return shot kill the hero and the result screen open.
        Session.Do("wait 6");
        Assert.True(G.hero.isDead);
        Assert.True(CH.GM.resultScene.view.activeSelf);

        // Clicks the button by its name through the host, then waits for the screen to close.
        Session.Do("click ReviveCoinButton", "wait 0.5");
        Assert.False(CH.GM.resultScene.view.activeSelf);
        Assert.Equal((1, 1), (G.curEnemyID, enemy.id));
        Assert.Same(enemy, G.targetEnemy);
        Assert.False(enemy.isKilled || G.hero.isDead || G.isGameOver);
        Assert.Equal((30, 1, 1), (Session.Db.curCoin, G.continueCount, Session.Db.payContinueNum));

        Hit(enemy, "TestATK");                     // the round goes on against it
        Assert.True(enemy.isKilled);
        Session.Do("wait 3");
        Assert.Equal(2, G.curEnemyID);
    }

    [Fact]
    public void CannonHero_StageSetsLeapfrogOnEverySecondScoredStep() {
        Session.Start();
        Session.Play();
        StageSet s1 = G.stageSet1, s2 = G.stageSet2;
        (float, int, float, int) Sets() => ((float)Math.Round(s1.transform.localPosition.x, 2), s1.baseNum,
            (float)Math.Round(s2.transform.localPosition.x, 2), s2.baseNum);
        // Each kill makes the hero walk on; three seconds let the walk and any move of a stage set
        // finish.
        void Kill() { Hit(G.targetEnemy, "TestATK"); Session.Do("wait 3"); }

        Assert.Equal((0f, 0, 12.8f, 2), Sets());
        Kill();
        Assert.Equal((0f, 0, 12.8f, 2), Sets());
        Kill();
        // After the second kill set 1 jumps one width of 12.8 past set 2, to 12.8 + 12.8 = 25.6,
        // and takes baseNum 4 with enemies 4 and 5.
        Assert.Equal((25.6f, 4, 12.8f, 2), Sets());
        Assert.Equal((4, 5), (s1.enemy1.id, s1.enemy2.id));
        Assert.Equal(3, G.curEnemyID);
        Kill();
        Assert.Equal((25.6f, 4, 12.8f, 2), Sets());
        Kill();
        // Two kills later set 2 leaps ahead in turn, to 25.6 + 12.8 = 38.4, with baseNum 6.
        Assert.Equal((25.6f, 4, 38.4f, 6), Sets());
        Assert.Equal((5, 5), (G.curEnemyID, G.targetEnemy.id));
    }

    [Fact]
    public void StageSet_BeginnerRangesHoldWhileTheirConditionsHold() {
        Session.Start();
        StageSet set = G.stageSet2;
        // Bounds are inclusive on all four sides.
        bool In(GameObject t, float x0, float x1, float y0, float y1) {
            Vector3 p = t.transform.localPosition;
            return p.x >= x0 && p.x <= x1 && p.y >= y0 && p.y <= y1;
        }
        // (num, curScore, avgScore, tower1 beginner, tower2 tier: 1 first, 2 second, 0 none)
        var cases = new (int num, int score, int avg, bool t1, int t2)[] {
            (10, 14, 9, true, 2), (11, 14, 9, false, 2), (10, 15, 9, false, 0), (10, 14, 10, false, 2),
            (4, 14, 9, true, 1), (5, 14, 9, true, 2), (4, 15, 9, false, 1), (4, 14, 10, false, 2), (12, 14, 19, false, 2),
            (13, 14, 9, false, 0), (4, 14, 20, false, 0),
        };
        // The rows sit on both sides of each limit, for example num 10 against 11, score 14
        // against 15 and avg 9 against 10 for tower 1, and num 12 against 13 or avg 19 against 20
        // for tower 2's second tier.
        foreach (var c in cases) {
            G.curScore = c.score;
            Session.Db.avgScore = c.avg;
            bool t1All = true, tier1All = true, tier2All = true;
            // A range counts as held only if all 40 random layouts fall inside it, so one layout
            // outside is enough to show that a condition failed.
            for (int i = 0; i < 40; i++) {
                set.Reset(c.num);
                Assert.Equal((c.num, c.num + 1), (set.enemy1.id, set.enemy2.id));
                t1All &= In(set.tower1, -5.4f, -4.9f, -7f, -6f);
                tier1All &= In(set.tower2, 2f, 2.5f, -7f, -6f);
                tier2All &= In(set.tower2, 0.8f, 2.8f, -6f, -3f);
            }
            // The tuple's text names the failing case in the assertion message.
            string at = c.ToString();
            Assert.True(c.t1 == t1All, at);
            Assert.True((c.t2 == 1) == tier1All, at);
            Assert.True((c.t2 == 2) == tier2All, at);
        }
    }

    [Fact]
    public void StageSet_Tower1NeverRepeatsALayoutTwiceInARow() {
        Session.Start();
        StageSet set = G.stageSet2;
        // A score of 50 is well past the 14 at which tower 1's beginner range held above, so Reset
        // chooses among its general layouts.
        G.curScore = 50;
        // Reset records its tower-1 layout choice in the private field lastSeed, which the test
        // reads by reflection.
        FieldInfo lastSeed = typeof(StageSet).GetField("lastSeed", BindingFlags.Instance | BindingFlags.NonPublic);
        var seen = new HashSet<int>();
        int last = (int)lastSeed.GetValue(set);
        for (int i = 0; i < 200; i++) {
            set.Reset(100 + i);
            int seed = (int)lastSeed.GetValue(set);
            Vector3 p = set.tower1.transform.localPosition;
            Assert.InRange(p.x, -7.4f, -4.8f);
            Assert.InRange(p.y, -8f, -2f);
            if (last != -1) Assert.NotEqual(last, seed);   // after the wide fallback (-1) anything may follow
            seen.Add(seed);
            last = seed;
        }
        // Over 200 resets, each of layouts 0 to 4 and the wide fallback -1 must appear at least
        // once.
        Assert.Equal(new[] { -1, 0, 1, 2, 3, 4 }, seen.OrderBy(s => s));
    }

    [Fact]
    public void MultiShotHeroes_EndTheRoundOnlyWhenEveryShotHasReported() {
        // hero index, shots normally, shots on bravo fire (0: no bravo rule)
        foreach (var (idx, normal, bravo) in new[] { (7, 3, 0), (6, 3, 7), (8, 3, 5), (9, 5, 15) }) {
            // A fresh session for each hero, with that hero owned and selected.
            Session.StartWithHero(idx);
            Session.Play();
            Hero hero = G.hero;
            string name = OGKey.heroName[idx];
            Assert.Equal(name + "(Clone)", hero.name);

            foreach (int shots in new[] { normal, bravo }.Where(n => n > 0)) {
                // Cleared before each volley because the previous volley ended the round.
                G.isGameOver = false;
                hero.Ready();
                if (shots != normal) hero.CatchingBravoFire();
                // Shots left from earlier volleys are excluded, so fired holds only this volley's
                // projectiles.
                var before = new HashSet<Component>(Shots());
                G.OnTouchDown();
                G.OnTouchUp();
                Assert.True(shots == hero.shotNum, name + " shotNum " + hero.shotNum);
                List<Component> fired = Shots().Where(s => !before.Contains(s)).ToList();
                // The Assassin and the LoveRanger fire all at once and their shots report the boundary;
                // the Marauder and the Reaper fire a burst over time, and report to ShotEnd directly.
                Action[] reports = fired.Count > 1
                    ? fired.Select(s => (Action)(() => Hit(s, "BoundaryTop"))).ToArray()
                    : Enumerable.Repeat(ShotEnd(hero), shots).ToArray();
                Assert.True(shots == reports.Length, name + " spawned " + reports.Length);
                // The round must stay open until the last report: it is checked before each report
                // and again after all of them.
                for (int i = 0; i < shots; i++) {
                    Assert.False(G.isGameOver, name + " over after " + i + " of " + shots);
                    reports[i]();
                    if (i == 0 && fired.Count > 1) reports[0]();   // a shot reports only once
                }
                Assert.True(G.isGameOver, name + " not over after " + shots);
            }

            // Only the burst heroes have a ShotEnd; called outside a volley, it must neither lower
            // shotNum nor end the round.
            if (hero is HeroMarauder || hero is HeroReaper) {
                G.isGameOver = false;
                hero.Ready();                      // not firing: ShotEnd is ignored
                hero.shotNum = 1;
                ShotEnd(hero)();
                Assert.Equal((1, false), (hero.shotNum, G.isGameOver));
            }
        }

        // The two multi-shot projectile types; FindObjectsOfType returns only active objects.
        static IEnumerable<Component> Shots() => UnityEngine.Object.FindObjectsOfType<SnipeX>().Cast<Component>()
            .Concat(UnityEngine.Object.FindObjectsOfType<LaserBall>());
        // Any hero that is not a Marauder is cast as a Reaper, so this is called only for those
        // two.
        static Action ShotEnd(Hero h) => h is HeroMarauder m ? m.ShotEnd : ((HeroReaper)h).ShotEnd;
    }

    [Fact]
    public void Projectiles_EndOnBoundaryWallTowerAndHero_ByTheirOwnRules() {
        Session.Start();
        Session.Play();

        // The lightning ends the round when it fades without having hit an enemy or a head.
        GameObject bolt = UnityEngine.Object.Instantiate(G.electricBallObj);
        // Placed far above the stage so that only the faked hits reach it.
        bolt.transform.position = new Vector3(0, 300, 0);
        EngineHost.Frame();
        Hit(bolt.transform, "Enemy");
        Session.Do("wait 2");
        // Unity's overloaded == reports a destroyed object as null, so this shows the bolt removed
        // itself within two seconds.
        Assert.True(bolt == null);
        Assert.False(G.isGameOver);
        bolt = UnityEngine.Object.Instantiate(G.electricBallObj);
        bolt.transform.position = new Vector3(0, 300, 0);
        EngineHost.Frame();
        Hit(bolt.transform, "Wall");
        Session.Do("wait 1");
        Assert.True(G.isGameOver);

        // Per shot, for Boundary, Wall, Tower, Tower then Boundary, Hero, Coin then Boundary, and
        // Boundary then Hero once the round is over: O = isGameOver, S = isSuiccide, E = OnShotEnd,
        // - = nothing.
        var expected = new (GameObject prefab, string outcome)[] {
            (G.rocketObj, "OOOOSO-"), (G.fireballObj, "OOOOSO-"), (G.fireworkRocketObj, "OOOOSO-"),
            (G.darkFireballObj, "OOOOSO-"), (G.sharkRocketObj, "EEEESE-"), (G.sniperBulletObj, "OOOO-O-"),
            (G.sniperXBulletObj, "EEEE-E-"), (G.reaperBulletObj, "EEEE-E-"), (G.laserObj, "OO-O-O-"),
            (G.laserBallObj, "E--E-E-"), (G.electricBallObj, "-------"),
        };
        // Seven hit sequences, one for each letter of an outcome string.
        var hits = new[] { new[] { "BoundaryLeft" }, new[] { "Wall" }, new[] { "Tower1" }, new[] { "Tower2", "BoundaryTop" },
            new[] { "HeroRocketBoy" }, new[] { "Coin", "BoundaryRight" }, new[] { "BoundaryTop", "HeroX" } };
        int over = hits.Length - 1;
        foreach (var (prefab, outcome) in expected) {
            string got = "";
            for (int h = 0; h < hits.Length; h++) {
                // Only the last sequence starts with the round already over, so there ended stays
                // false and only a suicide or an OnShotEnd call can leave a mark.
                G.isGameOver = h == over;
                G.isSuiccide = false;
                int ends = 0;
                GameObject shot = UnityEngine.Object.Instantiate(prefab);
                // The four projectile types that report through OnShotEnd get a counting callback;
                // the others end the round directly or do nothing.
                ShotEndCallback count = () => ends++;
                if (shot.GetComponent<SharkRocket>() is SharkRocket sr) sr.OnShotEnd = count;
                if (shot.GetComponent<SnipeX>() is SnipeX sx) sx.OnShotEnd = count;
                if (shot.GetComponent<ReaperBullet>() is ReaperBullet rb) rb.OnShotEnd = count;
                if (shot.GetComponent<LaserBall>() is LaserBall lb) lb.OnShotEnd = count;
                foreach (string name in hits[h]) Hit(shot.transform, name);
                // A shot may report its end at most once, even when a sequence hits it twice.
                Assert.True(ends <= 1, prefab.name + " ended " + ends + " times");
                bool ended = G.isGameOver && h < over;
                // A suicide or an OnShotEnd call that also ended the round gives "!", which no
                // expected string contains, so that combination fails the test.
                got += G.isSuiccide ? (ended ? "!" : "S") : ends == 1 ? (ended ? "!" : "E") : ended ? "O" : "-";
            }
            Assert.True(outcome == got, prefab.name + ": expected " + outcome + ", got " + got);
        }
    }

    [Fact]
    public void HowInfoHUD_TipsAndWordsByBestScoreBand() {
        Session.Start();
        HowInfoHUD how = G.howInfoHUD;
        const string hint = "tap & hold anywhere to aim, \nthen release to fire.\u0003";
        string love = "show us some love! rate us 5 stars!", stop = "no one can stop you now.";
        string better = "seriously? you can do better than that!";
        string[] tips = { "tips: shoot the head to score more!", "tips: 3 headshots in a row\n gives fever power",
            "tips: fever power gives\n an ultra shot!", "tips: kill enemies to get coins!", "tips: hire more heros!" };
        // Sixty calls at one best score gather every text the random choice produces, and the
        // whole set is compared.
        HashSet<string> Shown(int best, Action show) {
            Session.Db.bestScore = best;
            var texts = new HashSet<string>();
            for (int i = 0; i < 60; i++) {
                show();
                texts.Add(how.howText.text);
                string first = how.howText.text.Split('\n')[0];
                // The bubble is sized from its text: 12.5 per character of the first line, 80 high
                // for two lines and 40 for one; the 35-character love line gives a width of 437.5.
                Assert.Equal(new Vector2(12.5f * first.Length, how.howText.text.Contains("\n") ? 80 : 40), how.howImage.rectTransform.sizeDelta);
            }
            Assert.True(how.view.activeSelf);
            return texts;
        }
        // The taunt's score must fall in the band's range; the texts then compare with it as "G".
        HashSet<string> Grandma(HashSet<string> texts, int lo, int hi) => texts.Select(t => {
            Match m = Regex.Match(t, @"^my grandma just scored (\d+)! beat that!$");
            if (!m.Success) return t;
            // InRange is inclusive, so hi - 1 makes the band half-open: 100 to 149 for a best of
            // 100.
            Assert.InRange(int.Parse(m.Groups[1].Value), lo, hi - 1);
            return "G";
        }).ToHashSet();

        // Tips show below a best of 50; from 50 on the text is empty, though the view is still
        // active.
        Assert.Equal(tips.ToHashSet(), Shown(49, how.ShowTips));
        Assert.Equal(new HashSet<string> { "" }, Shown(50, how.ShowTips));

        // The bands are probed only at 101, 100, 50, 10 and 5, and each row lists every text seen
        // there.
        Assert.Equal(new HashSet<string> { love, stop }, Shown(101, how.ShowWords));
        Assert.Equal(new HashSet<string> { love, stop, "G" }, Grandma(Shown(100, how.ShowWords), 100, 150));
        Assert.Equal(new HashSet<string> { "brilliant headshots!", better, "G" }, Grandma(Shown(50, how.ShowWords), 50, 100));
        Assert.Equal(new HashSet<string> { hint, better, "G" }, Grandma(Shown(10, how.ShowWords), 10, 30));
        Assert.Equal(new HashSet<string> { hint }, Shown(5, how.ShowWords));
    }
}
