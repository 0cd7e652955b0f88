/*
 * A component whose Start and Update are empty, so it has no behaviour.
 */
using UnityEngine;

public class Shatters : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
