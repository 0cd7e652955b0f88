/*
 * On Start, applies the set sorting layer name and order to this object's Renderer.
 */
using UnityEngine;

public class SetRendererLayer : MonoBehaviour 
{
	public string sortingLayerName;
	public int sortingLayerOrder;

	void Start () 
	{
		var rend = GetComponent<Renderer>();
		rend.sortingLayerName = sortingLayerName;
		rend.sortingOrder = sortingLayerOrder;
	}
}
