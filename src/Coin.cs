/*
 * Coin that pops out with a random sideways and upward throw, bounces off towers, and is collected
 * on first contact with a wall, boundary or hero. Collection turns off its collider and gravity,
 * lifts it, and reports its price through CH.Game.OnCoinPicked. Only after that does FixedUpdate
 * fade it out and destroy it.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
    private System.Boolean isPicked;
    private System.Int32 price = 1;
    private UnityEngine.SpriteRenderer sr;

    public Coin() {}

    private void Start() {
        sr = transform.GetComponent<UnityEngine.SpriteRenderer>();
        // Horizontal force is 90 to 94 with a random sign (an even or odd draw from 0 to 99), and
        // vertical force is 80 to 249, because integer Random.Range excludes its upper bound.
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(90, 95) * (UnityEngine.Random.Range(0, 100) % 2 == 0 ? 1 : - 1), UnityEngine.Random.Range(80, 250)));
    }

    private void FixedUpdate() {
        if (CH.Game.isNewGame) {
            UnityEngine.Object.Destroy(gameObject);
            return ;
        }
        if (CH.Game.isPaused) {
            return ;
        }
        if (!isPicked) {
            return ;
        }
        if (sr.color.a > 0f) {
            // At 0.025 per step, a fully opaque coin needs about 40 unpaused steps to vanish.
            sr.color -= new UnityEngine.Color(0f, 0f, 0f, 0.025f);
            if (sr.color.a <= 0f) {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }

    public void SetPrice(System.Int32 val) {
        price = val;
    }

    private void OnCollisionEnter2D(UnityEngine.Collision2D coll) {
        if (isPicked) {
            return ;
        }
        if (coll.gameObject.name.Contains("Tower")) {
            transform.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(-UnityEngine.Random.Range(25, 50), 50f));
            return ;
        }
        else
             if (coll.gameObject.name.Contains("Wall") || coll.gameObject.name.Contains("Boundary") || coll.gameObject.name.Contains("Hero")) {
            Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.coinSFXAudio, "pitch", 1f, "volume", 0.25f);
            transform.GetComponent<UnityEngine.Collider2D>().enabled = false;
            transform.GetComponent<UnityEngine.Rigidbody2D>().velocity = UnityEngine.Vector2.zero;
            transform.GetComponent<UnityEngine.Rigidbody2D>().gravityScale = 0f;
            transform.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(0f, 200f));
            isPicked = true;
            CH.Game.OnCoinPicked.Invoke(price);
        }
    }
}
