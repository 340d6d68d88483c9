/*
 * Handles a shot that, on its first contact, stops, bursts into burning smoke and lets its trail
 * shrink away before destroying itself. Hitting a Boundary, Wall or Tower sets the game-over flag;
 * other contacts only produce the effects.
 */
using UnityEngine;

public class Snipe : MonoBehaviour
{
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
			if(tr.time > 0.0f)
			{
				// A trail time of 0.5 takes 50 steps of 0.01 to run out.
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
        // Unlike SnipeX, this check does not skip objects named ATK.
        if (isHit || CH.Game.isGameOver || coll.gameObject.name.Contains("Gem") || coll.gameObject.name.Contains("Coin"))
        {
            return;
        }

        isHit = true;
		
		// Going kinematic and disabling the collider freezes the shot and stops any further
		// triggers.
		GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Collider2D>().enabled = false;
		
		if(coll.gameObject.name.Contains("Boundary") || coll.gameObject.name.Contains("Wall") || coll.gameObject.name.Contains("Tower"))
		{
			if(coll.gameObject.name.Contains("Tower"))
			{
				coll.transform.localPosition += new Vector3(0.05f, 0.0f, 0.0f);
                LeanTween.moveLocalX(coll.gameObject, coll.transform.localPosition.x - 0.05f, 0.1f);
            }

			CH.Game.isGameOver = true;
		}

		for(int i = 0; i < 8; i++)
		{
			GameObject smokeObj = GameObject.Instantiate(CH.Game.smokeObj) as GameObject;
			smokeObj.transform.position = this.transform.position;
            smokeObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-10, 150), Random.Range(-25, 200)));

            smokeObj.GetComponent<SpriteRenderer>().color = new Color(1.0f, 0.65f, 0.0f, 1.0f);
            smokeObj.GetComponent<Smoke>().type = Smoke.Type.SHRINK;
            smokeObj.GetComponent<Smoke>().isBurn = true;
		}

		// The sprite is hidden, but the object remains until its trail has run out.
		sr.color = new Color(0f, 0f, 0f, 0f);
	}
}
