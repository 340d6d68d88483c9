/*
 * Turns an ATK-named hit on the current enemy's head into a pending headshot for Enemy.Update to
 * score. It then sprays 20 black shrinking smoke particles and destroys the head.
 */
using UnityEngine;

public class Head : MonoBehaviour {
	public int id = 0;
	
	private void OnTriggerEnter2D(Collider2D coll) {
		if (CH.Game.curEnemyID != id) return;
		
		if (coll.gameObject.name.Contains("ATK")) {
			CH.Game.isHeadshot = true;
			
			/* generate smoke and blur */
			for (int i = 0; i < 20; i++) {
				GameObject tmpObj = GameObject.Instantiate(CH.Game.smokeObj);
				tmpObj.transform.position = this.transform.position;
				tmpObj.GetComponent<SpriteRenderer>().color = Color.black;
				tmpObj.GetComponent<Smoke>().type = Smoke.Type.SHRINK;
				tmpObj.GetComponent<Rigidbody2D>().gravityScale = 1.25f;
				tmpObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-25, 25), (float)Random.Range(250, 400)));
			}
			
			Destroy(gameObject);
		}
	}
}
