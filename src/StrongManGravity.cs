/*
 * Sets global physics gravity to 8 downward when this starts.
 */
using UnityEngine;

public class StrongManGravity : MonoBehaviour 
{
	private void Start()
	{
		Physics.gravity = new Vector3(0.0f, -8.0f, 0.0f);	
	}
}
