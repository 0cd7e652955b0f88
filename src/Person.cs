/*
 * Simulates a wandering Person whose fear, added by Scare, drains over time. Update picks a new
 * random heading every two to seven seconds and moves State one level along Idle, Spooked, Scared,
 * Terrified by comparing ScareAmount with the thresholds, raising speed and showing a floating
 * label on each change. FixedUpdate sets the horizontal speed only while grounded. Each kill path
 * and AttachToTransform set State to Dead, which halts both loops.
 */
using UnityEngine;

public enum PersonState
{
	Idle, Spooked, Scared, Terrified, Dead
}

public class Person : MonoBehaviour 
{
	public float SpeedIncrease;

	public float ScareAmount;
	public float ScareState1Amount;
	public float ScareState2Amount;
	public float ScareState3Amount;
	public float ScareLimit;

	public PersonState State;

	public float Velocity;
	public float currVelocity;

	Rigidbody2D body;
	
	Vector3 velocity;

	float distanceToGround;

	Animator thisAnimator;
	Transform thisTransform;
	Collider2D thisCollider;

	float dir;
	float nextDirectionUpdate;

	Vector3 lastPos;

	public LayerMask groundLayer;
	public bool Grounded;

	Vector3 storeVel;

	void Awake()
	{
		body = GetComponent<Rigidbody2D>();
		thisAnimator = GetComponentInChildren<Animator>();
		thisTransform = GetComponent<Transform>();
		thisCollider = GetComponent<Collider2D>();

		currVelocity = Velocity;

		distanceToGround = thisCollider.bounds.extents.y;
	}

	void Update()
	{
        if (State == PersonState.Dead) return;

		Grounded = IsGrounded();

		if(nextDirectionUpdate < Time.time)
		{
			NewDirection();
		}
		
		UpdateState();
		DoState();

		if(ScareAmount > 0)
		{
			// Fear drains one unit per 15 seconds, so 0.5 empties in about 7.5 seconds; a small
			// negative overshoot is zeroed next frame.
			ScareAmount -= (Time.deltaTime / 15f);
		}
		else
		{
			ScareAmount = 0;
		}

		if(thisAnimator != null)
		{
			if(body.velocity.x != 0)
			{
				thisAnimator.SetBool("Walking", true);
			}
			else
			{
				thisAnimator.SetBool("Walking", false);
			}
		}
	}

	void FixedUpdate()
	{
        if (State == PersonState.Dead) return;

        // Airborne bodies may rotate and are not steered; grounded ones are held upright.
        if (!IsGrounded())
		{
			if(body.fixedAngle)
			{
				body.fixedAngle = false;
			}
			return;
		}
		else
		{
			if(!body.fixedAngle)
			{
				body.fixedAngle = true;
			}
		}

		var v = body.velocity;
		v.x = dir * currVelocity;
		body.velocity = v;

		lastPos = thisTransform.position;
	}

	public float Scare(float amt)
	{
		ScareAmount += amt;
		return ScareAmount;
	}

    void UpdateState()
    {
		PersonState oldState = State;

		// At most one level up per frame. Each level up adds SpeedIncrease and each level down
		// removes it, so currVelocity stays Velocity plus one increase per level.
		if(ScareAmount > ScareState1Amount && State == PersonState.Idle)
		{
			currVelocity += SpeedIncrease;
            State = PersonState.Spooked;
			AudioPlayer.PlayEffect("Spooked");
			NewDirection();
		}
		else if(ScareAmount > ScareState2Amount && State == PersonState.Spooked)
		{
			currVelocity += SpeedIncrease;
            State = PersonState.Scared;
			AudioPlayer.PlayEffect("Scared");
        }
		else if(ScareAmount > ScareState3Amount && State == PersonState.Scared)
		{
			currVelocity += SpeedIncrease;
            State = PersonState.Terrified;
			AudioPlayer.PlayEffect("Scared");
        }
		else if(ScareAmount > ScareLimit && State == PersonState.Terrified)
		{
			Debug.Log("Scared to death.");
        }

		if(ScareAmount < ScareState1Amount && State == PersonState.Spooked)
		{
			currVelocity -= SpeedIncrease;
			State = PersonState.Idle;
		}
		else if(ScareAmount < ScareState2Amount && State == PersonState.Scared)
		{
			currVelocity -= SpeedIncrease;
			State = PersonState.Spooked;
		}
		else if(ScareAmount < ScareState3Amount && State == PersonState.Terrified)
		{
			currVelocity -= SpeedIncrease;
			State = PersonState.Scared;
		}

		if(oldState != State)
		{
			AlertNewState();
		}
    }

