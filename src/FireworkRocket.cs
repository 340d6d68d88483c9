/*
 * A rocket that flies nose-first along its velocity, trails fire smoke, and bursts into Firework
 * sparks on its first qualifying contact. A Boundary contact ends the game and removes it
 * silently. Wall or Tower ends the game after the burst, Hero sets isSuiccide, and Gem or Coin are
 * ignored.
 */
using UnityEngine;

public class FireworkRocket : MonoBehaviour {

public GameObject tail;
  // Keeps a second collider in the same physics step from exploding it again.
  bool isHit;
  // Use this for initialization
  void Start () {
        tail.GetComponent<TrailRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
  }

  void FixedUpdate() {
    if (CH.Game.isNewGame) {
      Destroy(this.gameObject);
      return;
    }
    if (CH.Game.isPaused) {
      return;
    }

    float ang = Vector2.Angle(new Vector2(this.GetComponent<Rigidbody2D>().velocity.x, 0 ), this.GetComponent<Rigidbody2D>().velocity);
    if (this.GetComponent<Rigidbody2D>().velocity.y < 0) {
      transform.rotation = Quaternion.AngleAxis(ang, Vector3.back);
    } else {
      transform.rotation = Quaternion.AngleAxis(ang, Vector3.forward);
    }
    //Smoke
    GameObject smokeParticles = (GameObject)Instantiate(CH.Game.fireSmokeObj);
    smokeParticles.transform.position = tail.transform.position;
    // Each puff is drawn 1.5 times larger while the hero's IsOnBravoFire holds.
    if (CH.Game.hero.IsOnBravoFire()) {
      smokeParticles.transform.localScale *= 1.5f;
    }
  }

  void OnTriggerEnter2D(Collider2D coll) {
    if (isHit || CH.Game.isGameOver || coll.gameObject.name.Contains("Gem") || coll.gameObject.name.Contains("Coin")) {
      return;
    }
    isHit = true;

    if (coll.gameObject.name.Contains("Boundary")) {
      CH.Game.isGameOver = true;
      Destroy(this.gameObject);
      return;
    } else if (coll.gameObject.name.Contains("Wall") || coll.gameObject.name.Contains("Tower")) {
      if (coll.gameObject.name.Contains("Tower")) {
        // Shifts the tower 0.05 right, then tweens it back to its prior x over 0.1 s.
        coll.transform.localPosition += new Vector3(0.05f, 0, 0);
        LeanTween.moveLocalX(coll.gameObject, coll.transform.localPosition.x - 0.05f, 0.1f);
      }
      CH.Game.isGameOver = true;
    } else if (coll.gameObject.name.Contains("Hero")) {
      CH.Game.isSuiccide = true;
    }

    //Audio
    Singleton<OGAudioMgr>.Instance.PlaySfx(
        CH.Game.explodeSFXAudio,
        "pitch",
        Random.Range(0.8f, 1.2f),
        "volume",
        0.8f);

    // Spawns 10 sparks when IsOnBravoFire holds and 5 otherwise. The same test marks each spark
    // isPowerUp, so its sound and spread are larger.
    for (int i = 0; i < (CH.Game.hero.IsOnBravoFire() ? 10 : 5); i++) {
      Firework fw = ((GameObject)Instantiate(CH.Game.fireworkObj)).GetComponent<Firework>();
      fw.transform.position = this.transform.position;
      if (CH.Game.hero.IsOnBravoFire()) {
        fw.isPowerUp = true;
      }
    }
    Destroy(this.gameObject);
  }
}
