/*
 * Fires one firework rocket from the gun with a layered cannon and whistle sound and a burst of
 * muzzle explosions. Aim arms the hero by setting isAction, unless a shot is already in flight.
 * Fire requires isAction set and isFire clear. It launches the rocket with fireForce along the
 * gun's z angle, then sets isFire and clears isAction, so a second Fire does nothing.
 * IsOnBravoFire scales the rocket by 2.5, lowers the whistle pitch and adds five larger
 * explosions. Dead breaks the hero into debris.
 */
using System;
using UnityEngine;

public class HeroRocketGirl : Hero
{
	float fireForce = 400f;

	public override void Aim()
	{
		if (isFire) return;
		tr.time = 5f;
		isAction = true;
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.weaponCockSFXAudio, "pitch", 1f, "volume", 0.6f);
	}

	public override void Fire()
	{
		if (!isAction || isFire) return;
		animator.SetBool("isAim", false);
		tr.time = 0f;

		// Bravo mode lowers the whistle's pitch from 1.0–1.2 to 0.8–1.0 and raises both volumes
		// from 0.5 to 1.0.
		if (IsOnBravoFire())
		{
			Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.cannonSFXAudio, "pitch", UnityEngine.Random.Range(1.2f, 1.5f), "volume", 1.0f);
			Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.rocketWhistleSFXAudio, "pitch", UnityEngine.Random.Range(0.8f, 1.0f), "volume", 1.0f);
		}
		else
		{
			Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.cannonSFXAudio, "pitch", UnityEngine.Random.Range(1.2f, 1.5f), "volume", 0.5f);
			Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.rocketWhistleSFXAudio, "pitch", UnityEngine.Random.Range(1f, 1.2f), "volume", 0.5f);
		}

		var shark = UnityEngine.Object.Instantiate(CH.Game.fireworkRocketObj);
		shark.transform.position = firePoint.transform.position;
		shark.transform.rotation = gun.transform.rotation;
		if (IsOnBravoFire()) shark.transform.localScale *= 2.5f;
		// The force is the fireForce vector rotated by the gun's z angle, so the rocket leaves
		// along the barrel.
		var force = Quaternion.AngleAxis(gun.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(fireForce, 0f, 0f);
		shark.GetComponent<Rigidbody2D>().AddForce(force);

		isFire = true;
		isAction = false;

		// In bravo mode there are ten muzzle explosions in all: five at 1.5 scale plus the five
		// normal ones.
		if (IsOnBravoFire())
		{
			for (var i = 0; i < 5; ++i)
			{
				shark = UnityEngine.Object.Instantiate(CH.Game.explodeObj);
				shark.transform.position = firePoint.transform.position;
				shark.transform.localScale *= 1.5f;
			}
		}
		for (var i = 0; i < 5; ++i)
		{
			shark = UnityEngine.Object.Instantiate(CH.Game.explodeObj);
			shark.transform.position = firePoint.transform.position;
		}
		// Recoil of 0.25 that tweens back to the starting x over 0.2 seconds.
		gun.transform.localPosition -= new Vector3(0.25f, 0f, 0f);
		LeanTween.moveLocalX(gun, gun.transform.localPosition.x + 0.25f, 0.2f);
	}

	public override void Dead()
	{
		isDead = true;
		animator.SetBool("isDead", true);

		Stay();

		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", 0.8f, "volume", 3.0f);
		// Same death sequence as the other heroes; the dead sound is pitched higher here, at 1.5.
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.heroDeadSFXAudio, "pitch", 1.5f, "volume", 0.3f);
		gun.GetComponent<CompPart>().Explode(false, false, 1f);
		gun.GetComponent<Collider2D>().enabled = true;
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
		// Integer Random.Range excludes its top value, so the sideways kick is -300 to 149 and the
		// upward kick is 300 to 499.
		GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-300, 150), UnityEngine.Random.Range(300, 500)));
		GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-40, 40));
	}
}
