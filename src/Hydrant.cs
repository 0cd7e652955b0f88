/*
 * Toggles its targets and its animator flag when used; switching on also kills every Person inside
 * its collider's bounds, recorded once in Awake, pushing each away from the hydrant with an equal
 * upward kick.
 */
using UnityEngine;

public class Hydrant : Interactable
{
	public bool On = true;

	public SpookyObject[] Targets;

	public float force;

	Transform thisTransform;

	Animator animator;

	Vector2 bottomLeft;
	Vector2 topRight;

	void Awake ()
	{
		thisTransform = transform;

		animator = GetComponent<Animator>();

		Collider2D col = GetComponent<Collider2D>();

		bottomLeft = col.bounds.min;
		topRight = col.bounds.max;
	}

	void Update ()
	{

	}

	public override void Interact ()
	{
		On = !On;
		SetOn();
	}

	void SetOn ()
	{
		animator.SetBool ("On", On);

		if(On)
		{
			foreach (var item in Targets) {
				item.Activate();
			}
		}
		else
		{
			foreach(var item in Targets)
			{
				item.Deactivate();
			}
		}

		if (On)
		{
			Collider2D[] cols = Physics2D.OverlapAreaAll(bottomLeft, topRight);
			foreach (Collider2D c in cols)
			{
				Person p = c.GetComponent<Person>();
				if(p != null)
				{
					// Example: force 10 with a Person directly to the right gives (10, 10).
					Vector2 forceVec = (c.transform.position - transform.position).normalized * force;
					forceVec.y += force;
					p.Kill(forceVec);
				}
			}
		}
	}
}
