/*
 * A puff that gets a random push at Start, then shrinks and fades each fixed step. It destroys
 * itself once alpha goes below zero, which takes about 100 steps from full alpha at the default
 * spd of 0.01.
 */
using UnityEngine;

public class LightningSmoke : MonoBehaviour {
  public float spd = 0.01f;

  SpriteRenderer sr;

  void Start () {
    sr = GetComponent<SpriteRenderer>();
    GetComponent<Rigidbody2D>().AddForce(
        new Vector2(
          (float)Random.Range(-25, 25),
          (float)Random.Range(-25, 25)
          )
        );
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
      if (transform.localScale.x > 0) {
        transform.localScale -= new Vector3(0.01f, 0.01f, 0.01f);
      }
      sr.color -= new Color(0.025f, 0.05f, 0.015f, spd);
      if (sr.color.a < 0) {
        Destroy(this.gameObject);
      }
    }
  }
}
