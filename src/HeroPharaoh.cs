/*
 * Fires a single fireball along the gun's angle and surrounds the muzzle with a burst of smoke.
 * Aim arms the hero by setting isAction, unless a shot is already in flight. Fire then needs
 * isAction set and isFire clear. It spawns the fireball and pushes it with fireForce, then swaps
 * the two flags so that a second Fire call does nothing. IsOnBravoFire makes the shot louder and
 * scales both the fireball and the smoke by 1.5. Dead scatters the gun, explosions and ash, and
 * throws the body as a physics object.
 */
using System;
using UnityEngine;

public class HeroPharaoh : Hero
{
	float fireForce = 250f;

	public override void Aim()
	{
		if (isFire) return;
		tr.time = 5f;
		isAction = true;
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.weaponCockSFXAudio, "pitch", 1.5f, "volume", 0.6f);
	}
	public override void Fire()
	{
		if (!isAction || isFire) return;
		animator.SetBool("isAim", false);
		tr.time = 0f;

		if (IsOnBravoFire()) Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.fireballSFXAudio, "pitch", UnityEngine.Random.Range(0.8f, 1.2f), "volume", 1.0f);
		else Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.fireballSFXAudio, "pitch", UnityEngine.Random.Range(0.8f, 1.2f), "volume", 0.5f);

		var shark = UnityEngine.Object.Instantiate(CH.Game.darkFireballObj);
		shark.transform.position = firePoint.transform.position;
		shark.transform.rotation = gun.transform.rotation;
		if (IsOnBravoFire()) shark.transform.localScale *= 1.5f;
		// The force is the fireForce vector turned by the gun's z angle, so the fireball travels
		// along the barrel.
		var force = Quaternion.AngleAxis(gun.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(fireForce, 0f, 0f);
		shark.GetComponent<Rigidbody2D>().AddForce(force);

		isFire = true;
		isAction = false;

		// The variable is reused for each of the five smoke puffs after the fireball has been
		// launched.
		for (var i = 0; i < 5; ++i)
		{
			shark = UnityEngine.Object.Instantiate(CH.Game.smokeObj);
			shark.transform.position = firePoint.transform.position;
			shark.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-50, 100), UnityEngine.Random.Range(-50, 100)));
			// An even roll gives black smoke that expands; an odd roll gives orange smoke that
			// shrinks, with a green channel of 0.1 to 0.9.
			if (UnityEngine.Random.Range(0, 100) % 2 == 0)
			{
				shark.GetComponent<SpriteRenderer>().color = Color.black;
				shark.GetComponent<Smoke>().type = Smoke.Type.EXPAND;
			}
			else
			{
				shark.GetComponent<SpriteRenderer>().color = new Color(1f, 0.5f + UnityEngine.Random.Range(-0.4f, 0.4f), 0f, 1f);
				shark.GetComponent<Smoke>().type = Smoke.Type.SHRINK;
			}
			if (IsOnBravoFire()) shark.transform.localScale *= 1.5f;
		}
		// Recoil: the gun drops back 0.1 and tweens to its earlier x over 0.2 seconds; the target
		// is read after the subtraction, so it adds the 0.1 back.
		gun.transform.localPosition -= new Vector3(0.1f, 0f, 0f);
		LeanTween.moveLocalX(gun, gun.transform.localPosition.x + 0.1f, 0.2f);
	}
	public override void Dead()
	{
		isDead = true;
		animator.SetBool("isDead", true);

		Stay();

		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", 0.8f, "volume", 3.0f);
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.heroDeadSFXAudio, "pitch", 0.4f, "volume", 0.5f);
		gun.GetComponent<CompPart>().Explode(false, false, 1f);
		gun.GetComponent<Collider2D>().enabled = true;
		// The gun is detached so that it falls on its own once its collider is enabled.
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
		// Integer ranges with an exclusive top: the sideways kick is -300 to 149 and the upward
		// kick is 300 to 499.
		GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-300, 150), UnityEngine.Random.Range(300, 500)));
		GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-40, 40));
	}
}
