/*
 * A bullet that freezes, hides its sprite and leaves eight orange burning smoke puffs on its first
 * qualifying contact. It then shortens its child trail by 0.01 seconds per fixed step and is
 * destroyed once the time reaches zero. Awake matches the trail's sorting order to the sprite's,
 * and contacts named Gem, Coin or ATK are ignored.
 */
using UnityEngine;

public class ReaperBullet : MonoBehaviour {
  public ShotEndCallback OnShotEnd;

  SpriteRenderer sr;
  bool isHit;
  TrailRenderer tr;

  void Awake() {
    sr = GetComponent<SpriteRenderer>();
    tr = GetComponentInChildren<TrailRenderer>();
    tr.sortingOrder = sr.sortingOrder;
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
      if (tr.time > 0) {
        // A trail time of 0.5, for example, empties after 50 steps.
        tr.time -= 0.01f;
      } else {
        Destroy(this.gameObject);
      }
    }
  }

  void OnTriggerEnter2D(Collider2D coll) {
    if (isHit || CH.Game.isGameOver || coll.gameObject.name.Contains("Gem") || coll.gameObject.name.Contains("Coin") || coll.gameObject.name.Contains("ATK")) {
      return;
    }

    isHit = true;
    GetComponent<Rigidbody2D>().isKinematic = true;
    GetComponent<Collider2D>().enabled = false;
    // OnShotEnd runs only for Boundary, Wall or Tower. Other targets still get smoke, but the shot
    // does not end here.
    if (coll.gameObject.name.Contains("Boundary") || coll.gameObject.name.Contains("Wall") || coll.gameObject.name.Contains("Tower")) {
      if (coll.gameObject.name.Contains("Tower")) {
        coll.transform.localPosition += new Vector3(0.05f, 0, 0);
        LeanTween.moveLocalX(coll.gameObject, coll.transform.localPosition.x - 0.05f, 0.1f);
      }
      OnShotEnd();
    }
    for (int i = 0; i < 8; i++) {
      GameObject smokeParticles = (GameObject)Instantiate(CH.Game.smokeObj);
      smokeParticles.transform.position = transform.position;
      smokeParticles.GetComponent<Rigidbody2D>().AddForce(
          new Vector2(
            (float)Random.Range(-10, 150),
            (float)Random.Range(-25, 200)
            )
          );
      smokeParticles.GetComponent<SpriteRenderer>().color = new Color(1, 0.65f, 0, 1);
      smokeParticles.GetComponent<Smoke>().type = Smoke.Type.SHRINK;
      smokeParticles.GetComponent<Smoke>().isBurn = true;
    }
    // Zero color hides the bullet while its trail keeps fading.
    sr.color = new Color(0, 0, 0, 0);
  }
}
