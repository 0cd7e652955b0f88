/*
 * Toggles when used, sets the animator's On flag to match, and activates or deactivates each
 * target accordingly.
 */
using UnityEngine;

public class LightSwitch : Interactable 
{
	public bool On = true;

	public SpookyObject[] Targets;

	Animator animator;

	void Awake ()
	{
		animator = GetComponent<Animator>();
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
	}
}
