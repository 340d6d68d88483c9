/*
 * Lays out one pair of towers for a stage. Reset refreshes every child Theme sprite, then places
 * tower1 for stage num and tower2 for num+1, replacing either tower's enemy if it was killed.
 * Early stages for low-scoring players use narrow fixed ranges; later ones draw one of six
 * position bands, skipping the band in lastSeed. lastSeed is the only state carried between Reset
 * calls.
 */
using UnityEngine;

public class StageSet : MonoBehaviour {
    public GameObject tower1;
    public GameObject tower2;
    public Enemy enemy1;
    public Enemy enemy2;
    public GameObject wall;


    public int baseNum;

    /// <summary>
    /// Band tower1 drew most recently, or -1 after the default band or before any draw; both towers
    /// redraw rather than repeat it.
    /// </summary>
    int lastSeed;

    void Awake()
    {
        // -1 never equals a drawn band of 0 to 5, so the first draw is unrestricted.
        lastSeed = -1;
    }

    public void Reset(int num) {
        // Themes refresh first so their sprites follow the current themeID before the towers move.
        var themes = GetComponentsInChildren<Theme>();
        for(int i = 0; i < themes.Length; i++) {
            themes[i].ResetTheme();
        }

        baseNum = num;
        Tower1Random(baseNum);
        Tower2Random(baseNum + 1);
    }

    //Random on tower1
    void Tower1Random(int num) {
        // A killed enemy is replaced by a new instance parented to the tower at local (0, 8.18,
        // 0); the killed object is not touched here.
        if(enemy1.isKilled) {
            GameObject enemyObj = GameObject.Instantiate(CH.Game.enemyObj) as GameObject;
            enemy1 = enemyObj.GetComponent<Enemy>();
            enemy1.transform.parent = tower1.transform;
            enemy1.transform.localPosition = new Vector3(0, 8.18f, 0);
        }
        enemy1.Reset(num);

        // All three must hold: stage at most 10, current score under 15 and average under 10.
        // Returning here skips the draw and leaves lastSeed unchanged.
        if(num <= 10 && CH.Game.curScore < 15 && OG.Datastore.GameDb.avgScore < 10) {
            tower1.transform.localPosition = new Vector3(Random.Range(-5.4f, -4.9f), Random.Range(-7f, -6f), tower1.transform.localPosition.z);
            return;
        }

        int seed = -1;
        // Range(0, 1000) % 6 yields 0 to 5; since 1000 = 6 × 166 + 4, values 0 to 3 occur 167
        // times in 1000 and 4 and 5 occur 166 times.
        do { seed = Random.Range(0, 1000) % 6; }
        while(seed == lastSeed);

        switch(seed) {
            case 0:
                tower1.transform.localPosition = new Vector3(Random.Range(-7.4f, -7.2f), Random.Range(-6f, -5f), tower1.transform.localPosition.z);
                lastSeed = 0;
                break;
            case 1:
                tower1.transform.localPosition = new Vector3(Random.Range(-4.9f, -4.8f), Random.Range(-7f, -3f), tower1.transform.localPosition.z);
                lastSeed = 1;
                break;
            case 2:
                tower1.transform.localPosition = new Vector3(Random.Range(-5.4f, -4.8f), Random.Range(-7f, -4f), tower1.transform.localPosition.z);
                lastSeed = 2;
                break;
            case 3:
                tower1.transform.localPosition = new Vector3(Random.Range(-4.9f, -4.8f), Random.Range(-3f, -2f), tower1.transform.localPosition.z);
                lastSeed = 3;
                break;
            case 4:
                tower1.transform.localPosition = new Vector3(Random.Range(-4.9f, -4.8f), Random.Range(-8f, -7f), tower1.transform.localPosition.z);
                lastSeed = 4;
                break;
            default:
                // The widest rectangle; it sets lastSeed to -1, so the next draw may pick any
                // band, this one included.
                tower1.transform.localPosition = new Vector3(Random.Range(-7.4f, -4.8f), Random.Range(-8f, -4f), tower1.transform.localPosition.z);
                lastSeed = -1;
                break;
        }
    }

    void Tower2Random(int num) {
        if(enemy2.isKilled) {
            GameObject enemyObj = GameObject.Instantiate(CH.Game.enemyObj) as GameObject;
            enemy2 = enemyObj.GetComponent<Enemy>();
            enemy2.transform.parent = tower2.transform;
            enemy2.transform.localPosition = new Vector3(0, 8.18f, 0);
        }
        enemy2.Reset(num);

        // The narrowest tier needs stage at most 5 and average under 10; otherwise the next tier
        // allows stage up to 13 with score under 15 and average under 20, so num 12, score 8,
        // average 15 lands there.
        if(num <= 5 && OG.Datastore.GameDb.avgScore < 10) {
            tower2.transform.localPosition = new Vector3(Random.Range(2f, 2.5f), Random.Range(-7f, -6f), tower2.transform.localPosition.z);
            return;
        }

        if(num <= 13 && CH.Game.curScore < 15 && OG.Datastore.GameDb.avgScore < 20) {
            tower2.transform.localPosition = new Vector3(Random.Range(0.8f, 2.8f), Random.Range(-6f, -3f), tower2.transform.localPosition.z);
            return;
        }

        int seed = -1;
        // Avoids lastSeed, which holds tower1's band when tower1 reached its draw, but never
        // writes it, so the next Reset is unaffected.
        do { seed = Random.Range(0, 1000) % 6; }
        while(seed == lastSeed);

        switch(seed) {
            case 0:
                tower2.transform.localPosition = new Vector3(Random.Range(-1f, -0.8f), Random.Range(-8f, -6f), tower2.transform.localPosition.z);
                break;
            case 1:
                tower2.transform.localPosition = new Vector3(Random.Range(1.8f, 2f), Random.Range(-8f, -2f), tower2.transform.localPosition.z);
                break;
            case 2:
                tower2.transform.localPosition = new Vector3(Random.Range(0f, 1f), Random.Range(-8f, -5f), tower2.transform.localPosition.z);
                break;
            case 3:
                tower2.transform.localPosition = new Vector3(Random.Range(2.3f, 2.8f), Random.Range(-3f, -2f), tower2.transform.localPosition.z);
                break;
            case 4:
                tower2.transform.localPosition = new Vector3(Random.Range(2.3f, 2.8f), Random.Range(-8f, -7f), tower2.transform.localPosition.z);
                break;
            default:
                tower2.transform.localPosition = new Vector3(Random.Range(-1f, 2f), Random.Range(-8f, -4f), tower2.transform.localPosition.z);
                break;
        }
    }
}
