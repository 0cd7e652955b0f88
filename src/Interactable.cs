/*
 * Base for objects the player can use; Interact does nothing unless overridden.
 */
using UnityEngine;

public class Interactable : MonoBehaviour 
{
	public virtual void Interact ()
	{

	}
}
