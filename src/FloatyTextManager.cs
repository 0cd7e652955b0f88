/*
 * Spawns floating labels through a static call: Awake stores the prefab and this transform, and
 * MakeText clones the prefab under this transform and starts it floating from the given world
 * point.
 */
using UnityEngine;

public class FloatyTextManager : MonoBehaviour 
{
	public GameObject FloatyTextUI;

	static GameObject floatyText;
	static Transform thisTransform;

	void Awake()
	{
		floatyText = FloatyTextUI;
		thisTransform = transform;
	}

	void Update()
	{

	}

	public static void MakeText (Vector3 worldPos, string text)
	{
		var newText = Instantiate<GameObject>(floatyText);
        
		newText.transform.SetParent(thisTransform, true);

		FloatyText objText = newText.GetComponent<FloatyText>();
		objText.Init(worldPos, text, true);
	}
}
