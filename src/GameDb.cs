using System.Collections.Generic;

/// <summary>
/// The player's save data, written and read by OGDatastore with XmlSerializer.
/// A new GameDb is virgin, with sound and music on.
/// </summary>
[System.Serializable] public class GameDb {
    /// <summary>
    /// OGEngineDmz.PatchValuesForOldUsers patches versions 1 to 3 up to this one.
    /// </summary>
    public const int LatestGameDbSchemaVersion = 4;

    public int gameDbSchemaVersion;
    public bool isVirginDb = true;

    // Settings
    public bool soundEnabled = true;
    public bool musicEnabled = true;
    public int themeID;

    // Heroes
    public List<CharacterDb> charactersForCoin;
    public int lastCharacterIdSelected;
    public int lastCharacterIdBought;
    public int totalCharactersBuy;
    public int totalCharactersRewarded;
    public bool hasNewCharacter;

    // Coins
    public int curCoin;
    public int totalCoinsEarned;
    public int totalCoinsSpent;
    public int lastCoinsEarned;
    public int lastCoinsSpent;

    // Scores
    public int bestScore;
    public int avgScore;
    public int highscore;
    public int lastHighscore;
    public int lastScore;
    public int numOfNewHighscores;
    public int numOfRetries;
    public int payContinueNum;
    public int vdoContinueNum;

    // Legacy save fields, migrated once by OGEngineDmz.InitGameDb while dbDsVersion > 0
    public int dbDsVersion;
    public bool[] heroUnlock;
    public int heroUsedIdx;
    public bool isSoundOff;
    public bool isMusicOff;

    /// <summary>
    /// Records the score of a game: lastHighscore is the high score before it, and a higher score
    /// raises the high score and counts a new one.
    /// </summary>
    public void SetScore(int score) {
        lastHighscore = highscore;
        lastScore = score;
        if (score > highscore) {
            highscore = score;
            numOfNewHighscores++;
        }
    }
}
