/*
 * Ash flake, spawned for example when a hero dies: Start gives it a random push, spin and shape,
 * then each unpaused physics step shrinks it by 0.015 per axis and fades it by 0.01 alpha until
 * alpha drops below zero and it is destroyed. Starting a new game removes it at once.
 */
using UnityEngine;

public class Ash : MonoBehaviour {
    private UnityEngine.SpriteRenderer sr;

    public Ash() {}

    private void Start() {
        sr = transform.GetComponent<UnityEngine.SpriteRenderer>();
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-150, 150), UnityEngine.Random.Range(-50, 300)));
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-150, 150));
        transform.localScale = new UnityEngine.Vector3(UnityEngine.Random.Range(0.1f, 1f), UnityEngine.Random.Range(0.1f, 1f), 1f);
        // The x and y scales are drawn separately, so flakes come out in uneven shapes; this line
        // then enlarges the whole flake by 1.25 to 1.5.
        transform.localScale *= UnityEngine.Random.Range(1.25f, 1.5f);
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
                transform.localScale -= new UnityEngine.Vector3(0.015f, 0.015f, 0.015f);
            }
            sr.color -= new UnityEngine.Color(0f, 0f, 0f, 0.01f);
            if (sr.color.a < 0f) {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }
}
