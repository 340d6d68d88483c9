/*
 * Switches between the home, game, pause, shop, result and credit screens and drives the
 * CannonHero run behind them. It publishes the CannonHero and itself through CH.Game and CH.GM and
 * wires CannonHero's callbacks to its own methods. It calls Stop, then Reset (which calls Init),
 * then Run in that order, so each run starts from fresh state. It also updates counters in the
 * saved game data on retry, revive and game end.
 */
using UnityEngine;

public class CannonHeroGameMgr : MonoBehaviour {
	// Store some prefabs
	public HomeScene homeScene;
	public GameScene gameScene;
	public PauseScene pauseScene;
	public ShopScene shopScene;
	public ResultScene resultScene;
	public CreditScene creditScene;
	public CoinCounter coinCounter;

	// tmp array
	public BaseScene[] allScenes;
	public GameObject[] characterObjList;

	/// <summary>
	/// Looks both objects up again after a scene load, so CH.Game and CH.GM point at the new
	/// scene's instances.
	/// </summary>
	void OnLevelWasLoaded() {
		CH.Game = FindObjectOfType<CannonHero>();
		CH.GM = FindObjectOfType<CannonHeroGameMgr>();
	}

	/* base scene */


	public void Init() {
		CH.Game = FindObjectOfType<CannonHero>();
		CH.GM = FindObjectOfType<CannonHeroGameMgr>();

		// Every child scene is initialised and hidden, and then EnterHome opens only the home
		// screen.
		allScenes = GetComponentsInChildren<BaseScene>();
		foreach(BaseScene baseScene in allScenes){
			baseScene.Init();
			baseScene.HideView();
		}
		
		// Activate a main scene
		EnterHome();
	}

	// Reset game things but won't affect user's game data (score, record, balance, diamond, etc.)
	private void Reset() {
		// check for last played character
		if(OG.Datastore.GameDb.lastCharacterIdSelected < 0 ||
		   OG.Datastore.GameDb.lastCharacterIdSelected >= OG.Datastore.GameDb.charactersForCoin.Count ||
		   OG.Datastore.GameDb.charactersForCoin[OG.Datastore.GameDb.lastCharacterIdSelected].isLocked) {
			// Falls back to character 0 when the stored index is outside charactersForCoin or
			// points at a locked character.
			OG.Datastore.GameDb.lastCharacterIdSelected = 0;
		}

		// reset score & set the delegate
		CH.Game.OnScored = Scored;
		CH.Game.OnCoinPicked = CoinPicked;
		CH.Game.OnGameEnded = EndGame;
		
		CH.Game.Init(0, 0, characterObjList[OG.Datastore.GameDb.lastCharacterIdSelected]);

		// GA
		OG.GoogleAnalytics.BasicEvent("Play", "UsedHero", OGKey.heroName[OG.Datastore.GameDb.lastCharacterIdSelected], OG.Datastore.GameDb.numOfRetries);
	}

	/* interface for other objects */
	public void Scored(int curScore) {
		// add score
		gameScene.SetScore(curScore);
	}

	public void CoinPicked(int coin) {
		// add coin
		coinCounter.AddCoin(coin);
	}

	/// <summary>
	/// The run was already initialised by EnterHome's Reset, so this only swaps screens and starts
	/// the loop.
	/// </summary>
	public void StartGame() {
		// close homescene and open gamescene
		homeScene.Close();
		gameScene.Open();
		
		CH.Game.Run();
	}
	
	public void EndGame(int score, int coin) {
		gameScene.Close();
		resultScene.Open();
		
		// Stores the coin amount, then runs the engine end-of-game hooks, then writes the game
		// data to disk.
		OG.Datastore.GameDb.lastCoinsEarned = coin;
		
		OG.EngineDmz.GameScene_OnGameEnd();
		OG.EngineDmz.GameMgr_GameOverAfterSetScore();
		OG.Datastore.SaveGameDbToDisk();
	}

	/// <summary>
	/// Pausing only sets a flag. The loop keeps running, but touch input is ignored.
	/// </summary>
	public void PasueGame() {
		pauseScene.Open();
		gameScene.HideView();
		
		CH.Game.isPaused = true;
	}

	public void ResumeGame() {
		pauseScene.Close();
		gameScene.ShowView();
		
		CH.Game.isPaused = false;
	}

	public void StopGame() {
		CH.Game.Stop();
	}
	
	public void RetryGame() {
		// check if we are in puased screen or result screen
		pauseScene.Close();
		resultScene.Close();

		// restart the game
		gameScene.Open();

		// The old loop is stopped before Reset so it cannot act on the replacement hero.
		// numOfRetries is increased after Reset, so the analytics event sent there carries the
		// count from before this retry.
		CH.Game.Stop();

		Reset();
		CH.Game.Run();
		CH.Game.howInfoHUD.ShowTips();
		
		OG.Datastore.GameDb.numOfRetries++;
	}

	public void ReviveGame(bool isPayCoin) {
		resultScene.Close();
		gameScene.Open();

		gameScene.SetScore(CH.Game.curScore);

		// The TRANS state picks up this flag to revive the hero. Only paid continues raise
		// continueCount.
		CH.Game.isContinue = true;
		if (isPayCoin) {
			CH.Game.continueCount++;
			Singleton<OGDatastore>.Instance.GameDb.payContinueNum++;	
		} else {
			Singleton<OGDatastore>.Instance.GameDb.vdoContinueNum++;
		}
		
		Singleton<OGParseAnalytics>.Instance.SaveGameDataToServer();
	}

	public void EnterHome() {
		// Stops and reinitialises the run, so the home screen sits over a ready game that
		// StartGame only has to start.
		CH.Game.Stop();
		Reset();

		gameScene.Close();
		pauseScene.Close();
		resultScene.Close();
		shopScene.Close();

		homeScene.Open();
		CH.Game.howInfoHUD.ShowWords();
		
		OG.EngineDmz.HomeScene_OnShow();
	}

	public void EnterShop() {
		shopScene.Open();
	}

	public void EnterCredit() {
		creditScene.Open();
	}
}
