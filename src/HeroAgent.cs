/*
 * Single-bullet hero. Aim shows a beam, and both its colour and size depend on the strong fire
 * mode. Fire sends one bullet along the gun's current angle and adds a recoil. Dead breaks off the
 * gun and throws the body.
 */
using UnityEngine;

public class HeroAgent : Hero {
	public GameObject beam;
	float fireForce = 1000;

	// Use this for initialization
	void Start () {
		// 1.55 × 0.7 gives 1.085 degrees per step, so the sweep takes about 83 fixed steps to pass
		// 90.
		aimSpd *= 0.7f;
	}

	public override void Aim () {
		// After a shot, Aim does nothing until Ready clears isFire.
		if (isFire) return;
		tr.time = 0;
		isAction = true;

		beam.SetActive(true);
		if (IsOnBravoFire()) {
			// Alpha starts at 0, and the tween fades the beam in to full over the given number of
			// seconds.
			beam.GetComponent<SpriteRenderer>().color = new Color(1, 0, 1, 0);
			beam.transform.localScale = new Vector3(90, 0.3f, beam.transform.localScale.z);
			LeanTween.alpha(beam, 1, 0.1f);
		}
		else {
			beam.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0);
			beam.transform.localScale = new Vector3(25, 0.15f, beam.transform.localScale.z);
			LeanTween.alpha(beam, 1, 0.3f);
		}
		OGAudioMgr.Instance.PlaySfx(CH.Game.weaponCockSFXAudio, "pitch", 0.85f, "volume", 0.6f);
	}

	public override void Fire () {
		// Fire needs Aim to have run first, and it fires only once per Ready.
		if (!isAction || isFire) return;
		animator.SetBool("isAim", false);
		tr.time = 0;

		if (IsOnBravoFire()) {
			OGAudioMgr.Instance.PlaySfx(CH.Game.sniperSFXAudio, "pitch", Random.Range(0.75f,1f), "volume", 1f);
		}
		else {
			OGAudioMgr.Instance.PlaySfx(CH.Game.sniperSFXAudio, "pitch", Random.Range(0.75f,1.25f), "volume", 0.5f);
		}
		
		GameObject br = Instantiate(CH.Game.sniperBulletObj) as GameObject;
		br.transform.position = firePoint.transform.position;
		br.transform.rotation = gun.transform.rotation;
		// Turns a 1000-long x vector by the gun's z angle. At 90 degrees the force is (0, 1000),
		// which points straight up.
		Vector3 dir = Quaternion.AngleAxis(gun.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(fireForce, 0, 0);
		br.GetComponent<Rigidbody2D>().AddForce(dir);
		isFire = true;
		isAction = false;

		for (int i = 0; i < 3; ++i) {
			br = Instantiate(CH.Game.explodeObj) as GameObject;
			br.transform.position = firePoint.transform.position;
		}
		// Recoil: the gun is pulled back 0.2, and the tween target is read after that subtraction,
		// so the gun returns to its old x in 0.2 seconds.
		gun.transform.localPosition -= new Vector3(0.2f, 0, 0);
		LeanTween.moveLocalX(gun, gun.transform.localPosition.x+0.2f, 0.2f);
		beam.SetActive(false);
	}

	public override void Dead () {
		isDead = true;
		animator.SetBool("isDead", true);
		Stay();

		OGAudioMgr.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", 0.8f, "volume", 3f);
		OGAudioMgr.Instance.PlaySfx(CH.Game.heroDeadSFXAudio, "pitch", 1.4f, "volume", 0.5f);
		gun.GetComponent<CompPart>().Explode(false);
		gun.GetComponent<Collider2D>().enabled = true;
		// Detaches the gun so that it falls on its own; Ready parents it again.
		gun.transform.parent = null;

		for (int i = 0; i < 10; ++i) {
			GameObject br = Instantiate(CH.Game.explodeObj) as GameObject;
			br.transform.position = this.transform.position;
		}
		for (int i = 0; i < 10; ++i) {
			GameObject br = Instantiate(CH.Game.ashObj) as GameObject;
			br.transform.position = this.transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.2f, 0.2f), 0);
		}
		GetComponent<Rigidbody2D>().isKinematic = false;
		// These are integer ranges, so x falls in [-300, 150) and y in [300, 500).
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-300, 150), Random.Range(300, 500)));
		GetComponent<Rigidbody2D>().AddTorque(Random.Range(-40, 40));
	}
}
