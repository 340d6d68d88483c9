/*
 * A firework spark that bursts into particle prefabs after a random delay of up to half a second
 * and then fades out. Start flings and spins it and starts ShootAndExplode, whose wait leads into
 * Explode. FixedUpdate meanwhile shrinks and fades the sprite, then shortens the trail once the
 * spark is invisible and exploded. isPowerUp gives a lower, louder sound and pushes four times
 * wider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Firework : MonoBehaviour {
  public GameObject[] particles;
  public float spd = 0.025f;
  public bool isPowerUp;

  SpriteRenderer sr;
  TrailRenderer tr;
  bool isExploded;

  void Start() {
    isExploded = false;
    tr = this.GetComponent<TrailRenderer>();
    sr = this.GetComponent<SpriteRenderer>();
    StartCoroutine(ShootAndExplode(Random.Range(0f, 0.5f)));
  }

  IEnumerator ShootAndExplode(float time) {
    this.GetComponent<Rigidbody2D>().AddForce(
        new Vector2(
          (float)Random.Range(-100, 100),
          (float)Random.Range(-100, 100)
          )
        );
    this.GetComponent<Rigidbody2D>().AddTorque((float)Random.Range(-300, 300));

    yield return new WaitForSeconds(time);

    this.Explode();
    yield return null;
  }

  void Explode() {
    //Audio
    if (isPowerUp) {
      Singleton<OGAudioMgr>.Instance.PlaySfx(
          CH.Game.fireworkSFXAudio,
          "pitch",
          Random.Range(0.6f, 0.8f),
          "volume",
          Random.Range(1f, 1.2f));
    } else {
      Singleton<OGAudioMgr>.Instance.PlaySfx(
          CH.Game.fireworkSFXAudio,
          "pitch",
          Random.Range(1.5f, 2f),
          "volume",
          Random.Range(0.6f, 0.8f));
    }

    for (int i = 0; i < 3; i++) {
      GameObject explodeParticles = (GameObject)Instantiate(CH.Game.explodeObj);
      explodeParticles.transform.position = this.transform.position;
      explodeParticles.transform.localScale *= 0.8f;
    }

    int randF = Random.Range(0, 100);
    for (int i = 0; i < Random.Range(8, 10); i++) {
      GameObject newParticle =
        (GameObject)Instantiate(this.particles[randF % this.particles.Length]);
      newParticle.transform.position = this.transform.position;

      if (isPowerUp) {
        newParticle.GetComponent<Rigidbody2D>().AddForce(
            new Vector2(
              (float)Random.Range(-200, 200),
              (float)Random.Range(-200, 200)
              )
            );
      } else {
        newParticle.GetComponent<Rigidbody2D>().AddForce(
            new Vector2(
              (float)Random.Range(-50, 50),
              (float)Random.Range(-50, 50)
              )
            );
      }
    }
    isExploded = true;
    // Kinematic keeps gravity and forces from moving the spent spark further.
    GetComponent<Rigidbody2D>().isKinematic = true;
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
      // Fades blue faster than red and green, and alpha by spd per step. At the default 0.025, an
      // opaque spark vanishes after 40 steps.
      sr.color -= new Color(0.01f, 0.01f, 0.15f, spd);
    } else {
      // Destruction waits for isExploded, so a spark that fades before its delay ends still
      // bursts.
      if (isExploded) {
        tr.time -= 0.005f;
        if (tr.time <= 0) {
          Destroy(this.gameObject);
        }
      }
    }
  }
}
