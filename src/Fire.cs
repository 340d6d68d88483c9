/*
 * Flame particle that rises from a random upward push. Each unpaused step it narrows faster than
 * it shortens and loses green fastest, then blue, then red, so it reddens as it fades. At 0.015
 * alpha per step, a fully opaque flame lasts about 67 steps before it is destroyed.
 */
using UnityEngine;

public class Fire : MonoBehaviour {
    private UnityEngine.SpriteRenderer sr;

    public Fire() {}

    private void Start() {
        sr = transform.GetComponent<UnityEngine.SpriteRenderer>();
        transform.localScale *= UnityEngine.Random.Range(0.8f, 1.2f);
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(40, 120)));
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
                transform.localScale -= new UnityEngine.Vector3(0.004f, 0.002f, 0.002f);
            }
            sr.color -= new UnityEngine.Color(0.005f, 0.025f, 0.015f, 0.015f);
            if (sr.color.a < 0f) {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }
}
