/*
 * Steers a fireball so its sprite faces along its velocity and trails smoke from its tail every
 * fixed step. Its first qualifying contact becomes a fiery burst, after which the fireball removes
 * itself. Game state is shared through CH.Game: isNewGame and isPaused gate each step. Contacts
 * set isGameOver on Boundary, Wall or Tower and isSuiccide on Hero, and Gem or Coin pass through.
 */
using UnityEngine;

public class Fireball : MonoBehaviour {

public GameObject tail;
  // Keeps a second collider in the same physics step from exploding it again.
  bool isHit;
  // Use this for initialization
  void Start () {
        // Gives the tail's trail the fireball sprite's sorting order so both draw in the same
        // slot.
        tail.GetComponent<TrailRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
  }

  void FixedUpdate() {
    // Tested before the pause check so a new game clears leftover fireballs even while paused.
    if (CH.Game.isNewGame) {
      Destroy(this.gameObject);
      return;
    }
    if (CH.Game.isPaused) {
      return;
    }

    // Vector2.Angle is unsigned (0 to 180), so the sign of velocity.y picks the axis. For velocity
    // (3, -4), the angle to (3, 0) is about 53 degrees, applied around Vector3.back to tip the
    // nose down.
    float ang = Vector2.Angle(new Vector2(this.GetComponent<Rigidbody2D>().velocity.x, 0), this.GetComponent<Rigidbody2D>().velocity);
    if (this.GetComponent<Rigidbody2D>().velocity.y < 0) {
      transform.rotation = Quaternion.AngleAxis(ang, Vector3.back);
    } else {
      transform.rotation = Quaternion.AngleAxis(ang, Vector3.forward);
    }

    GameObject smokeParticles = (GameObject)Instantiate(CH.Game.smokeObj);
    // Random.Range(0, 100) yields 0 to 99, and 34 of those are multiples of 3. So about a third of
    // puffs are black expanding smoke, and the rest are orange shrinking flame with a stronger
    // push.
    if (Random.Range(0, 100) % 3 == 0) {
      smokeParticles.GetComponent<SpriteRenderer>().color = Color.black;
      smokeParticles.GetComponent<Smoke>().type = Smoke.Type.EXPAND;
      smokeParticles.GetComponent<Rigidbody2D>().AddForce(
          new Vector2(
            Random.Range(-25f, 25f),
            Random.Range(-25f, 25f)
            )
          );
    } else {
      smokeParticles.GetComponent<SpriteRenderer>().color = new Color(1f, 0.5f + Random.Range(-0.4f, 0.4f), 0, 1);
      smokeParticles.GetComponent<Smoke>().type = Smoke.Type.SHRINK;
      smokeParticles.GetComponent<Rigidbody2D>().AddForce(
          new Vector2(
            Random.Range(-50f, 50f),
            Random.Range(-50f, 50f)
            )
          );
    }
    smokeParticles.transform.position = tail.transform.position;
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
        // Shifts the tower 0.05 right, then tweens it over 0.1 s to the current x minus 0.05,
        // which is its x before the shift.
        coll.transform.localPosition += new Vector3(0.05f, 0, 0);
        LeanTween.moveLocalX(coll.gameObject, coll.transform.localPosition.x - 0.05f, 0.1f);
      }
      CH.Game.isGameOver = true;
    } else if (coll.gameObject.name.Contains("Hero")) {
      CH.Game.isSuiccide = true;
    }

    //Audio
    Singleton<OGAudioMgr>.Instance.PlaySfx(
        CH.Game.fireBurnSFXAudio,
        "pitch",
        Random.Range(0.8f, 1.2f),
        "volume",
        0.8f);
    Singleton<OGAudioMgr>.Instance.PlaySfx(
        CH.Game.explodeSFXAudio,
        "pitch",
        Random.Range(0.5f, 0.8f),
        "volume",
        0.6f);

    for (int i = 0; i < 15; i++) {
      int randF = Random.Range(0, 100);
      // Only 0, 17, 34, 51, 68 and 85 pass, so about 6 percent of the 15 spawns are doubled black
      // smoke. The rest are fire within 0.2 of the impact.
      if (randF % 17 == 0) {
        GameObject smokeParticles = (GameObject)Instantiate(CH.Game.smokeObj);
        smokeParticles.transform.position = this.transform.position;
        smokeParticles.transform.localScale *= 2;
        smokeParticles.GetComponent<Rigidbody2D>().AddForce(
            new Vector2(
              (float)Random.Range(-20, 20),
              (float)Random.Range(20, 80)
              )
            );
        smokeParticles.GetComponent<SpriteRenderer>().color = Color.black;
        smokeParticles.GetComponent<Smoke>().type = Smoke.Type.SHRINK;
      } else {
        GameObject fireParticles = (GameObject)Instantiate(CH.Game.fireObj);
        fireParticles.GetComponent<SpriteRenderer>().color += new Color(0, Random.Range(-0.2f, 0.4f), 0, 0);
        fireParticles.transform.position = this.transform.position + new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), 0);
        fireParticles.GetComponent<Rigidbody2D>().AddForce(
            new Vector2(
              (float)Random.Range(-10, 10),
              (float)Random.Range(40, 120)
              )
            );
        fireParticles.transform.localScale *= 1.5f;
      }
    }

    Destroy(this.gameObject);
  }
}
