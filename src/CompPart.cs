/*
 * Piece of a composite object that stays kinematic and idle until FadeOutOnly, Explode or Burn
 * marks it exploded. After that, only a burnt piece fades, by 0.01 alpha per step. It is destroyed
 * at zero alpha, or on a new game, only when isDestroy is set; with destroy false the piece stays
 * in the scene.
 */
using UnityEngine;

public class CompPart : MonoBehaviour {
    private System.Boolean isBurn;
    private System.Boolean isDestroy;
    private System.Boolean isExploded;
    private UnityEngine.SpriteRenderer sr;

    public CompPart() {}

    private void Start() {
        sr = transform.GetComponent<UnityEngine.SpriteRenderer>();
        transform.GetComponent<UnityEngine.Rigidbody2D>().isKinematic = true;
        isExploded = false;
        isDestroy = false;
    }

    private void FixedUpdate() {
        if (isDestroy) {
            if (CH.Game.isNewGame) {
                UnityEngine.Object.Destroy(gameObject);
                return ;
            }
        }
        if (CH.Game.isPaused) {
            return ;
        }
        if (!isExploded) {
            return ;
        }
        if (isBurn) {
            if (sr.color.a > 0f) {
                sr.color -= new UnityEngine.Color(0f, 0f, 0f, 0.01f);
                if (sr.color.a <= 0f) {
                    if (isDestroy) {
                        UnityEngine.Object.Destroy(gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Burn blackens the piece and starts the fade but leaves isKinematic and isDestroy as they
    /// were. The piece therefore does not fall and, unless an earlier call set isDestroy, fades
    /// without being destroyed.
    /// </summary>
    public void Burn() {
        sr.color = UnityEngine.Color.black;
        isBurn = true;
        isExploded = true;
    }

    public void FadeOutOnly(System.Boolean destroy = true, System.Boolean burn = false) {
        isExploded = true;
        isDestroy = destroy;
        isBurn = burn;
        if (isBurn) {
            sr.color = UnityEngine.Color.black;
        }
        transform.GetComponent<UnityEngine.Rigidbody2D>().isKinematic = false;
    }

    public void Explode(System.Boolean destroy = true, System.Boolean burn = false, System.Single strength = 1f) {
        FadeOutOnly(destroy, burn);
        // Detaching first lets the piece fly free of its parent. The launch scales with strength:
        // strength 1 gives x of -200 to 200, y of 250 to 300 and torque 100.
        transform.parent = null;
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-200f * strength, 200f * strength), UnityEngine.Random.Range(250f * strength, 300f * strength)));
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddTorque(100f * strength);
    }
}
