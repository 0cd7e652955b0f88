/*
 * Breaks an object hit by something on BreakLayer or by a body whose relative speed times mass
 * exceeds BreakForce. Breaking scares Persons within NoiseRadius when NoiseOnBreak is set, spawns
 * the explosion flipped about Y unless direction.x is positive, plays the named sound and destroys
 * the object; a Person that caused the break is killed.
 */
using UnityEngine;

public class Breakable : MonoBehaviour 
{
	public GameObject Explosion;

	public bool NoiseOnBreak;
	public float NoiseRadius;

	public float Spookiness;

	public string AudioEffectName;

	public float BreakForce;

	Transform thisTransform;

	public LayerMask BreakLayer;

	void Awake()
	{
		thisTransform = transform;
	}

	void OnCollisionEnter2D(Collision2D c)
	{
		// Example: mass 2 at relative speed 3 gives 6, which breaks the object only if BreakForce
		// is below 6.
		if((BreakLayer.value & (1 << c.gameObject.layer)) > 0 
		   || (c.rigidbody != null 
		    && (c.relativeVelocity.magnitude * c.rigidbody.mass > BreakForce)))
		{
			Break(c.relativeVelocity);

			Person p = c.gameObject.GetComponent<Person>();
			if(p != null)
			{
				p.Kill();
			}
		}
	}

	public virtual void Break(Vector3 direction)
	{
		Collider2D[] cols = NoiseOnBreak ? Physics2D.OverlapCircleAll(thisTransform.position, NoiseRadius) : new Collider2D[0];

		foreach(Collider2D c in cols)
		{
			Person p = c.GetComponent<Person>();
			if(p != null)
			{
				p.Scare(Spookiness);
			}
		}

		if(Explosion != null)
		{
			GameObject ex = Instantiate (Explosion, thisTransform.position, Quaternion.identity) as GameObject;
			var rot = direction.x > 0 ? 0 : 1;
			ex.transform.Rotate(0, rot * 180, 0);
		}

		if(!string.IsNullOrEmpty(AudioEffectName))
		{
			AudioPlayer.PlayEffect(AudioEffectName);
		}

		Destroy (gameObject);
	}
}
