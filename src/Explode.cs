/*
 * Explosion chunk that picks a colour and gets a random push, spin and size in Start. Each
 * unpaused physics step it then shrinks, darkens and fades until its alpha drops below zero and it
 * destroys itself. A new game removes it at once.
 */
using UnityEngine;

public class Explode : MonoBehaviour {
    private UnityEngine.SpriteRenderer sr;

    public Explode() {}

    private void Start() {
        sr = transform.GetComponent<UnityEngine.SpriteRenderer>();
        // Draws of 0, 3, ... 99 pass, which is 34 of 100, so roughly a third of chunks are plain
        // grey. The rest shift each channel of the prefab colour by up to 0.2.
        if (UnityEngine.Random.Range(0, 100) % 3 == 0) {
            sr.color = new UnityEngine.Color(0.25f, 0.25f, 0.25f, 1f);
        }
        else
             {
            sr.color = new UnityEngine.Color(sr.color.r + UnityEngine.Random.Range(-0.2f, 0.2f), sr.color.g + UnityEngine.Random.Range(-0.2f, 0.2f), sr.color.b + UnityEngine.Random.Range(-0.2f, 0.2f), 1f);
        }
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-80, 80), UnityEngine.Random.Range(-80, 80)));
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-300, 300));
        transform.localScale *= UnityEngine.Random.Range(0.8f, 1f);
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
                transform.localScale -= new UnityEngine.Vector3(0.05f, 0.05f, 0.05f);
            }
            sr.color -= new UnityEngine.Color(0.03f, 0.03f, 0.03f, 0.025f);
            if (sr.color.a < 0f) {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }
}
