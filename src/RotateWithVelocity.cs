/*
 * Flips this transform 180 degrees about Y while body moves right, back while left; standing still
 * keeps the facing.
 */
using UnityEngine;

public class RotateWithVelocity : MonoBehaviour 
{
	public Rigidbody2D body;

	Transform thisTransform;

	void Awake()
	{
		thisTransform = transform;
	}

	void Update()
	{
		if(body.velocity.x != 0)
		{
			var dir = body.velocity.x > 0 ? 1 : 0;
			thisTransform.localEulerAngles = new Vector3(0, dir * 180, 0);
		}
	}
}
