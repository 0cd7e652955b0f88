/*
 * Hides its GameObject, and so its children, as soon as it wakes.
 */
using UnityEngine;

public class DeactivateOnAwake : MonoBehaviour 
{
	void Awake()
	{
		gameObject.SetActive(false);
	}
}
