/*
 * Activate turns the light on in the animator and adds Spookiness to the fear of every Person
 * inside its collider's bounds, recorded once in Awake; Deactivate only turns it off.
 */
using UnityEngine;

public class SpookyLight : SpookyObject 
{
	Animator anim;
	Collider2D col;

	bool on;

	Vector2 bottomLeft;
	Vector2 topRight;

	void Awake()
	{
		anim = GetComponent<Animator>();
		col = GetComponent<Collider2D>();

		bottomLeft = col.bounds.min;
		topRight = col.bounds.max;
	}

	public override void Activate ()
	{
		anim.SetBool("On", true);
		on = true;

		DoScare();
	}

	public override void Deactivate ()
	{
		anim.SetBool("On", false);
		on = false;
	}

	void DoScare()
	{
		Collider2D[] cols = Physics2D.OverlapAreaAll(bottomLeft, topRight);

		foreach(Collider2D c in cols)
		{
			Person p = c.GetComponent<Person>();
			if(p != null)
			{
				p.Scare(Spookiness);
			}
		}
	}
}
