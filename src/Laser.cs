/*
 * A beam that grows along x each fixed step until its first qualifying contact. On contact it
 * snaps back to its spawn point, widens to x scale 10 and fades out, reusing the position and
 * scale recorded in Start. A Boundary or Wall contact ends the game. Any other contact except
 * Tower, Gem or Coin gets an explosion and black smoke at the struck object.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
  SpriteRenderer sr;
  Vector3 ori_pos;
  Vector3 ori_scale;
  bool isHit;

  void Start () {
    sr = GetComponent<SpriteRenderer>();
    ori_pos = transform.position;
    ori_scale = transform.localScale;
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

    if (isHit) {
      if (sr.color.a > 0) {
        if (transform.localScale.y > 0) {
          // Shrinks y by a fiftieth of the starting height per step while alpha drops 0.025. From
          // full alpha the sprite is invisible after 40 steps, with y at a fifth of its start.
          transform.localScale -= new Vector3(0, ori_scale.y / 50, 0);
        }
        sr.color -= new Color(0, 0, 0, 0.025f);
        if (sr.color.a < 0) {
          Destroy(this.gameObject);
        }
      }
    } else {
      // Before a hit, the beam lengthens by 0.35 of x scale per step.
      transform.localScale += new Vector3(0.35f, 0, 0);
    }
  }

  void OnTriggerEnter2D(Collider2D coll) {
    if (isHit || CH.Game.isGameOver || coll.gameObject.name.Contains("Tower") || coll.gameObject.name.Contains("Gem") || coll.gameObject.name.Contains("Coin")) {
      return;
    }

    // Disabling the collider and freezing the body stop further contacts and motion before the
    // beam is moved back.
    GetComponent<Collider2D>().enabled = false;
    GetComponent<Rigidbody2D>().isKinematic = true;
    this.transform.position = ori_pos;
    if (coll.gameObject.name.Contains("Boundary") || coll.gameObject.name.Contains("Wall")) {
      CH.Game.isGameOver = true;
      this.transform.localScale = new Vector3(10, this.transform.localScale.y, this.transform.localScale.z);
      isHit = true;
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
      this.transform.localScale = new Vector3(10, this.transform.localScale.y, this.transform.localScale.z);
      isHit = true;
    }
  }
}
