/*
 * Laser hero with no beam. Aim zeroes the shot count and lets the trail draw the gun sweep for 5
 * seconds. Fire spreads LaserBall projectiles in a fan from the fire point, each pushed with a
 * force of 600 along its own angle. There are seven balls in strong mode at 0, ±4, ±8 and ±12
 * degrees, and three otherwise at 0 and ±10. Every ball calls ShotEnd when it finishes, and the
 * game-over flag is set once all of them have reported. The aim speed stays at the base 1.55
 * degrees per step.
 */
using UnityEngine;

public class HeroLoveRanger : Hero {

	public override void Aim () {
		if (isFire) return;
		// This is cleared on aim and set to the real count in Fire.
		shotNum = 0;
		// A 5-second trail time leaves a visible trace of the sweep, and Fire sets it back to 0.
		tr.time = 5;
		isAction = true;
		OGAudioMgr.Instance.PlaySfx(CH.Game.weaponCockSFXAudio, "pitch", 0.9f, "volume", 0.6f);
	}

	public override void Fire () {
		if (!isAction || isFire) return;
		animator.SetBool("isAim", false);
		tr.time = 0;

		// Only the sounds change here; the next test on the same state picks how many balls to
		// spawn.
		if (IsOnBravoFire()) {
			OGAudioMgr.Instance.PlaySfx(CH.Game.laserSFXAudio, "pitch", Random.Range(1f,1.25f), "volume", 1f);
			OGAudioMgr.Instance.PlaySfx(CH.Game.laserCannonSFXAudio, "pitch", Random.Range(0.8f,1.5f), "volume", 3f);
		}
		else {
			OGAudioMgr.Instance.PlaySfx(CH.Game.laserSFXAudio, "pitch", Random.Range(1f,1.5f), "volume", 0.5f);
			OGAudioMgr.Instance.PlaySfx(CH.Game.laserCannonSFXAudio, "pitch", Random.Range(0.8f,1.5f), "volume", 2f);
		}

		if (IsOnBravoFire()) {
			// Must equal the seven balls spawned below. A different count would make game over
			// come too early or never.
			shotNum = 7;
			LaserBall br = (Instantiate(CH.Game.laserBallObj) as GameObject).GetComponent<LaserBall>();
			br.transform.position = firePoint.transform.position;
			br.transform.rotation = gun.transform.rotation;
			br.OnShotEnd = this.ShotEnd;
			// The first ball takes the gun's angle directly. The others read their own angle after
			// they are turned.
			Vector3 dir = Quaternion.AngleAxis(gun.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(600, 0, 0);
			br.GetComponent<Rigidbody2D>().AddForce(dir);
			br = (Instantiate(CH.Game.laserBallObj) as GameObject).GetComponent<LaserBall>();
			br.transform.position = firePoint.transform.position;
			br.transform.rotation = gun.transform.rotation;
			// If the gun is at 90, turning by 12 about back gives 78 degrees, so the force is
			// about (125, 587).
			br.transform.Rotate(Vector3.back, 12);
			br.OnShotEnd = this.ShotEnd;
			dir = Quaternion.AngleAxis(br.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(600, 0, 0);
			br.GetComponent<Rigidbody2D>().AddForce(dir);
			br = (Instantiate(CH.Game.laserBallObj) as GameObject).GetComponent<LaserBall>();
			br.transform.position = firePoint.transform.position;
			br.transform.rotation = gun.transform.rotation;
			br.transform.Rotate(Vector3.back, 8);
			br.OnShotEnd = this.ShotEnd;
			dir = Quaternion.AngleAxis(br.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(600, 0, 0);
			br.GetComponent<Rigidbody2D>().AddForce(dir);
			br = (Instantiate(CH.Game.laserBallObj) as GameObject).GetComponent<LaserBall>();
			br.transform.position = firePoint.transform.position;
			br.transform.rotation = gun.transform.rotation;
			br.transform.Rotate(Vector3.back, 4);
			br.OnShotEnd = this.ShotEnd;
			dir = Quaternion.AngleAxis(br.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(600, 0, 0);
			br.GetComponent<Rigidbody2D>().AddForce(dir);
			br = (Instantiate(CH.Game.laserBallObj) as GameObject).GetComponent<LaserBall>();
			br.transform.position = firePoint.transform.position;
			br.transform.rotation = gun.transform.rotation;
			br.transform.Rotate(Vector3.back, -4);
			br.OnShotEnd = this.ShotEnd;
			dir = Quaternion.AngleAxis(br.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(600, 0, 0);
			br.GetComponent<Rigidbody2D>().AddForce(dir);
			br = (Instantiate(CH.Game.laserBallObj) as GameObject).GetComponent<LaserBall>();
			br.transform.position = firePoint.transform.position;
			br.transform.rotation = gun.transform.rotation;
			br.transform.Rotate(Vector3.back, -8);
			br.OnShotEnd = this.ShotEnd;
			dir = Quaternion.AngleAxis(br.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(600, 0, 0);
			br.GetComponent<Rigidbody2D>().AddForce(dir);
			br = (Instantiate(CH.Game.laserBallObj) as GameObject).GetComponent<LaserBall>();
			br.transform.position = firePoint.transform.position;
			br.transform.rotation = gun.transform.rotation;
			br.transform.Rotate(Vector3.back, -12);
			br.OnShotEnd = this.ShotEnd;
			dir = Quaternion.AngleAxis(br.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(600, 0, 0);
			br.GetComponent<Rigidbody2D>().AddForce(dir);
		}
		else {
			// Normal mode: three balls, and the count has to match them.
			shotNum = 3;
			LaserBall br = (Instantiate(CH.Game.laserBallObj) as GameObject).GetComponent<LaserBall>();
			br.transform.position = firePoint.transform.position;
			br.transform.rotation = gun.transform.rotation;
			br.OnShotEnd = this.ShotEnd;
			Vector3 dir = Quaternion.AngleAxis(gun.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(600, 0, 0);
			br.GetComponent<Rigidbody2D>().AddForce(dir);
			br = (Instantiate(CH.Game.laserBallObj) as GameObject).GetComponent<LaserBall>();
			br.transform.position = firePoint.transform.position;
			br.transform.rotation = gun.transform.rotation;
			br.transform.Rotate(Vector3.back, 10);
			br.OnShotEnd = this.ShotEnd;
			dir = Quaternion.AngleAxis(br.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(600, 0, 0);
			br.GetComponent<Rigidbody2D>().AddForce(dir);
			br = (Instantiate(CH.Game.laserBallObj) as GameObject).GetComponent<LaserBall>();
			br.transform.position = firePoint.transform.position;
			br.transform.rotation = gun.transform.rotation;
			br.transform.Rotate(Vector3.back, -10);
			br.OnShotEnd = this.ShotEnd;
			dir = Quaternion.AngleAxis(br.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(600, 0, 0);
			br.GetComponent<Rigidbody2D>().AddForce(dir);
		}

		isFire = true;
		isAction = false;
		// The recoil here is 0.1, half that of the other heroes, and the tween brings the gun back
		// to its old x in 0.2 seconds.
		gun.transform.localPosition -= new Vector3(0.1f, 0, 0);
		LeanTween.moveLocalX(gun, gun.transform.localPosition.x+0.1f, 0.2f);
	}

	public void ShotEnd () {
		shotNum--;
		// The check is <= 0, so late callbacks after the last ball still leave game over set.
		if (shotNum <= 0) {
			CH.Game.isGameOver = true;
		}
	}

	public override void Dead () {
		// Follows the same death sequence as the other heroes, with its own sound pitch.
		isDead = true;
		animator.SetBool("isDead", true);
		Stay();

		OGAudioMgr.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", 0.8f, "volume", 3f);
		OGAudioMgr.Instance.PlaySfx(CH.Game.heroDeadSFXAudio, "pitch", 1.3f, "volume", 0.5f);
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
