/*
 * Shows a random entry of sprites on Start; sprites must hold at least one.
 */
using UnityEngine;

public class RandomSprite : MonoBehaviour 
{
	public Sprite[] sprites;

	SpriteRenderer sprite;
	
	void Start () 
	{
		sprite = GetComponent<SpriteRenderer>();

		sprite.sprite = sprites[Random.Range(0, sprites.Length)];
	}
}
