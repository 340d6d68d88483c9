/*
 * Sets its SpriteRenderer sprite to sprites[themeID]; an index past the array leaves it unchanged.
 */
using UnityEngine;

public class Theme : MonoBehaviour {
    public Sprite[] sprites;

    public void ResetTheme() {
        var sprite = GetComponent<SpriteRenderer>();
        if(CH.Game.themeID < sprites.Length) {
            sprite.sprite = sprites[CH.Game.themeID];
        }
    }
}
