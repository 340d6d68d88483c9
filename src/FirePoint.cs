/*
 * Flame emitter that spawns Fire prefabs at its position with a horizontal jitter of up to 0.2. It
 * counts rendered frames in Update rather than physics steps. fireType sets the spawn rate, and
 * BravoFire adds a one-off burst.
 */
using UnityEngine;

public class FirePoint : MonoBehaviour {
    private System.Int32 frameNum;

    public FirePoint() {}

    public enum FireType {
        NORMAL,
        STRONG
    }

    public FireType fireType = FireType.NORMAL;

    public void BravoFire() {
        // One call spawns a burst of 25 flames, each at 1.5 times the usual scale.
        for (System.Int32 i = 0; i < 25; i++) {
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.fireObj);
            go.transform.position = transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0f, 0f);
            go.transform.localScale *= 1.5f;
        }
    }

    private void Update() {
        if (CH.Game.isPaused) {
            return ;
        }
        if (fireType == FireType.NORMAL) {
            // NORMAL spawns on every 9th frame, which is 6 flames per 54-frame cycle. STRONG below
            // spawns on every 3rd frame, which is 18 per cycle.
            if (frameNum % 9 == 0) {
                UnityEngine.GameObject go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.fireObj);
                go.transform.position = transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0f, 0f);
            }
        }
        else
             if (fireType == FireType.STRONG) {
            if (frameNum % 3 == 0) {
                UnityEngine.GameObject go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.fireObj);
                go.transform.position = transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), 0f, 0f);
            }
        }
        // Wrapping at 54, a multiple of both 9 and 3, keeps the counter small and the spawn gaps
        // even.
        frameNum = (frameNum + 1) % 54;
    }
}
