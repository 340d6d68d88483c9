/*
 * Animates a smoke puff that drifts left, spins and fades until it is destroyed. SHRINK puffs
 * shrink and fade at spd, and also darken when isBurn is set. EXPAND puffs grow and fade at a
 * fixed rate.
 */
using UnityEngine;

public class Smoke : MonoBehaviour
{
	public Type type;
	public bool isBurn;

	SpriteRenderer sr;

    public enum Type
	{
		SHRINK,
		EXPAND
	};

	public float spd = 0.025f;

	void Start ()
	{
		sr = GetComponent<SpriteRenderer>();
		// Integer ranges exclude the top value, so the push runs from -5 to -1 and the torque from
		// -300 to 299.
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-5, 0), 0.0f));
		GetComponent<Rigidbody2D>().AddTorque(Random.Range(-300, 300));

		this.transform.localScale *= Random.Range(0.8f, 1.0f);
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

		if (sr.color.a > 0.0f)
        {
			if(type == Type.SHRINK)
			{
				if(this.transform.localScale.x > 0.0f)
				{
					this.transform.localScale -= new Vector3(0.02f, 0.02f, 0.02f);
				}

                if (isBurn)
                {
                    // At the default spd of 0.025, an opaque puff fades out in 40 steps; an EXPAND
                    // puff, fading at 0.035, takes about 29.
                    sr.color -= new Color(0.015f, 0.025f, 0.025f, spd);
                }
                else
                {
                    sr.color -= new Color(0.0f, 0.0f, 0.0f, spd);
                }

                if (sr.color.a < 0.0f)
				{
					Destroy(this.gameObject);
				}
			}
			else if(type == Type.EXPAND)
			{
				if(this.transform.localScale.x > 0.0f)
				{
					this.transform.localScale += new Vector3(0.05f, 0.05f, 0.05f);
				}

                sr.color -= new Color(0.0f, 0.0f, 0.0f, 0.035f);

                if (sr.color.a < 0.0f)
				{
					Destroy(this.gameObject);
				}
			}
		}
    }
}
