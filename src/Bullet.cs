/*
 * Projectile that only reacts to game state and hits: a new game destroys it, and touching
 * anything whose name contains "Hero" kills the hero, plays an explosion, leaves five explosion
 * pieces at its spot and removes the bullet.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    public Bullet() {}

    private void Start() {
    }

    private void FixedUpdate() {
        if (CH.Game.isNewGame) {
            UnityEngine.Object.Destroy(gameObject);
            return ;
        }
        if (CH.Game.isPaused) {
            return ;
        }
    }

    private void OnTriggerEnter2D(UnityEngine.Collider2D coll) {
        // Contacts with any other name do nothing here.
        if (coll.gameObject.name.Contains("Hero")) {
            CH.Game.hero.Dead();
            Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", UnityEngine.Random.Range(0.8f, 1.2f), "volume", 0.8f);
            for (System.Int32 i = 0; i < 5; i++) {
                UnityEngine.GameObject go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.explodeObj);
                go.transform.position = transform.position;
            }
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
