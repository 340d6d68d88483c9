/*
 * Handles hits the same way as Snipe, with two differences: a Boundary, Wall or Tower contact
 * calls OnShotEnd instead of ending the game, and objects named ATK are ignored along with Gem and
 * Coin. OnShotEnd is invoked directly, so it must be set before such a contact.
 */
using UnityEngine;

public class SnipeX : MonoBehaviour
{
	public ShotEndCallback OnShotEnd;
	SpriteRenderer sr;
    bool isHit;

	TrailRenderer tr;

	void Awake ()
	{
		sr = GetComponent<SpriteRenderer>();
		tr = GetComponentInChildren<TrailRenderer>();
        tr.sortingOrder = sr.sortingOrder;
        
		isHit = false;
	}

    void FixedUpdate ()
    {
        if (CH.Game.isNewGame)
        {
            Destroy(this.gameObject);
            return;
        }
        else if (CH.Game.isPaused)
        {
            return;
        }

		if (isHit)
		{
			// After a hit, the trail shortens by 0.01 per unpaused step, and the object is
			// destroyed once the trail reaches zero.
			if(tr.time > 0.0f)
			{
				tr.time -= 0.01f;
			}
			else
			{
				Destroy(this.gameObject);
			}
		}
	}
	
	void OnTriggerEnter2D (Collider2D coll)
    {
        if (isHit || CH.Game.isGameOver || coll.gameObject.name.Contains("Gem") || coll.gameObject.name.Contains("Coin") || coll.gameObject.name.Contains("ATK"))
        {
            return;
        }

        isHit = true;
		
		GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Collider2D>().enabled = false;
		
		if(coll.gameObject.name.Contains("Boundary") || coll.gameObject.name.Contains("Wall") || coll.gameObject.name.Contains("Tower"))
		{
			if(coll.gameObject.name.Contains("Tower"))
			{
				// The tower is shifted 0.05 to the right and tweened back over 0.1 seconds.
				coll.transform.localPosition += new Vector3(0.05f, 0.0f, 0.0f);
                LeanTween.moveLocalX(coll.gameObject, coll.transform.localPosition.x - 0.05f, 0.1f);
            }

			OnShotEnd();
		}

		for(int i = 0; i < 8; i++)
		{
            GameObject smokeObj = GameObject.Instantiate(CH.Game.smokeObj) as GameObject;
			smokeObj.transform.position = this.transform.position;
            // Each of the eight puffs gets an integer push of -10 to 149 sideways and -25 to 199
            // upward, and is tinted orange as a burning SHRINK puff.
            smokeObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-10, 150), Random.Range(-25, 200)));

            smokeObj.GetComponent<SpriteRenderer>().color = new Color(1.0f, 0.65f, 0.0f, 1.0f);
            smokeObj.GetComponent<Smoke>().type = Smoke.Type.SHRINK;
            smokeObj.GetComponent<Smoke>().isBurn = true;
        }

		sr.color = new Color(0f, 0f, 0f, 0f);
	}
}