	void AlertNewState()
	{
		Debug.Log (gameObject.name + " is now " + State);

		FloatyTextManager.MakeText(thisTransform.position + new Vector3(0, 2, 0), State.ToString());
	}

    void DoState()
    {
        switch(State)
        {
            case PersonState.Spooked:
                break;

            case PersonState.Scared:
                break;

            case PersonState.Terrified:
                break;

            case PersonState.Dead:
                break;
        }
    }

	void NewDirection()
	{
		// Integer Range excludes its upper bound: idle picks -1, 0 or 1 and may stand still, other
		// states pick only -1 or 1.
		if(State == PersonState.Idle)
		{
			dir = Random.Range(-1, 2);
		}
		else
		{
			dir = Random.Range(0, 2) * 2 - 1;
		}

		nextDirectionUpdate = Time.time + Random.Range(2f, 7f);
	}

	bool IsGrounded()
	{
		return thisCollider.IsTouchingLayers(groundLayer);
	}

	/// <summary>
	/// Flings the body along its heading with matching spin, then removes the animator and this
	/// component, leaving the body to physics.
	/// </summary>
	public void Kill()
	{
		State = PersonState.Dead;
		body.velocity = new Vector2(dir * currVelocity, 0);
		body.AddTorque(dir * currVelocity);
		body.fixedAngle = false;

		Destroy(thisAnimator);	
		Destroy(this);
	}

	/// <summary>
	/// Carries the Person 2.5 units above t as a kinematic, non-colliding child; Dead stops its own
	/// steering.
	/// </summary>
	public void AttachToTransform(Transform t)
	{
		body.isKinematic = true;
		body.velocity = Vector3.zero;
		thisCollider.enabled = false;
		
		thisTransform.SetParent(t);
		thisTransform.position = t.position + new Vector3(0, 2.5f, 0);

		State = PersonState.Dead;

		if(thisAnimator != null)
		{
			thisAnimator.SetBool("Walking", false);
		}
	}

	/// <summary>
	/// Reverses AttachToTransform: moves to the grandparent, so a parent is required, restores
	/// physics and throws the body with inheritVelocity plus 5 upward and spin of three times its x
	/// speed; child RotateWithVelocity components are disabled so facing stays fixed.
	/// </summary>
	public void Detach(Vector3 inheritVelocity)
	{
		body.isKinematic = false;
		thisCollider.enabled = true;
		body.fixedAngle = false;
		
		thisTransform.SetParent(thisTransform.parent.parent);

		body.angularVelocity = inheritVelocity.x * 3;
		body.velocity = inheritVelocity + new Vector3(0, 5, 0);

		var rotators = GetComponentsInChildren<RotateWithVelocity>();
		foreach (var rotator in rotators)
		{
			rotator.enabled = false;
		}
	}

	/// <summary>
	/// Launches with the given velocity and spin after restoring physics; unlike Kill() it keeps
	/// this component.
	/// </summary>
	public void Kill(Vector2 force)
	{
		body.isKinematic = false;
		thisCollider.enabled = true;
		body.fixedAngle = false;

		State = PersonState.Dead;

		body.angularVelocity = force.x * 3;
		body.velocity = force;

		var rotators = GetComponentsInChildren<RotateWithVelocity>();
		foreach (var rotator in rotators)
		{
			rotator.enabled = false;
		}

		if(thisAnimator != null)
		{
			thisAnimator.SetBool("Walking", false);
		}
	}
}
