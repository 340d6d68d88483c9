/*
 * Abstract base for the hero characters. Awake records the body's starting transform and the local
 * pose of the gun and head, and Reset, which runs on every enable, restores them after clearing
 * the aim, walk and fire flags. While isAction is set, FixedUpdate turns the gun a little each
 * fixed step until it reaches 90 degrees, and the head tilts during the first 30 degrees.
 * Subclasses decide what Aim, Fire and Dead do, and they use IsOnBravoFire to tell the normal
 * catchingFire mode from the strong one.
 */
using UnityEngine;

public abstract class Hero : MonoBehaviour {
	public bool isWalking;
	public bool isDead;

	// Body parts that display on Hierarchy
	public GameObject gun;
	public GameObject head;
	public GameObject firePoint;
	public FirePoint catchingFire;
	public TrailRenderer tr;

	// Parameters
	protected Vector3 ori_pos;
	protected Vector3 ori_gun_pos;
	protected Quaternion ori_rotation;
	protected Quaternion ori_gun_rotation;
	protected Quaternion ori_head_rotation;
	protected Animator animator;
	protected bool isAction;
	protected bool isFire;
	/// <summary>
	/// Degrees added to the gun's rotation on each fixed step while aiming; subclasses scale this
	/// value in Start.
	/// </summary>
	protected float aimSpd = 1.55f;
	/// <summary>
	/// Wraps at 60 in FixedUpdate, so while walking a footstep plays at counts 0, 10, 20, 30, 40
	/// and 50, which is six per 60 fixed steps.
	/// </summary>
	protected int frameNum = 0;
	protected float shootAngle;
	public int shotNum;

	private void Awake () {
		ori_pos = this.transform.position;
		ori_rotation  = this.transform.rotation;
		ori_gun_pos = gun.transform.localPosition;
		ori_gun_rotation = gun.transform.localRotation;
		ori_head_rotation  = head.transform.localRotation;
		animator = GetComponent<Animator>();
		// Places the trail one sorting step below the gun sprite so that it draws behind the gun.
		tr.sortingOrder = gun.GetComponent<SpriteRenderer>().sortingOrder-1;
		frameNum = 0;
	}

	// Use this for initialization
	private void OnEnable () {
		Reset();
	}
	
	// Update is called per fixed frame
	private void FixedUpdate () {
		// While paused the gun does not turn, no footstep plays and frameNum does not advance.
		if (CH.Game.isPaused)
			return;

		if (isAction) {
			animator.SetBool("isAim", true);
			// With aimSpd at 1.55, shootAngle is 89.9 after 58 steps, so one more step takes it to
			// 91.45. The head turns only on the 20 steps that start below 30, which adds up to
			// 15.5 degrees.
			if (shootAngle < 90) {
				if (shootAngle < 30) {
					head.transform.Rotate(Vector3.forward, aimSpd/2);
				}
				gun.transform.Rotate(Vector3.forward, aimSpd);
				shootAngle += aimSpd;
			}
			else {
				// Drops the overshoot and sets the gun's world rotation to exactly 90 degrees
				// about z.
				shootAngle = 90;
				gun.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
			}
		}

		if (isWalking && frameNum % 10 == 0) {
			OGAudioMgr.Instance.PlaySfx(CH.Game.walkstepSFXAudio, "pitch", 1f, "volume", 0.5f);
		}

		frameNum = (frameNum+1) % 60;
	}

	public void Stay () {
		isWalking = false;
		animator.SetBool("isWalk", false);
	}

	public void CeaseFire () {
		if (catchingFire.gameObject.activeInHierarchy) {
			catchingFire.gameObject.SetActive(false);
		}
	}

	public void CatchingFire () {
		OGAudioMgr.Instance.PlaySfx(CH.Game.feverSFXAudio, "pitch", 1.5f, "volume", 0.4f);
		catchingFire.fireType = FirePoint.FireType.NORMAL;
		catchingFire.gameObject.SetActive(true);
	}

	public void CatchingBravoFire () {
		OGAudioMgr.Instance.PlaySfx(CH.Game.feverSFXAudio, "pitch", 1, "volume", 0.8f);
		catchingFire.fireType = FirePoint.FireType.STRONG;
		catchingFire.gameObject.SetActive(true);
		// Runs after activation and after fireType is set to STRONG.
		catchingFire.BravoFire();
	}
	public bool IsOnBravoFire () {
		// True only while the fire object is active and in STRONG mode.
		return catchingFire.gameObject.activeInHierarchy && catchingFire.fireType == FirePoint.FireType.STRONG;
	}

	public void Walk () {
		animator.SetBool("isWalk", true);
		isWalking = true;
		// Undoes the gun and head rotation left over from aiming.
		Recover();
	}

	public abstract void Aim ();
	public abstract void Fire ();

	public void Ready () {
		isFire = false;
		isAction = false;
		isWalking = false;
		isDead = false;
		shootAngle = 0.0f;
		animator.SetBool("isAim", false);
		animator.SetBool("isWalk", false);
		animator.SetBool("isDead", false);

		// Stops the body and makes it kinematic again, undoing the push Dead gives it. Putting the
		// gun back under this transform and turning off its collider reverses the detach that Dead
		// performs.
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().angularVelocity = 0.0f;
		GetComponent<Rigidbody2D>().isKinematic = true;
		gun.GetComponent<Rigidbody2D>().isKinematic = true;
		gun.GetComponent<Collider2D>().enabled = false;
		gun.transform.parent = this.transform;
	}

	public abstract void Dead ();

	public virtual void Reset () {
		// Ready clears the flags first, then the poses and the fire effect are restored, and
		// finally the body is moved back to its starting place.
		Ready();
		Recover();
		CeaseFire();
		transform.position = ori_pos;
		transform.rotation = ori_rotation;
	}

	public void Recover () {
		gun.transform.localPosition = ori_gun_pos;
		gun.transform.localRotation = ori_gun_rotation;
		head.transform.localRotation = ori_head_rotation;
	}
}
