/*
 * Keeps this object at Offset from the object tagged Player, found once in Awake and followed
 * every frame.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour 
{
	public Vector3 Offset;

	public Transform playerTransform;

	Transform thisTransform;

	void Awake()
	{
		thisTransform = transform;
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
	}

	void Update()
	{
		thisTransform.position = playerTransform.position + Offset;
	}
}
