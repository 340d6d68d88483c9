/*
 * Runs one play session as a coroutine state machine that moves through NEXT, IDLE, MOVE or
 * ONFIRE, DEAD, FAIL and TRANS, evaluating one state per fixed-update step. Enemy and Head
 * components write the shared public flags and counters (isScore, isHeadshot, isGameOver, bravo),
 * and the IDLE state reads them to decide whether the hero walks on or dies. Two StageSet objects
 * leapfrog each other so the level keeps extending ahead of the camera. Init must come before Run,
 * which starts the loop, and Stop ends it. OnGameEnded is invoked in FAIL without a null check, so
 * it must be assigned before Run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CannonHero : MonoBehaviour, IBaseGame {
	// Variable that can be accessed from Unity.
	public MessageHUD msgHUD;
	public HowInfoHUD howInfoHUD;
	
	public GameObject touchArea;
	
	public Hero hero;
	public Enemy targetEnemy;
	public StageSet stageSet1;
	public StageSet stageSet2;
	
	public BGScroller bgScroller;
	
	/* Unity Audio Resource */
	public AudioClip 		clickSFXAudio;
	
	public AudioClip 		gameBGMAudio;
	public AudioClip 		resultBGMAudio;
	
	public AudioClip 		scoreSFXAudio;
	public AudioClip 		bonusSFXAudio;
	public AudioClip 		ultrakillSFXAudio;
	public AudioClip 		subCoinSFXAudio;
	
	public AudioClip 		cannonSFXAudio;
	public AudioClip 		rocketWhistleSFXAudio;
	public AudioClip 		fireworkSFXAudio;
	public AudioClip 		thunderSFXAudio;
	public AudioClip 		feverSFXAudio;
	public AudioClip 		laserSFXAudio;
	public AudioClip 		laserCannonSFXAudio;
	public AudioClip 		sniperSFXAudio;
	public AudioClip 		sniperXSFXAudio;
	
	public AudioClip 		explodeSFXAudio;
	public AudioClip 		fireBurnSFXAudio;
	public AudioClip 		fireballSFXAudio;
	
	public AudioClip 		weaponCockSFXAudio;
	public AudioClip 		coinSFXAudio;
	public AudioClip 		heroDeadSFXAudio;
	public AudioClip 		walkstepSFXAudio;
	
	/* Game Data*/
	public int				curScore = 0;
	public int				bestScore = 0;
	public int				bravoCond = 3;			// how many kills combo to reach bravo
	/// <summary>
	/// Current kill streak. Enemy adds one per plain headshot and sets it back to 0 on body hits,
	/// ultra kills and after shooting the hero.
	/// </summary>
	public int				bravo = 0;
	public int				enemyKill = 0;
	/// <summary>
	/// ID of the enemy now in play. NEXT increments it, and Enemy and Head ignore hits and updates
	/// unless their own id matches.
	/// </summary>
	public int				curEnemyID = 0;
	/// <summary>
	/// Init takes the stored theme and advances the stored value modulo 6, so consecutive runs
	/// cycle through 0 to 5. For example, a stored 5 gives themeID 5 and stores 0.
	/// </summary>
	public int				themeID = 0;
	public int				continueCount = 0;
	
	/// <summary>
	/// Raised on a miss. Enemy.Update then turns its gun toward the hero, fires, and clears it.
	/// </summary>
	public bool				isKillHero = false;
	public bool				isSuiccide = false;
	public bool				isScore = false;
	public bool				isHeadshot = false;
	public bool				isPaused = false;
	public bool				isGameOver = false;
	/// <summary>
	/// True from Init until Run. A killed Enemy that sees it destroys itself, so leftovers from the
	/// previous run are cleared.
	/// </summary>
	public bool				isNewGame = false;
	/// <summary>
	/// Set by the manager on revive. The TRANS state waits for it.
	/// </summary>
	public bool				isContinue = false;
	
	/* Prefabs and resources */
	public Sprite			shopBtnSelect;
	public Sprite 			shopBtnBuy;
	
	public Sprite 			soundOn;
	public Sprite 			soundOff;
	public Sprite 			musicOn;
	public Sprite 			musicOff;
	
	public GameObject 		enemyObj;

	/* weapon */
	public GameObject 		rocketObj;
	public GameObject 		sharkRocketObj;
	public GameObject 		fireworkRocketObj;
	public GameObject 		fireballObj;
	public GameObject 		darkFireballObj;
	public GameObject 		electricBallObj;
	public GameObject 		laserObj;
	public GameObject 		laserBallObj;
	public GameObject 		sniperBulletObj;
	public GameObject 		sniperXBulletObj;
	public GameObject 		reaperBulletObj;
	public GameObject 		bulletObj;
	
	/* item */
	public GameObject 		coinObj;
	public GameObject 		gem1Obj;
	public GameObject 		gem2Obj;
	public GameObject 		gem3Obj;
	public GameObject 		gem4Obj;
	
	/* particle */
	public GameObject 		explodeObj;
	public GameObject 		fireworkObj;
	public GameObject 		ashObj;
	public GameObject 		smokeObj;
	public GameObject 		fireSmokeObj;
	public GameObject 		lightningSmokeObj;
	public GameObject 		fireObj;
	
	/* Procedure Handler*/
	public GameEndCallback OnGameEnded;				// Call when game ended.
	public CoinPickedCallback OnCoinPicked;			// Call when blue coin is being picked.
	/// <summary>
	/// Called by Enemy with the new total score after each kill.
	/// </summary>
	public ScoredCallback OnScored;
	
	/* Const/Var */
	private GameState gameStatus;
	
	/// <summary>
	/// The stage set the hero stands on and the one placed ahead of it. NEXT swaps them on every
	/// second scoring step.
	/// </summary>
	private StageSet curStage;
	private StageSet nextStage;

	/// <summary>
	/// Hero position captured when a miss is detected. TRANS puts the hero back here on continue.
	/// </summary>
	private Vector3 heroDeadPos;
	
	/// <summary>
	/// Local x targets that MOVE walks the hero and the camera toward. IDLE sets each to half a
	/// stage width (8 * 1.6 / 2 = 6.4) past the current position.
	/// </summary>
	private float targetMove = 0.0f;
	private float targetMoveCam = 0.0f;
	/// <summary>
	/// Counts walking steps since the last stage swap.
	/// </summary>
	private int offset = 0;
	
	/* Handler */
	public void Init(int score, int coin, GameObject characterPrefab) {
		// Resets all run state and replaces any existing hero with a new instance of
		// characterPrefab. It then lays out the stages, camera and music and leaves the loop in
		// NEXT without starting it; Run does that.
		touchArea.SetActive(false);

		msgHUD.Reset();
		howInfoHUD.Reset();
		
		// current score
		curScore = score;

		// clean up previous hero
		if (hero != null) {
			hero.Reset();		// destroy all bullets on back
			Destroy(hero.gameObject);	// destroy old hero
		}
		
		// new hero from the prefab of last played character
		hero = Instantiate(characterPrefab).GetComponent<Hero>();
		hero.transform.SetParent(this.transform, true);		// set parent
		
		isNewGame = true;		// workaround to prevent err in the first load
		isScore = false;
		isHeadshot = false;
		isGameOver = false;
		isKillHero = false;
		isSuiccide = false;
		isPaused = false;
		isContinue = false;
		
		bravo = 0;
		enemyKill = 0;
		curEnemyID = 0;
		continueCount = 0;

		themeID = OG.Datastore.GameDb.themeID;
		OG.Datastore.GameDb.themeID = (OG.Datastore.GameDb.themeID + 1) % 6;
	
		stageSet1.transform.localPosition = Vector3.zero;
		stageSet1.Reset(0);
		
		// Puts the second set one stage width (8 * 1.6 = 12.8 units) to the right of the first,
		// with a base number two higher.
		stageSet2.transform.localPosition = stageSet1.transform.localPosition + new Vector3(8.0f * 1.6f, 0, 0);
		stageSet2.Reset(stageSet1.baseNum + 2);
		
		curStage = stageSet1;
		nextStage = stageSet2;
		
		offset = 0;
		targetMove = 0.0f;
		targetMoveCam = 0.0f;
		
		bgScroller.Advance(false);
		
		// Returns the camera to x = 0 with its height and depth kept, matching the stage sets
		// placed back at the origin.
		Camera.main.transform.localPosition = new Vector3(0, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
		
		bgScroller.Reset();
		
		Singleton<OGAudioMgr>.Instance.SetBGMVolume(0.4f);
		Singleton<OGAudioMgr>.Instance.PlayBgm(gameBGMAudio, true);
		Singleton<OGAudioMgr>.Instance.EnabledBgm(OG.Datastore.GameDb.musicEnabled);
		Singleton<OGAudioMgr>.Instance.EnabledSfx(OG.Datastore.GameDb.soundEnabled);

		gameStatus = GameState.NEXT;
	}
	
	public void Run() {
		// Touch input is enabled and isNewGame is cleared before the loop begins.
		touchArea.SetActive(true);
		
		isNewGame = false;
		
		StartCoroutine(GameLoop());
	}
	
	public void Stop() {
		touchArea.SetActive(false);
		
		// Ends GameLoop even in the middle of a wait. gameStatus is kept, so a later Run continues
		// from the same state.
		StopAllCoroutines();
	}

	/* Coroutine */
	IEnumerator GameLoop() {
		// Each pass handles the current state once and then waits for the next fixed update. Some
		// branches also wait extra seconds before switching state.
		while(true){
			switch(gameStatus) {
				case GameState.NEXT:
					curEnemyID++;
					hero.Ready();
					// No stage swap happens while the score is 0, so the first step after Init
					// never moves the sets. After that, every second step swaps them, because two
					// half-width steps (6.4 + 6.4 = 12.8) cover one stage. The old current set
					// jumps 25.6 units, landing one stage ahead of the new current set, and is
					// rebuilt with a base number two above it.
					if (curScore > 0) {
						offset++;
						
						if (offset > 0 && (offset % 2) == 0) {
							StageSet tmp = curStage;
							curStage = nextStage;
							nextStage = tmp;

							nextStage.transform.localPosition += new Vector3(8.0f * 1.6f * 2.0f, 0, 0);
							nextStage.Reset(curStage.baseNum + 2);

							offset = 0;
						}
					}
					gameStatus = GameState.IDLE;
					break;
				
				case GameState.IDLE:
					// Checks run in priority order: suicide, then miss, then score. If none is
					// set, the state stays IDLE and waits for the result of a shot.
					if (isSuiccide) {
						gameStatus = GameState.DEAD;
					} else if (isGameOver) {
						msgHUD.SetInfo1("MISS", new Color(1, 1, 1, 1), 1.1f);
						isKillHero = true;
						heroDeadPos = hero.transform.position;
						gameStatus = GameState.DEAD;
					} else if (isScore) {
						isScore = false;
						targetMove = hero.transform.localPosition.x + 8.0f * 1.6f / 2.0f;
						targetMoveCam = Camera.main.transform.localPosition.x + 8.0f * 1.6f / 2.0f;
						// With bravoCond at 3: bravo 3 or more with no fever yet starts fever and
						// pauses one second before ONFIRE, bravo 2 only sets the hero on fire, and
						// bravo 0 ends any fever after a one-second wait if it was active. Bravo
						// 1, or bravo 3 or more with fever already active, leaves the fire state
						// as it is.
						if (bravo > 0) {
							if (bravo >= bravoCond) {
								if (hero.IsOnBravoFire() == false) {
									msgHUD.SetInfo2("FEVER !", new Color(1, 0.6f, 0.0f, 1), 2.0f);
									hero.Recover();
									hero.CatchingBravoFire();
									yield return new WaitForSeconds(1.0f);
									gameStatus = GameState.ONFIRE;
									// This break leaves the switch, so the Walk and Advance calls
									// below are skipped here and ONFIRE makes them on the next
									// step.
									break;
								}
							} else if (bravo >= bravoCond - 1) {
								hero.CatchingFire();
							}
						} else {
							if (hero.IsOnBravoFire()) {
								yield return new WaitForSeconds(1.0f);
							}
							
							hero.CeaseFire();
						}
						hero.Walk();
						
						bgScroller.Advance(true);
						gameStatus = GameState.MOVE;
					}
					break;
				
				case GameState.ONFIRE:
					hero.Walk();
					
					bgScroller.Advance(true);
					gameStatus = GameState.MOVE;
					break;
				
				case GameState.MOVE:
					// The hero moves 0.1 per step and the camera 0.08, each clamped to its target.
					// Only the camera reaching its target ends the move. For a 6.4 move that takes
					// 80 steps for the camera and 64 for the hero.
					if (hero.transform.localPosition.x < targetMove) {
						hero.transform.localPosition += new Vector3(0.1f, 0, 0);
						if (hero.transform.localPosition.x > targetMove) {
							hero.transform.localPosition = new Vector3(targetMove, hero.transform.localPosition.y, hero.transform.localPosition.z);
						}
					}
					
					if (Camera.main.transform.localPosition.x < targetMoveCam) {
						Camera.main.transform.localPosition += new Vector3(0.08f, 0, 0);
						if (Camera.main.transform.localPosition.x >= targetMoveCam) {
							Camera.main.transform.localPosition = new Vector3(targetMoveCam, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
							bgScroller.Advance(false);
							gameStatus = GameState.NEXT;
						}
					}
					break;
				
				// A suicide plays the death and waits 0.5 s. A miss stays in DEAD until
				// hero.isDead becomes true, then waits 0.5 s.
				case GameState.DEAD:
					hero.CeaseFire();
					
					if (isSuiccide) {
						hero.Dead();
						yield return new WaitForSeconds(0.5f);
						gameStatus = GameState.FAIL;
					} else {
						if (hero.isDead) {
							yield return new WaitForSeconds(0.5f);
							gameStatus = GameState.FAIL;
						}
					}
					break;
				
				case GameState.FAIL:
					Singleton<OGAudioMgr>.Instance.SetBGMVolume(0.3f);
					Singleton<OGAudioMgr>.Instance.PlayBgm(resultBGMAudio, true);
					
					// Reports the score with 0 coins. The manager's EndGame opens the result
					// screen.
					OnGameEnded(curScore, 0);
					
					gameStatus = GameState.TRANS;
					break;
					
				case GameState.TRANS:
					// Waits for a revive. It puts the hero back at heroDeadPos, clears the streak
					// and resets the current enemy under the same ID so it can be shot again.
					if (isContinue) {
						isGameOver = false;
						isKillHero = false;
						isSuiccide = false;
						
						hero.Reset();
						hero.transform.position = heroDeadPos;
						
						isContinue = false;
						
						bravo = 0;
						
						// targetEnemy is the enemy whose Update last matched curEnemyID.
						targetEnemy.GetComponent<Enemy>().Reset(curEnemyID);
						
						Singleton<OGAudioMgr>.Instance.SetBGMVolume(0.4f);
						Singleton<OGAudioMgr>.Instance.PlayBgm(gameBGMAudio, true);
						
						gameStatus = GameState.IDLE;
					}
					break;
			}
			
			yield return new WaitForFixedUpdate();
		}
	}

	/* Input */
	public void OnTouchUp() {
		// cannon should not shot when paused
		if (isPaused) return;
		
		// Aiming on press and firing on release are accepted only in IDLE, so taps while walking,
		// in fever or dying do nothing.
		if (gameStatus == GameState.IDLE) {
			hero.Fire();
		}
	}
	
	public void OnTouchDown() {
		// cannon should not shot when paused
		if (isPaused) return;
		
		if (gameStatus == GameState.IDLE) {
			hero.Aim();
		}
		
		// The tips panel is dismissed on every unpaused press, whatever the state.
		howInfoHUD.Dismiss();
	}
}
