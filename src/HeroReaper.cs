/*
 * Fires a fast burst of bullets that sweeps the gun a little further each shot, while two gears
 * spin during aiming. OnEnable records the gears' local positions so that Reset can put them back
 * after Dead has thrown them loose. Aim restarts the GearRotate coroutine. Fire stops that
 * coroutine and launches FireMany, which spawns bullets at fixed intervals and then calls Recover.
 * Each bullet reports through ShotEnd, which counts shotNum down and sets the game-over flag when
 * it reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HeroReaper : Hero
{
	public GameObject gear1, gear2;

	/// <summary>
	/// Local positions taken in OnEnable; Reset relies on these to re-seat the gears after Dead.
	/// </summary>
	private Vector3 ori_gear1_pos, ori_gear2_pos;
	float fireForce = 1100f;
	/// <summary>
	/// Holds the single running gear coroutine, so that a new Aim or Fire can stop it.
	/// </summary>
	private Coroutine gearRotateRoutine;

	void OnEnable()
	{
		ori_gear1_pos = gear1.transform.localPosition;
		ori_gear2_pos = gear2.transform.localPosition;
	}

	void Start()
	{
		// Slows this hero's aiming to 65% of the inherited speed.
		aimSpd *= 0.65f;
	}

	public override void Aim()
	{
		if (isFire) return;
		tr.time = 5f;
		isAction = true;
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.weaponCockSFXAudio, "pitch", 0.8f, "volume", 0.8f);
		// Stops any earlier gear routine first, so repeated Aim calls never run two at once.
		if (gearRotateRoutine != null) StopCoroutine(gearRotateRoutine);
		gearRotateRoutine = StartCoroutine(GearRotate());
	}

	public override void Fire()
	{
		if (!isAction || isFire) return;
		animator.SetBool("isAim", false);
		tr.time = 0f;
		// Five bullets per burst, or fifteen in bravo mode; ShotEnd counts the same number back
		// down.
		shotNum = 5;
		if (IsOnBravoFire()) shotNum += 10;

		isFire = true;
		isAction = false;
		if (gearRotateRoutine != null) StopCoroutine(gearRotateRoutine);
		gearRotateRoutine = null;
		StartCoroutine(FireMany());
	}

	IEnumerator FireMany()
	{
		// Local copy, because ShotEnd lowers shotNum while bullets are still being spawned.
		int fireNum = shotNum;
		float deg = 1f;
		float time = 0.1f;
		// Interval of 0.1 seconds, halved to 0.05 in bravo mode. Unlike a walking check, nothing
		// here can cut the burst short.
		if (IsOnBravoFire()) time /= 2;
		while (fireNum > 0)
		{
			fireNum--;

			if (IsOnBravoFire()) Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.cannonSFXAudio, "pitch", UnityEngine.Random.Range(2f, 2.25f), "volume", 1.0f);
			else Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.cannonSFXAudio, "pitch", UnityEngine.Random.Range(1.5f, 2f), "volume", 0.6f);

			var reaper = UnityEngine.Object.Instantiate(CH.Game.reaperBulletObj).GetComponent<ReaperBullet>();

			// deg stays at 1, so the gun turns a further 1° on each shot; five shots end 5° from
			// where they began.
			gun.transform.Rotate(Vector3.back, deg);
			reaper.transform.position = firePoint.transform.position;
			reaper.transform.rotation = gun.transform.rotation;
			reaper.OnShotEnd = ShotEnd;
			var force = Quaternion.AngleAxis(reaper.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(fireForce, 0f, 0f);
			reaper.GetComponent<Rigidbody2D>().AddForce(force);

			for (var i = 0; i < 2; ++i)
			{
				var obj = UnityEngine.Object.Instantiate(CH.Game.explodeObj);
				obj.transform.position = firePoint.transform.position;
			}

			// Recoil of 0.15, tweened back over one shot interval.
			gun.transform.localPosition -= new Vector3(0.15f, 0f, 0f);
			LeanTween.moveLocalX(gun, gun.transform.localPosition.x + 0.15f, time);
			yield return new WaitForSeconds(time);
		}
		Recover();
		yield return null;
	}

	IEnumerator GearRotate()
	{
		while (true)
		{
			// While paused, this waits frame by frame before the rotate step below.
			while (CH.Game.isPaused)
			{
				yield return null;
			}
			// Gears turn only while aiming and below 90°, with gear2 at 1.5 times the rate of
			// gear1, stepped once per physics update.
			if (isAction && shootAngle < 90f)
			{
				gear1.transform.Rotate(Vector3.forward, aimSpd * 2f);
				gear2.transform.Rotate(Vector3.forward, aimSpd * 3f);
			}
			yield return new WaitForFixedUpdate();
		}
	}

	public void ShotEnd()
	{
		if (!isFire) return;
		shotNum--;
		// With five bullets, the fifth report sets the game-over flag.
		if (shotNum <= 0)
		{
			CH.Game.isGameOver = true;
		}
	}

	public override void Dead()
	{
		isDead = true;
		animator.SetBool("isDead", true);

		Stay();

		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", 0.8f, "volume", 3.0f);
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.heroDeadSFXAudio, "pitch", 0.7f, "volume", 0.3f);
		gun.GetComponent<Collider2D>().enabled = true;
		gun.GetComponent<CompPart>().Explode(false, false, 1f);
		gun.transform.parent = null;
		// The gears break off like the gun, with explosion strength 0.25 instead of 1.
		gear1.GetComponent<Collider2D>().enabled = true;
		gear1.GetComponent<CompPart>().Explode(false, false, 0.25f);
		gear1.transform.parent = null;
		gear2.GetComponent<Collider2D>().enabled = true;
		gear2.GetComponent<CompPart>().Explode(false, false, 0.25f);
		gear2.transform.parent = null;

		for (var k = 0; k < 10; ++k)
		{
			var obj = UnityEngine.Object.Instantiate(CH.Game.explodeObj);
			obj.transform.position = transform.position;
		}

		for (var k = 0; k < 10; ++k)
		{
			var obj = UnityEngine.Object.Instantiate(CH.Game.ashObj);
			obj.transform.position = transform.position + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.2f, 0.2f), 0);
		}

		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-300, 150), UnityEngine.Random.Range(300, 500)));
		GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-40, 40));
	}

	public override void Reset()
	{
		// After the base reset, each gear is stopped, made kinematic again, has its collider
		// disabled and is re-parented to the hero at its recorded position.
		base.Reset();
		gear1.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		gear1.GetComponent<Rigidbody2D>().angularVelocity = 0f;
		gear1.GetComponent<Rigidbody2D>().isKinematic = true;
		gear1.GetComponent<Collider2D>().enabled = false;
		gear1.transform.parent = transform;
		gear1.transform.localPosition = ori_gear1_pos;
		gear2.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		gear2.GetComponent<Rigidbody2D>().angularVelocity = 0f;
		gear2.GetComponent<Rigidbody2D>().isKinematic = true;
		gear2.GetComponent<Collider2D>().enabled = false;
		gear2.transform.parent = transform;
		gear2.transform.localPosition = ori_gear2_pos;
	}
}
