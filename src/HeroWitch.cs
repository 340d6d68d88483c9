/*
 * Hero variant whose shot is an electric ball with a burst of lightning smoke. Aim arms a shot and
 * Fire consumes it, so each Fire needs a preceding Aim, and isFire blocks both once a shot is out.
 * Dead turns the hero into a dynamic body thrown into the air, with the gun launched loose and
 * explosion and ash pieces around it.
 */
using UnityEngine;

public class HeroWitch : Hero {
    public HeroWitch() {}

    public override void Aim() {
        if (isFire) {
            return;
        }
        // Aiming sets tr.time to 5 and aimSpd to 1.75; Fire resets tr.time to 0.
        tr.time = 5.0f;
        aimSpd = 1.75f;
        isAction = true;
        Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.weaponCockSFXAudio, "pitch", 1.5f, "volume", 0.6f);

    }

    public override void Fire() {
        if (!isAction || isFire) {
            return;
        }
        animator.SetBool("isAim", false);
        tr.time = 0f;
        // Bravo fire gets a lower, louder thunder sound.
        if (IsOnBravoFire()) {
            Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.thunderSFXAudio, "pitch", UnityEngine.Random.Range(0.7f, 0.8f), "volume", 1f);
        }
        else
             {
            Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.thunderSFXAudio, "pitch", UnityEngine.Random.Range(0.8f, 1f), "volume", 0.5f);
        }
        // The ball is placed and rotated to match the gun but gets no push in this method.
        UnityEngine.GameObject go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.electricBallObj);
        go.transform.position = firePoint.transform.position;
        go.transform.rotation = gun.transform.rotation;
        if (IsOnBravoFire()) {
            go.transform.localScale = new UnityEngine.Vector3(3.5f, 3.5f, 1f);
        
        }isFire = true;
        isAction = false;
        // The gun's z angle rotates (50, 0, 0); at 90 degrees this gives (0, 50, 0), straight up.
        UnityEngine.Vector3 spd = UnityEngine.Quaternion.AngleAxis(gun.transform.rotation.eulerAngles.z, UnityEngine.Vector3.forward) * new UnityEngine.Vector3(50f, 0f, 0f);
        for (System.Int32 i = 0; i < 10; i++) {
            go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.lightningSmokeObj);
            go.transform.localScale *= UnityEngine.Random.Range(0.3f, 0.5f);
            UnityEngine.Vector3 force = spd;
            if (IsOnBravoFire()) {
                go.transform.localScale *= 1.5f;
                // Bravo fire doubles each smoke puff's push.
                force *= 2f;
            }
            go.GetComponent<UnityEngine.Rigidbody2D>().AddForce(force);
            // The offset is in world axes, not rotated with the gun, and reaches further toward
            // positive x (-0.25 to 0.5).
            go.transform.position = firePoint.transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.25f, 0.5f), UnityEngine.Random.Range(-0.2f, 0.2f), 0f);
        }
        // For recoil, the gun kicks back 0.1 along its local x and tweens back over 0.2 seconds.
        gun.transform.localPosition -= new UnityEngine.Vector3(0.1f, 0f, 0f);
        LeanTween.moveLocalX(this.gun, gun.transform.localPosition.x + 0.1f, 0.2f);
    }

    public override void Dead() {
        isDead = true;
        animator.SetBool("isDead", true);
        Stay();
        Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", 0.8f, "volume", 3f);
        Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.heroDeadSFXAudio, "pitch", 1.25f, "volume", 0.5f);
        // With destroy and burn both false, the gun never fades and survives a new game. Its
        // collider is switched on so it can land on things.
        gun.GetComponent<CompPart>().Explode(false, false, 1f);
        gun.GetComponent<UnityEngine.Collider2D>().enabled = true;
        gun.transform.parent = null;
        for (System.Int32 i = 0; i < 10; i++) {
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.explodeObj);
            go.transform.position = transform.position;
        }
        for (System.Int32 i = 0; i < 10; i++) {
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.ashObj);
            go.transform.position = transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.2f, 0.2f), 0f);
        }
        transform.GetComponent<UnityEngine.Rigidbody2D>().isKinematic = false;
        // The integer ranges give x from -300 to 149 and y from 300 to 499, so the body flies up
        // and tends to the left.
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-300, 150), UnityEngine.Random.Range(300, 500)));
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-40, 40));
    }
}
