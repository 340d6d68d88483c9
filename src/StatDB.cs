/*
 * Rewrites a Text every physics step with eight stored player statistics, one per line.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatDB : MonoBehaviour {
    public Text stat;

    /// <summary>
    /// The whole string is rebuilt each FixedUpdate; since every entry begins with a newline, the
    /// text opens with an empty line.
    /// </summary>
    void FixedUpdate() {
        stat.text = string.Empty;
        stat.text
            += "\navgScore: " +  OG.Datastore.GameDb.avgScore
            + "\nhighscore: " + OG.Datastore.GameDb.highscore
            + "\nlastHighscore: " + OG.Datastore.GameDb.lastHighscore
            + "\nnumOfNewHighscores: " + OG.Datastore.GameDb.numOfNewHighscores
            + "\nnumOfRetries: " + OG.Datastore.GameDb.numOfRetries
            + "\ntotalCoinsEarned: " + OG.Datastore.GameDb.totalCoinsEarned
            + "\ntotalCoinsSpent: " + OG.Datastore.GameDb.totalCoinsSpent
            + "\nlastCoinsEarned: " + OG.Datastore.GameDb.lastCoinsEarned
            ;
    }


}
