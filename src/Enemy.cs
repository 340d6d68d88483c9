/*
 * Handles one enemy that acts only while CH.Game.curEnemyID equals its id. A head hit sets
 * isHeadshot, which Update turns into a headshot or an ultra kill. A body hit by a collider whose
 * name contains ATK becomes a normal kill or an ultra kill in OnTriggerEnter2D. After a miss, the
 * enemy turns its gun toward the hero and fires. A killed enemy removes itself when it leaves the
 * screen or when a new game is initialised.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public bool isKilled = false;
	public int id = 0;
	
	public CompPart gun;
	public CompPart head;
	public CompPart body;
	public CompPart foot;
	public CompPart hand;
	
	/// <summary>
	/// The resting gun rotation is captured in Awake so Reset can undo the aiming done before a
	/// shot at the hero.
	/// </summary>
	private Quaternion ori_gun_rotation;
	
	private void Awake() {

		ori_gun_rotation = gun.transform.localRotation;
	}
	
	/// <summary>
	/// Used on revive to make the same enemy active and hittable again under the given ID.
	/// </summary>
	public void Reset(int enemyID) {
		isKilled = false;
		id = enemyID;
		
		gun.transform.localRotation = ori_gun_rotation;
		
		GetComponent<Animator>().enabled = true;
		
		// The head gets the same id, otherwise its trigger would ignore hits.
		head.GetComponent<Head>().id = id;
	}
	
	private void Update() {
		if (isKilled) {
			if (CH.Game.isNewGame) {
				Destroy(gameObject);
			}
			
			return;
		}
		
		if (CH.Game.curEnemyID != id) return;

		CH.Game.targetEnemy = this;
		
		// With bravoCond 3, the first three headshots in a row score +2 each and raise bravo to 3.
		// The fourth is an ultra kill worth +5 and starts the streak over.
		if (CH.Game.isHeadshot) {
			if (CH.Game.bravo >= CH.Game.bravoCond) {
				UltraKill();
				CH.Game.bravo = 0;
			} else {
				HeadShot();
				CH.Game.bravo++;
			}
			
			CH.Game.isHeadshot = false;
		}
		
		// dist is the angle between the hero's local right axis and the hero-to-gun direction. The
		// gun turns 1.2 degrees per frame until its z rotation reaches dist, then snaps to it and
		// fires once. Clearing isKillHero stops further shots.
		if (CH.Game.isKillHero && CH.Game.hero.isDead == false) {	
			GetComponent<Animator>().enabled = false;
			
			// compute gun angle relative to hero
			float dist = Vector2.Angle(new Vector2(1.0f, 0), CH.Game.hero.transform.InverseTransformDirection(gun.transform.position - CH.Game.hero.transform.position));
			if (gun.transform.rotation.eulerAngles.z < dist) {
				gun.transform.Rotate(Vector3.forward, 1.2f);
			} else {
				gun.transform.rotation = Quaternion.AngleAxis(dist, Vector3.forward);
				
				Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", 0.5f, "volume", 3f);
				
				GameObject b = Instantiate(CH.Game.bulletObj);
				b.transform.position = gun.transform.position - gun.transform.right * 0.5f;
				b.transform.rotation = gun.transform.rotation;
				// The bullet is pushed with 800 force units along the gun's negative x direction,
				// rotated to the gun's current angle.
				Vector3 f = Quaternion.AngleAxis(gun.transform.rotation.eulerAngles.z, Vector3.forward) * new Vector3(-800.0f, 0.0f, 0.0f);
				b.GetComponent<Rigidbody2D>().AddForce(f);
				
				for (int i = 0; i < 3; i++) {
					b = Instantiate(CH.Game.explodeObj);
					b.transform.position = gun.transform.position - gun.transform.right * 0.5f;
				}
				
				CH.Game.isKillHero = false;
				CH.Game.bravo = 0;
			}
		}
	}
	
	private void OnTriggerEnter2D(Collider2D coll) {
		// Body hits are ignored after game over, for any enemy but the current one, and while a
		// headshot is pending. The last check stops a shot that touches both head and body from
		// counting twice.
		if (CH.Game.isGameOver || CH.Game.isHeadshot || CH.Game.curEnemyID != id) return;

		if (isKilled == false && coll.gameObject.name.Contains("ATK")) {
			if (CH.Game.bravo >= CH.Game.bravoCond) {
				UltraKill();
			} else {
				Killed();
			}
			
			CH.Game.bravo = 0;
		}
	}
	
	private void OnBecameInvisible() {
		if (isKilled) {
			Destroy(gameObject);
		}
	}
	
	// Enemy being killed by headshot.
	private void HeadShot() {
		// isScore tells the game loop to walk the hero to the next enemy.
		CH.Game.isScore = true;
		
		GetComponent<Animator>().enabled = false;
		
		/* generate random coins */
		for (int i = 0; i < Random.Range(5, 9); i++) {
			GameObject tmpObj = GameObject.Instantiate(CH.Game.coinObj);
			tmpObj.transform.position = this.transform.position;
		}
		
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.bonusSFXAudio, "pitch", 1.0f, "volume", 0.45f);

		CH.Game.curScore += 2;
		CH.Game.OnScored(CH.Game.curScore);
		
		CH.Game.msgHUD.SetInfo1("HEADSHOT +2 pts", new Color(1, 1, 1, 1), 1.5f);
		
		// Making the body non-kinematic and turning off its collider lets the force below throw it
		// off the stage without further hits.
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Collider2D>().enabled = false;

		GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(40.0f, 80.0f), (float)Random.Range(200, 250)));
		GetComponent<Rigidbody2D>().AddTorque(-100.0f);

		isKilled = true;
		CH.Game.enemyKill++;
	}
	
	// Enemy being killed by ultrakill.
	private void UltraKill() {
		CH.Game.isScore = true;
		GetComponent<Animator>().enabled = false;
		
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.ultrakillSFXAudio, "pitch", 1.0f, "volume", 0.5f);
		CH.Game.msgHUD.SetInfo2("ULTRA KILL +5 pts", new Color(1, 0.2f, 0.55f, 1), 1.75f);
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.bonusSFXAudio, "pitch", 1.0f, "volume", 0.8f);
		
		CH.Game.curScore += 5;
		CH.Game.OnScored(CH.Game.curScore);
		
		OpenChest();
		
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.explodeSFXAudio, "pitch", Random.Range(0.8f, 1.2f), "volume", 0.8f);

		/* generate explode particles */
		for (int i = 0; i < 20; i++) {
			GameObject tmpObj = GameObject.Instantiate(CH.Game.explodeObj);
			tmpObj.transform.position = this.transform.position + new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), 0);
		}

		// On a headshot, Head has already destroyed the head object, so only the other parts are
		// exploded.
		if (CH.Game.isHeadshot == false)
		{
			head.Explode(true, true, 1.0f);
			head.GetComponent<Collider2D>().enabled = false;
		}
		gun.Explode(true, true, 1.0f);
		body.Explode(true, true, 1.0f);
		hand.Explode(true, true, 1.0f);
		foot.Explode(true, true, 1.0f);
		
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Collider2D>().enabled = false;
		
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(40.0f, 80.0f), (float)Random.Range(150, 250)));
		GetComponent<Rigidbody2D>().AddTorque((float)Random.Range(-250, 250));
		
		/* generate ashs */
		for (int i = 0; i < 20; i++) {
			GameObject tmpObj = GameObject.Instantiate(CH.Game.ashObj);
			tmpObj.transform.position = transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.2f, 0.2f), 0);
			tmpObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-25, 25), (float)Random.Range(250, 400)));
		}
		
		isKilled = true;
		CH.Game.enemyKill++;
	}
	
	// enemy being killed by normal
	private void Killed() {
		CH.Game.isScore = true;
		GetComponent<Animator>().enabled = false;
		GetComponent<Collider2D>().enabled = false;
		/* generate random coins */
		for (int i = 0; i < Random.Range(2, 6); i++) {
			GameObject tmpObj = GameObject.Instantiate(CH.Game.coinObj);
			tmpObj.transform.position = this.transform.position;
		}
		
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.scoreSFXAudio, "pitch", 1.1f, "volume", 0.45f);
		CH.Game.curScore++;
		CH.Game.OnScored(CH.Game.curScore);
		
		
		CH.Game.msgHUD.SetInfo1("+1 pt", new Color(1, 1, 1, 1), 1.25f);
		
		// deactivate shield collider
		head.GetComponent<Collider2D>().enabled = false;
		
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Collider2D>().enabled = false;
		
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(40.0f, 80.0f), (float)Random.Range(200, 300)));
		GetComponent<Rigidbody2D>().AddTorque((float)Random.Range(-250, 250));
		
		/* generate some ash */
		for (int i = 0; i < 10; i++) {
			GameObject tmpObj = GameObject.Instantiate(CH.Game.ashObj);
			tmpObj.transform.position = transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.2f, 0.2f), 0);
		}

		isKilled = true;
		CH.Game.enemyKill++;
	}
	
	private void OpenChest() {
		/* generate coins */
		for (int i = 0; i < 15; i++) {
			// Each of the 15 drops is tested for gem4 first, then gem3, gem2 and gem1, and falls
			// through to a one-point coin.
			if ((Random.Range(0, 100) % 13) == 0) {
				// Random.Range(0, 100) yields 0 to 99, and 8 of those values are multiples of 13
				// (0, 13, ..., 91), so gem4 comes up about 8% of the time. Each later branch draws
				// a new number.
				GameObject tmpObj = GameObject.Instantiate(CH.Game.gem4Obj);
				tmpObj.transform.position = this.transform.position;
				tmpObj.GetComponent<Coin>().SetPrice(25);
			} else if ((Random.Range(0, 100) % 11) == 0) {
				GameObject tmpObj = GameObject.Instantiate(CH.Game.gem3Obj);
				tmpObj.transform.position = this.transform.position;
				tmpObj.GetComponent<Coin>().SetPrice(15);
			} else if ((Random.Range(0, 100) % 7) == 0) {
				GameObject tmpObj = GameObject.Instantiate(CH.Game.gem2Obj);
				tmpObj.transform.position = this.transform.position;
				tmpObj.GetComponent<Coin>().SetPrice(3);
			} else if ((Random.Range(0, 100) % 5) == 0) {
				GameObject tmpObj = GameObject.Instantiate(CH.Game.gem1Obj);
				tmpObj.transform.position = this.transform.position;
				tmpObj.GetComponent<Coin>().SetPrice(2);
			} else {
				GameObject tmpObj = GameObject.Instantiate(CH.Game.coinObj);
				tmpObj.transform.position = this.transform.position;
				tmpObj.GetComponent<Coin>().SetPrice(1);
			}
		}
	}
}
