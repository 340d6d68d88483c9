/*
 * Fires a volley of rocket projectiles and counts the volley down as each rocket reports back. Aim
 * arms the hero by setting isAction, unless a volley is already running. Fire requires isAction,
 * clears it, sets isFire and starts the FireMany coroutine. FireMany spawns the rockets at
 * intervals and calls Recover when done. Each rocket gets ShotEnd as its OnShotEnd callback, and
 * ShotEnd sets the game-over flag once every rocket has reported. Dead breaks the hero into
 * physics debris.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HeroMarauder : Hero
{
	float fireForce = 500f;

	public override void Aim()
	{
		if (isFire) return;
		tr.time = 5f;
		isAction = true;
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.weaponCockSFXAudio, "pitch", 0.8f, "volume", 0.8f);
	}

	public override void Fire()
	{
		if (!isAction || isFire) return;
		animator.SetBool("isAim", false);
		tr.time = 0f;

		// Three rockets per volley, or five while IsOnBravoFire is true; shotNum also counts the
		// rockets that have not yet reported back.
		shotNum = 3;
		if (IsOnBravoFire()) shotNum += 2;

		isFire = true;
		isAction = false;

		StartCoroutine(FireMany());
	}

	IEnumerator FireMany()
	{
		// Copied into a local because ShotEnd decrements shotNum while the volley is still
		// spawning.
		int fireNum = shotNum;
		float deg = 0f;
		var time = 0.2f;
		if (IsOnBravoFire()) time /= 2;
		// The volley stops early if the hero starts walking.
		while (fireNum > 0 && !isWalking)
		{
			fireNum--;

			if (IsOnBravoFire()) Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.cannonSFXAudio, "pitch", UnityEngine.Random.Range(1.5f, 2f), "volume", 1.0f);
			else Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.cannonSFXAudio, "pitch", UnityEngine.Random.Range(1.25f, 1.5f), "volume", 0.6f);

			var shark = UnityEngine.Object.Instantiate(CH.Game.sharkRocketObj).GetComponent<SharkRocket>();

			// The rotations add up as deg steps 0, 2, 4, so three rockets leave at 0°, 2° and 6°
			// from the starting gun angle.
			gun.transform.Rotate(Vector3.back, -deg);
			deg += 2f;
			shark.transform.position = firePoint.transform.position;
			shark.transform.rotation = gun.transform.rotation;
			shark.OnShotEnd = ShotEnd;
			// Turns the fireForce vector by the rocket's z angle, so the push runs along the
			// barrel.
			var force = Quaternion.AngleAxis(shark.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(fireForce, 0f, 0f);
			shark.GetComponent<Rigidbody2D>().AddForce(force);

			for (var i = 0; i < 5; ++i)
			{
				var obj = UnityEngine.Object.Instantiate(CH.Game.explodeObj);
				obj.transform.position = firePoint.transform.position;
			}

			// Recoil: the gun jumps back 0.25 and tweens to its earlier x over one shot interval.
			gun.transform.localPosition -= new Vector3(0.25f, 0f, 0f);
			LeanTween.moveLocalX(gun, gun.transform.localPosition.x + 0.25f, time);
			yield return new WaitForSeconds(time);
		}
		Recover();
		yield return null;
	}

	public void ShotEnd()
	{
		// Reports that arrive when no volley is running are ignored.
		if (!isFire) return;
		shotNum--;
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
		// Detaching the gun lets it fly off as its own debris instead of following the hero's
		// body.
		gun.transform.parent = null;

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
		// Integer Random.Range excludes its upper bound, so the sideways kick is -300 to 149 and
		// the upward kick is 300 to 499.
		GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-300, 150), UnityEngine.Random.Range(300, 500)));
		GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-40, 40));
	}
}
