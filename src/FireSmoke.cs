/*
 * Smoke puff from flames. Start gives it a random push and spin and scales it to 0.5 to 0.6 of the
 * prefab. Each unpaused step then shrinks it by 0.01 and fades it until alpha drops below zero and
 * it is destroyed.
 */
using UnityEngine;

public class FireSmoke : MonoBehaviour {
    public System.Single spd = 0.025f;
    private UnityEngine.SpriteRenderer sr;

    public FireSmoke() {}

    private void Start() {
        sr = transform.GetComponent<UnityEngine.SpriteRenderer>();
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-25, 25), UnityEngine.Random.Range(-25, 25)));
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-300, 300));
        transform.localScale *= UnityEngine.Random.Range(0.5f, 0.6f);
    }

    private void FixedUpdate() {
        if (CH.Game.isNewGame) {
            UnityEngine.Object.Destroy(gameObject);
            return ;
        }
        if (CH.Game.isPaused) {
            return ;
        }
        if (sr.color.a > 0f) {
            if (transform.localScale.x > 0f) {
                transform.localScale -= new UnityEngine.Vector3(0.01f, 0.01f, 0.01f);
            }
            // Blue drops by 0.15 per step against 0.01 for red and green, so the puff loses its
            // blue within a few steps. Alpha falls by spd, which takes about 40 steps at the
            // default 0.025.
            sr.color -= new UnityEngine.Color(0.01f, 0.01f, 0.15f, spd);
            if (sr.color.a < 0f) {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }
}
