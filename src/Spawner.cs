using UnityEngine;

public class Spawner : MonoBehaviour 
{
	public GameObject Spawn;

	void Start () 
	{
		// Creates one unrotated instance at the spawner's position.
		Instantiate(Spawn, transform.position, Quaternion.identity);
	}
}
