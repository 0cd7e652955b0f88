/*
 * Pushes the board when the player bumps it and gives rides to Persons. A player hit drives the
 * board away from the contact point and stores that speed; the first Person touched is attached
 * and the board holds that speed each physics step; hitting a Breakable throws the rider off. The
 * board swaps layers when moving right faster than 0.25.
 */
using UnityEngine;
using System.Collections;

public class Skateboard : MonoBehaviour 
{
	int LayerStill;
	int LayerMoving;

	Rigidbody2D thisBody;
	Transform thisTransform;

	bool Moving;

	bool Attached;

	Vector3 pushVelocity;

	Person attachedPerson;

	void Start () 
	{
		LayerStill = LayerMask.NameToLayer("Objects"); 
		LayerMoving = LayerMask.NameToLayer("PersonObjects");		

		thisBody = GetComponent<Rigidbody2D>();
		thisTransform = transform;
	}
	
	void Update () 
	{
		var oldMoving = Moving;
		if(thisBody.velocity.x > 0.25f)
		{
			Moving = true;
		}
		else
		{
			Moving = false;
		}

		if(Moving != oldMoving)
		{
			if(Moving)
			{
				gameObject.layer = LayerMoving;
			}
			else
			{
				gameObject.layer = LayerStill;
			}
		}
	}

	void FixedUpdate()
	{
		if(Attached)
		{
			var vel = thisBody.velocity;
			vel.x = pushVelocity.x;
			thisBody.velocity = vel;
		}
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		PlayerController player = collision.gameObject.GetComponent<PlayerController>();
		if(player != null)
		{
			// Example: a board 1 unit right of the contact gets a push of 5 to the right; vertical
			// speed is kept.
			var vel = (thisBody.position - collision.contacts[0].point) * 5;
			vel.y = thisBody.velocity.y;
			thisBody.velocity = vel;
			pushVelocity = thisBody.velocity;
		}
		else
		{
			Person person = collision.gameObject.GetComponent<Person>();
			if(person != null && attachedPerson == null)
			{
				attachedPerson = person;
				person.AttachToTransform(thisTransform);
				Attached = true;
			}
			else
			{
				Breakable breakable = collision.gameObject.GetComponent<Breakable>();
				if(breakable != null && attachedPerson != null)
				{
					attachedPerson.Detach(pushVelocity);
					attachedPerson = null;
					Attached = false;
					StartCoroutine(FixVelocity());
				}
			}
		}
	}

	IEnumerator FixVelocity()
	{
		yield return new WaitForEndOfFrame();
		var v = thisBody.velocity;
		v.x = pushVelocity.x;
		thisBody.velocity = v;
	}
}
