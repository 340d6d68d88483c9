/*
 * A projectile that disables its collider on its first qualifying contact, then fades 0.025 alpha
 * per fixed step before destroying itself. Only a Boundary contact calls OnShotEnd, and calling it
 * unassigned throws. Any other contact except Tower, Gem, Coin or ATK plays an explosion sound. It
 * also spawns five explosions and twenty black smoke puffs at the struck object.
 */
using UnityEngine;

public class LaserBall : MonoBehaviour {
  public ShotEndCallback OnShotEnd;

  SpriteRenderer sr;
  bool isHit;

  void Start () {
    sr = GetComponent<SpriteRenderer>();
    isHit = false;
  }

  void FixedUpdate() {
    if (CH.Game.isNewGame) {
      Destroy(this.gameObject);
      return;
    }
    if (CH.Game.isPaused) {
      return;
    }

    // Until isHit is set, this step changes nothing.
    if (isHit) {
      if (sr.color.a > 0) {
        sr.color -= new Color(0, 0, 0, 0.025f);
      } else {
        Destroy(this.gameObject);
      }
    }
  }

  void OnTriggerEnter2D(Collider2D coll) {
    if (isHit || CH.Game.isGameOver || coll.gameObject.name.Contains("Tower") || coll.gameObject.name.Contains("Gem") || coll.gameObject.name.Contains("Coin") || coll.gameObject.name.Contains("ATK")) {
      return;
    }

    GetComponent<Collider2D>().enabled = false;
    if (coll.gameObject.name.Contains("Boundary")) {
      isHit = true;
      OnShotEnd();
    } else {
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
      for (int i = 0; i < 20; i++) {
        GameObject smokeParticles = (GameObject)Instantiate(CH.Game.smokeObj);
        smokeParticles.transform.position = coll.gameObject.transform.position;
        smokeParticles.GetComponent<Rigidbody2D>().AddForce(
            new Vector2(
              (float)Random.Range(-10, 150),
              (float)Random.Range(-25, 200)
              )
            );
        smokeParticles.GetComponent<SpriteRenderer>().color = Color.black;
        smokeParticles.GetComponent<Smoke>().type = Smoke.Type.SHRINK;
      }
      isHit = true;
    }
  }
}
