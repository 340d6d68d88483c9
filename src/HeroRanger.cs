/*
 * Fires a laser beam object from the gun in a single shot, with no projectile force. Aim arms the
 * hero by setting isAction, unless a shot is already active. Fire needs isAction set and isFire
 * clear, then flips both flags so a repeated Fire call is ignored. The beam is placed at
 * firePoint, takes the gun's rotation and gets its width from beamWidth. IsOnBravoFire makes the
 * beam four times wider and the sound louder. Dead breaks the hero apart in the same way as the
 * other heroes.
 */
using System;
using UnityEngine;

public class HeroRanger : Hero
{
	/// <summary>
	/// Sets the beam's y scale: 0.7 normally, or 2.8 in bravo mode.
	/// </summary>
	float beamWidth = 0.7f;

	public override void Aim()
	{
		if (isFire) return;
		tr.time = 5f;
		isAction = true;
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.weaponCockSFXAudio, "pitch", 0.9f, "volume", 0.6f);
	}
	public override void Fire()
	{
		if (!isAction || isFire) return;
		animator.SetBool("isAim", false);
		tr.time = 0f;

		// Each branch plays two layered sounds; the bravo branch raises the volumes from 0.5 and
		// 2.0 to 1.0 and 3.0.
		if (IsOnBravoFire())
		{
			Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.laserSFXAudio, "pitch", UnityEngine.Random.Range(1f, 1.25f), "volume", 1.0f);
			Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.laserCannonSFXAudio, "pitch", UnityEngine.Random.Range(0.8f, 1.5f), "volume", 3.0f);
		}
		else
		{
			Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.laserSFXAudio, "pitch", UnityEngine.Random.Range(1f, 1.5f), "volume", 0.5f);
			Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.laserCannonSFXAudio, "pitch", UnityEngine.Random.Range(0.8f, 1.5f), "volume", 2.0f);
		}

		var shark = UnityEngine.Object.Instantiate(CH.Game.laserObj);
		shark.transform.position = firePoint.transform.position;
		shark.transform.rotation = gun.transform.rotation;
		// Only the y scale is taken from beamWidth; x is kept from the prefab, so the beam's
		// length stays the same.
		if (IsOnBravoFire()) shark.transform.localScale = new Vector3(shark.transform.localScale.x, beamWidth * 4f, shark.transform.localScale.y);
		else shark.transform.localScale = new Vector3(shark.transform.localScale.x, beamWidth, shark.transform.localScale.y);
	
		isFire = true;
		isAction = false;

		// Recoil of 0.1 that tweens back to the original x over 0.2 seconds.
		gun.transform.localPosition -= new Vector3(0.1f, 0f, 0f);
		LeanTween.moveLocalX(gun, gun.transform.localPosition.x + 0.1f, 0.2f);
	}
	public override void Dead()
	{
		isDead = true;
		animator.SetBool("isDead", true);

		Stay();

		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", 0.8f, "volume", 3.0f);
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.heroDeadSFXAudio, "pitch", 0.6f, "volume", 0.3f);
		// The gun is exploded, its collider is enabled and it is detached, so it drops as a
		// separate piece.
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
		// Launch and spin use integer ranges, so the sideways kick is -300 to 149, the upward kick
		// is 300 to 499 and the torque is -40 to 39.
		GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-300, 150), UnityEngine.Random.Range(300, 500)));
		GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-40, 40));
	}
}
