/*
 * Moves a rocket shot that faces along its velocity, trails smoke, and explodes on its first
 * qualifying contact. Contacts are told apart by substrings of the other object's name. OnShotEnd
 * is invoked directly, so it must be assigned before any Boundary, Wall or Tower contact.
 */
using UnityEngine;

public class SharkRocket : MonoBehaviour
{
	public ShotEndCallback OnShotEnd;
	public GameObject tail;
	bool isHit;
	
	void Start ()
    {
		tail.GetComponent<TrailRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
		isHit = false;
	}
	
	void FixedUpdate ()
    {
		if(CH.Game.isNewGame)
		{
			Destroy(this.gameObject);
			return;
		}
		else if(CH.Game.isPaused)
		{
			return;
		}

		// The angle from the horizontal component is unsigned, 0 to 180, so the sign of the
		// vertical speed picks the rotation axis; for example, a velocity of (1, -1) gives 45
		// degrees, turned nose-down.
		float angle = Vector2.Angle(new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0.0f), GetComponent<Rigidbody2D>().velocity);

		if(GetComponent<Rigidbody2D>().velocity.y < 0.0f)
		{
			this.transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
		}
		else
		{
			this.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}

		// One smoke object is spawned per physics step while the rocket is flying.
		GameObject smokeObj = GameObject.Instantiate(CH.Game.smokeObj) as GameObject;
		smokeObj.transform.position = tail.transform.position;
	}

	void OnTriggerEnter2D (Collider2D coll)
    {
        if(isHit || CH.Game.isGameOver || coll.gameObject.name.Contains("Gem") || coll.gameObject.name.Contains("Coin") || coll.gameObject.name.Contains("ATK"))
        {
            return;
        }

		isHit = true;
		
		if(coll.gameObject.name.Contains("Boundary"))
		{
			// Leaving through a boundary ends the shot with no sound or explosion.
			OnShotEnd();
			Destroy(this.gameObject);
			return;
		}
		else if(coll.gameObject.name.Contains("Wall") || coll.gameObject.name.Contains("Tower"))
		{
            if (coll.gameObject.name.Contains("Tower"))
			{
				coll.transform.localPosition += new Vector3(0.05f, 0.0f, 0.0f);
                LeanTween.moveLocalX(coll.gameObject, coll.transform.localPosition.x - 0.05f, 0.1f);
            }

			OnShotEnd();
		}
		else if(coll.gameObject.name.Contains("Hero"))
		{
			// A hero hit sets the game flag and skips OnShotEnd, but still explodes.
			CH.Game.isSuiccide = true;
		}
		
		Singleton<OGAudioMgr>.Instance.PlaySfx(CH.Game.explodeSFXAudio,
			"pitch", Random.Range(0.8f, 1.2f),
			"volume", 0.8f);
		for(int i = 0; i < 5; i++)
		{
			GameObject smokeObj = GameObject.Instantiate(CH.Game.explodeObj) as GameObject;
			smokeObj.transform.position = this.transform.position;
		}
		
		Destroy(this.gameObject);
	}
}
