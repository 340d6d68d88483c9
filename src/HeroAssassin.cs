/*
 * Hero with a three-bullet spread. Fire launches three SnipeX bullets around the gun's angle. Each
 * bullet reports back through ShotEnd, and the game-over flag is set once the count of outstanding
 * shots reaches zero. The aim sweep is faster than the base speed, and the beam is shorter and
 * turns green, or cyan in strong mode.
 */
using UnityEngine;

public class HeroAssassin : Hero {
	public GameObject beam;
	float fireForce = 1000;

	// Use this for initialization
	void Start () {
		// 1.55 × 1.15 gives 1.7825 degrees per step, so the gun reaches 90 in about 51 steps.
		aimSpd *= 1.15f;
	}

	public override void Aim () {
		if (isFire) return;
		tr.time = 0;
		isAction = true;

		beam.SetActive(true);
		// In strong mode the beam is wider and longer and fades in faster than the normal one.
		if (IsOnBravoFire()) {
			beam.GetComponent<SpriteRenderer>().color = new Color(0, 1, 1, 0);
			beam.transform.localScale = new Vector3(35, 0.4f, beam.transform.localScale.z);
			LeanTween.alpha(beam, 1, 0.05f);
		}
		else {
			beam.GetComponent<SpriteRenderer>().color = new Color(0, 1, 0, 0);
			beam.transform.localScale = new Vector3(15, 0.2f, beam.transform.localScale.z);
			LeanTween.alpha(beam, 1, 0.1f);
		}
		OGAudioMgr.Instance.PlaySfx(CH.Game.weaponCockSFXAudio, "pitch", 0.85f, "volume", 0.6f);
	}

	public override void Fire () {
		if (!isAction || isFire) return;
		animator.SetBool("isAim", false);
		tr.time = 0;

		if (IsOnBravoFire()) {
			OGAudioMgr.Instance.PlaySfx(CH.Game.sniperSFXAudio, "pitch", Random.Range(0.9f,1f), "volume", 1f);
			OGAudioMgr.Instance.PlaySfx(CH.Game.sniperXSFXAudio, "pitch", Random.Range(0.8f,1f), "volume", 1.25f);
		}
		else {
			OGAudioMgr.Instance.PlaySfx(CH.Game.sniperSFXAudio, "pitch", Random.Range(1f,1.25f), "volume", 0.5f);
			OGAudioMgr.Instance.PlaySfx(CH.Game.sniperXSFXAudio, "pitch", Random.Range(0.95f,1.1f), "volume", 0.6f);
		}

		// Set before any bullet exists, and it must match the three bullets below. Each OnShotEnd
		// callback counts it down.
		shotNum = 3;
		SnipeX br = (Instantiate(CH.Game.sniperXBulletObj) as GameObject).GetComponent<SnipeX>();
		br.transform.position = firePoint.transform.position;
		br.transform.rotation = gun.transform.rotation;
		br.OnShotEnd = this.ShotEnd;
		// The centre bullet always gets the full force of 1000.
		Vector3 dir = Quaternion.AngleAxis(br.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(fireForce, 0, 0);
		br.GetComponent<Rigidbody2D>().AddForce(dir);

		br = (Instantiate(CH.Game.sniperXBulletObj) as GameObject).GetComponent<SnipeX>();
		br.transform.position = firePoint.transform.position;
		br.transform.rotation = gun.transform.rotation;
		// Turning by 1 degree about back lowers the z angle by 1. The force direction is read from
		// the bullet's own rotation, so the offset carries into the shot.
		br.transform.Rotate(Vector3.back, 1);
		br.OnShotEnd = this.ShotEnd;
		// A side bullet's force is picked at random between 500 and 1000, so it can fall short of
		// the centre one.
		dir = Quaternion.AngleAxis(br.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(Random.Range(fireForce/2, fireForce), 0, 0);
		br.GetComponent<Rigidbody2D>().AddForce(dir);

		br = (Instantiate(CH.Game.sniperXBulletObj) as GameObject).GetComponent<SnipeX>();
		br.transform.position = firePoint.transform.position;
		br.transform.rotation = gun.transform.rotation;
		// Turning by -1 about back raises the z angle by 1, which mirrors the previous bullet.
		br.transform.Rotate(Vector3.back, -1);
		br.OnShotEnd = this.ShotEnd;
		dir = Quaternion.AngleAxis(br.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(Random.Range(fireForce/2, fireForce), 0, 0);
		br.GetComponent<Rigidbody2D>().AddForce(dir);

		isFire = true;
		isAction = false;

		for (int i = 0; i < 10; ++i) {
			GameObject br2 = Instantiate(CH.Game.explodeObj) as GameObject;
			br2.transform.position = firePoint.transform.position;
			// These forces are in world space and do not follow the gun angle. Because the ranges
			// are integers, x lies in [40, 80) and y in [-80, 80).
			br2.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(40, 80), Random.Range(-80, 80)));
		}
		gun.transform.localPosition -= new Vector3(0.2f, 0, 0);
		LeanTween.moveLocalX(gun, gun.transform.localPosition.x+0.2f, 0.2f);
		beam.SetActive(false);
	}

	public void ShotEnd () {
		shotNum--;
		// The check is <= rather than ==, so extra calls after zero keep the game-over flag set.
		if (shotNum <= 0) {
			CH.Game.isGameOver = true;
		}
	}

	public override void Dead () {
		isDead = true;
		animator.SetBool("isDead", true);
		Stay();

		OGAudioMgr.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", 0.8f, "volume", 3f);
		OGAudioMgr.Instance.PlaySfx(CH.Game.heroDeadSFXAudio, "pitch", 0.45f, "volume", 0.5f);
		gun.GetComponent<CompPart>().Explode(false);
		gun.GetComponent<Collider2D>().enabled = true;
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
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-300, 150), Random.Range(300, 500)));
		GetComponent<Rigidbody2D>().AddTorque(Random.Range(-40, 40));
	}
}
