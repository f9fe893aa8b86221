/*
 * Removes its own GameObject from the scene when Dis runs.
 */
using UnityEngine;

public class destroythis : MonoBehaviour {

	void Dis()
	{
		Destroy (gameObject);
	}
}
