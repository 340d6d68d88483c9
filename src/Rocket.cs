/*
 * A rocket that points along its velocity, trails smoke, and explodes on its first qualifying
 * contact. A Boundary contact ends the game and removes it with no effects. Wall or Tower ends the
 * game after a small tower shake, Hero sets isSuiccide, and anything else except Gem or Coin
 * simply explodes. The explosion is one sound plus five explodeObj sprites at the rocket's
 * position.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {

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

    // Vector2.Angle gives 0 to 180 degrees, so the sign of velocity.y chooses the axis. Velocity
    // (-3, 4) gives about 53 degrees around Vector3.forward.
    float ang = Vector2.Angle(new Vector2(this.GetComponent<Rigidbody2D>().velocity.x, 0 ), this.GetComponent<Rigidbody2D>().velocity);
    if (this.GetComponent<Rigidbody2D>().velocity.y < 0) {
      transform.rotation = Quaternion.AngleAxis(ang, Vector3.back);
    } else {
      transform.rotation = Quaternion.AngleAxis(ang, Vector3.forward);
    }
    //Smoke
    GameObject smokeParticles = (GameObject)Instantiate(CH.Game.smokeObj);
    smokeParticles.transform.position = tail.transform.position;
    // Smoke is 1.5 times larger while the hero's IsOnBravoFire holds.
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
        // The tween target is the current x minus 0.05, the tower's x before this shift.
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

    for (int i = 0; i < 5; i++) {
      GameObject explodeParticles = (GameObject)Instantiate(CH.Game.explodeObj);
      explodeParticles.transform.position = this.transform.position;
    }

    Destroy(this.gameObject);
  }
}
