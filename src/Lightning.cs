/*
 * A lightning strike that must hit an Enemy or Head before its alpha first drops below 0.8, or the
 * game ends. FixedUpdate fades it slowly above 0.8 and faster below. OnTriggerEnter2D sets isHit
 * and disables every collider on the object once it strikes.
 */
using UnityEngine;

public class Lightning : MonoBehaviour {

  SpriteRenderer sr;
  bool isHit;
  int relight;

  void Start () {
    sr = GetComponent<SpriteRenderer>();
    isHit = false;
    // One relight: the first step under 0.8 resets the sprite to opaque white, so the bolt flashes
    // twice.
    relight = 1;
  }

  void FixedUpdate() {
    if (CH.Game.isNewGame) {
      Destroy(this.gameObject);
      return;
    }
    if (CH.Game.isPaused) {
      return;
    }

    if (sr.color.a > 0) {
      if (sr.color.a < 0.8f) {
        sr.color -= new Color(0.02f, 0.025f, 0.005f, 0.035f);
        if (relight > 0) {
          sr.color = Color.white;
          relight--;
        }
        // This check already runs on that first step under 0.8, so the relight gives no extra
        // time. From full alpha at 0.015 per step, that is the 14th step.
        if (!isHit) {
          CH.Game.isGameOver = true;
        }
      } else {
        sr.color -= new Color(0.01f, 0.02f, 0f, 0.015f);
      }
    } else {
      Destroy(this.gameObject);
    }
  }

  void OnTriggerEnter2D(Collider2D coll) {
    if (isHit || CH.Game.isGameOver || coll.gameObject.name.Contains("Tower") || coll.gameObject.name.Contains("Gem") || coll.gameObject.name.Contains("Coin")) {
      return;
    }

    if (coll.gameObject.name.Contains("Enemy") || coll.gameObject.name.Contains("Head")) {
      //Audio
      Singleton<OGAudioMgr>.Instance.PlaySfx(
          CH.Game.explodeSFXAudio,
          "pitch",
          Random.Range(0.8f, 1.2f),
          "volume",
          0.8f);

      for (int i = 0; i < 5; i++) {
        GameObject explodeParticles = (GameObject)Instantiate(CH.Game.explodeObj);
        explodeParticles.transform.position = coll.gameObject.transform.position;
      }
      for (int i = 0; i < 15; i++) {
        GameObject particles = (GameObject)Instantiate(CH.Game.lightningSmokeObj);
        particles.transform.localScale *= Random.Range(0.4f, 0.7f);
        particles.transform.position = coll.gameObject.transform.position + new Vector3(
            Random.Range(-0.5f, 0.5f),
            Random.Range(-0.5f, 0.5f),
            0);
      }
      foreach (Collider2D C in GetComponents<Collider2D>()) {
        C.enabled = false;
      }
      isHit = true;
    }
  }
}
