// Stand-in for the OG framework's OGEngine, the object in the scene that starts the game: it
// sets up the save data and the backdoor, starts the game, reports each whole minute of play
// time, and logs the game's start, end and analytics calls.
using UnityEngine;

public class OGEngine : Singleton<OGEngine> {
    double playTime;
    int minute;

    void Start() {
        OG.EngineDmz.InitGameDb();
        OG.EngineDmz.PopulateGameHackToBackdoor();
        OG.EngineDmz.GameInit();
    }

    void Update() {
        playTime += Time.unscaledDeltaTime;
        while (playTime >= (minute + 1) * 60.0) {
            minute++;
            OG.EngineDmz.OGAnalytics_OnEveryMinute(minute);
        }
    }

    public void GameScene_GameStart() {
        Debug.Log("OGEngine GameScene_GameStart");
    }

    public void GameScene_OnGameEnd() {
        Debug.Log("OGEngine GameScene_OnGameEnd");
    }

    public void OGAnalytics_Result_AfterRewardedCharacter(string characterName) {
        Debug.Log("OGEngine OGAnalytics_Result_AfterRewardedCharacter " + characterName);
    }

    public void OGAnalytics_CharShop_AfterBuyingCharacter(int coinSpent, string characterName) {
        Debug.Log("OGEngine OGAnalytics_CharShop_AfterBuyingCharacter " + coinSpent + " " + characterName);
    }
}
