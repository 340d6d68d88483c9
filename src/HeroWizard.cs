/*
 * Hero variant that shoots a fireball pushed along the gun's aim with fireForce, plus five smoke
 * puffs at the muzzle. Aim arms a shot and Fire consumes it: isAction must be set and isFire
 * clear. While isFire is set, later Aim and Fire calls return at once. Dead matches HeroWitch.Dead
 * except for the pitch of the hero-death sound.
 */
using UnityEngine;

public class HeroWizard : Hero {
    /// <summary>
    /// This is the magnitude of the push given to the fireball; at gun angle 0 the push is (250,
    /// 0).
    /// </summary>
    private System.Single fireForce = 250f;

    public HeroWizard() {}

    public override void Aim() {
        if (isFire) {
            return;
        }
        // Unlike HeroWitch.Aim, this leaves aimSpd unchanged.
        tr.time = 5.0f;
        isAction = true;
        Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.weaponCockSFXAudio, "pitch", 1.5f, "volume", 0.6f);
    }

    public override void Fire() {
        if (!isAction || isFire) {
            return;
        }
        animator.SetBool("isAim", false);
        tr.time = 0f;
        // Bravo fire plays the same pitch range at double volume.
        if (IsOnBravoFire()) {
            Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.fireballSFXAudio, "pitch", UnityEngine.Random.Range(0.8f, 1.2f), "volume", 1f);
        }
        else
             {
            Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.fireballSFXAudio, "pitch", UnityEngine.Random.Range(0.8f, 1.2f), "volume", 0.5f);
        }
        UnityEngine.GameObject go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.fireballObj);
        go.transform.position = firePoint.transform.position;
        go.transform.rotation = gun.transform.rotation;
        if (IsOnBravoFire()) {
            go.transform.localScale *= 2.5f;
        }
        // Rotating (fireForce, 0, 0) by the gun's z angle points the push along the barrel; at 30
        // degrees it is about (216.5, 125, 0).
        UnityEngine.Vector3 spd = UnityEngine.Quaternion.AngleAxis(gun.transform.rotation.eulerAngles.z, UnityEngine.Vector3.forward) * new UnityEngine.Vector3(fireForce, 0f, 0f);
        go.GetComponent<UnityEngine.Rigidbody2D>().AddForce(spd);
        isFire = true;
        isAction = false;
        for (System.Int32 i = 0; i < 5; i++) {
            go = UnityEngine.Object.Instantiate<GameObject>(CH.Game.smokeObj);
            go.transform.position = firePoint.transform.position;
            go.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-50, 100), UnityEngine.Random.Range(-50, 100)));
            // Even draws from 0 to 99, half of them, give a black expanding puff. Odd draws give
            // an orange shrinking puff with green between 0.1 and 0.9.
            if (UnityEngine.Random.Range(0, 100) % 2 == 0) {
                go.GetComponent<UnityEngine.SpriteRenderer>().color = UnityEngine.Color.black;
                go.GetComponent<Smoke>().type = Smoke.Type.EXPAND;
            }
            else
                 {
                go.GetComponent<UnityEngine.SpriteRenderer>().color = new UnityEngine.Color(1f, 0.5f + UnityEngine.Random.Range(-0.4f, 0.4f), 0f, 1f);
                go.GetComponent<Smoke>().type = Smoke.Type.SHRINK;
            }
            if (IsOnBravoFire()) {
                go.transform.localScale *= 1.5f;
            }
        }
        // This is the same recoil as the witch's: back 0.1 in local x, then tweened forward over
        // 0.2 seconds.
        gun.transform.localPosition -= new UnityEngine.Vector3(0.1f, 0f, 0f);
        LeanTween.moveLocalX(this.gun, gun.transform.localPosition.x + 0.1f, 0.2f);
    }

    public override void Dead() {
        isDead = true;
        animator.SetBool("isDead", true);
        Stay();
        Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", 0.8f, "volume", 3f);
        Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.heroDeadSFXAudio, "pitch", 0.4f, "volume", 0.5f);
        // The gun is launched loose, never fades and, with destroy false, survives a new game. Its
        // collider is enabled so it collides once detached.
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
        // Making the body dynamic lets the random upward push and spin take effect.
        transform.GetComponent<UnityEngine.Rigidbody2D>().isKinematic = false;
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddForce(new UnityEngine.Vector2(UnityEngine.Random.Range(-300, 150), UnityEngine.Random.Range(300, 500)));
        transform.GetComponent<UnityEngine.Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-40, 40));
    }
}
