/*
 * Particle that shrinks and fades its sprite by spd alpha per unpaused step. Once it is invisible,
 * it shortens its trail by 0.005 seconds per step and is destroyed when the trail time reaches
 * zero, so the trail outlives the sprite.
 */
using UnityEngine;

public class ColorParticle : MonoBehaviour {
    public System.Single spd = 0.025f;
    private UnityEngine.SpriteRenderer sr;
    private UnityEngine.TrailRenderer tr;

    public ColorParticle() {}

    private void Start() {
        tr = transform.GetComponent<UnityEngine.TrailRenderer>();
        sr = transform.GetComponent<UnityEngine.SpriteRenderer>();
        transform.localScale *= UnityEngine.Random.Range(0.4f, 0.5f);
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
                transform.localScale -= new UnityEngine.Vector3(0.0005f, 0.0005f, 0f);
            }
            sr.color -= new UnityEngine.Color(0f, 0f, 0f, spd);
        }
        else
             {
            // The trail keeps drawing after the sprite is gone; at 0.005 per step, a 1-second
            // trail takes 200 steps.
            tr.time -= 0.005f;
            if (tr.time <= 0f) {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }
}
