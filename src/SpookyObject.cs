/*
 * Base for switchable targets with a Spookiness value; both methods do nothing unless overridden.
 */
using UnityEngine;

public class SpookyObject : MonoBehaviour 
{
	public float Spookiness;

	public virtual void Activate()
	{

	}

	public virtual void Deactivate()
	{
		
	}
}
