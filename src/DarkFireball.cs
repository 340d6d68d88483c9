/*
 * Dark fireball projectile. Each unpaused physics step it turns to face along its velocity and
 * drops a small, shrinking violet smoke puff at its tail. On its first qualifying trigger contact
 * it plays fire and explosion sounds, bursts into violet flames with occasional black smoke, and
 * destroys itself. Hitting a boundary instead ends the game without any effect. Contacts with
 * gems, coins or names containing ATK are ignored, and so is any contact once the game is over.
 */
using UnityEngine;

public class DarkFireball : MonoBehaviour {
    public GameObject tail;
    // Keeps a second collider in the same physics step from exploding it again.
    private System.Boolean isHit;

    public DarkFireball() {}

    private void Start() {
        // Matching the trail's sorting order to the sprite's keeps the tail drawn in the same
        // layer as the ball.
        tail.GetComponent<UnityEngine.TrailRenderer>().sortingOrder = GetComponent<UnityEngine.SpriteRenderer>().sortingOrder;
    }

    private void FixedUpdate() {
        if (CH.Game.isNewGame) {
            UnityEngine.Object.Destroy(gameObject);
            return ;
        }
        if (CH.Game.isPaused) {
            return ;
        }
        // Vector2.Angle is unsigned, so the sign comes from the axis choice below. Velocity (3,
        // -3) gives 45, and rotating about Vector3.back turns the ball 45 degrees clockwise so it
        // points downward.
        System.Single ang = UnityEngine.Vector2.Angle(new UnityEngine.Vector2(transform.GetComponent<UnityEngine.Rigidbody2D>().velocity.x, 0f), transform.GetComponent<UnityEngine.Rigidbody2D>().velocity);
        if (transform.GetComponent<UnityEngine.Rigidbody2D>().velocity.y < 0f) {
            transform.rotation = UnityEngine.Quaternion.AngleAxis(ang, UnityEngine.Vector3.back);
        }
        else
             {
            transform.rotation = UnityEngine.Quaternion.AngleAxis(ang, UnityEngine.Vector3.forward);
        }
        UnityEngine.GameObject go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.smokeObj);
        go.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 1f);
        // Red is fixed at 0.2 and blue runs from 0 to 0.3, giving dark violet puffs.
        go.GetComponent<UnityEngine.SpriteRenderer>().color = new UnityEngine.Color(0.2f, 0f, 0.15f + UnityEngine.Random.Range(-0.15f, 0.15f), 1f);
        go.GetComponent<Smoke>().type = Smoke.Type.SHRINK;
        go.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-50f, 50f), UnityEngine.Random.Range(-50f, 50f)));
        go.transform.position = tail.transform.position;
    }

    private void OnTriggerEnter2D(UnityEngine.Collider2D coll) {
        if (isHit || CH.Game.isGameOver || coll.gameObject.name.Contains("Gem") || coll.gameObject.name.Contains("Coin") || coll.gameObject.name.Contains("ATK")) {
            return ;
        }
        isHit = true;
        // A boundary hit ends the game and returns before any sound or effect, so the ball simply
        // disappears.
        if (coll.gameObject.name.Contains("Boundary")) {
            CH.Game.isGameOver = true;
            UnityEngine.Object.Destroy(gameObject);
            return ;
        }
        else
             if (coll.gameObject.name.Contains("Wall") || coll.gameObject.name.Contains("Tower")) {
            if (coll.gameObject.name.Contains("Tower")) {
                // The tower is shoved 0.05 to the right and tweened back over 0.1 seconds, which
                // makes a short shake.
                coll.transform.localPosition += new UnityEngine.Vector3(0.05f, 0f, 0f);
                LeanTween.moveLocalX(coll.gameObject, coll.transform.localPosition.x - 0.05f, 0.1f);
            }
            CH.Game.isGameOver = true;
        }
        else
             if (coll.gameObject.name.Contains("Hero")) {
            // Hitting the hero only raises this flag; any other unmatched name still explodes
            // below without setting a flag.
            CH.Game.isSuiccide = true;
        }
        Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.fireBurnSFXAudio, "pitch", UnityEngine.Random.Range(0.8f, 1.2f), "volume", 0.8f);
        Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", UnityEngine.Random.Range(0.5f, 0.8f), "volume", 0.6f);
        for (System.Int32 i = 0; i < 15; i++) {
            // Draws of 0, 17, 34, 51, 68 and 85 pass, so about 6 of every 100 spawns are black
            // smoke instead of flame.
            if (UnityEngine.Random.Range(0, 100) % 17 == 0) {
                UnityEngine.GameObject smoke = UnityEngine.Object.Instantiate<GameObject>(CH.Game.smokeObj);
                smoke.transform.position = transform.position;
                smoke.transform.localScale *= 2f;
                smoke.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-20, 20), UnityEngine.Random.Range(20, 80)));
                smoke.GetComponent<UnityEngine.SpriteRenderer>().color = UnityEngine.Color.black;
                smoke.GetComponent<Smoke>().type = Smoke.Type.SHRINK;
            }
            else
                 {
                UnityEngine.GameObject go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.fireObj);
                go.GetComponent<UnityEngine.SpriteRenderer>().color = new UnityEngine.Color(0.2f, 0f, UnityEngine.Random.Range(0.5f, 1f));
                go.transform.position = transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(-0.2f, 0.2f), 0f);
                // This push adds to the one Fire gives itself in Start.
                go.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(40, 120)));
                go.transform.localScale *= 1.5f;
            }
        }
        UnityEngine.Object.Destroy(gameObject);
    }
}
