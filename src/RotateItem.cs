/*
 * Spins the object about its local up axis at 50 degrees per second.
 */
using UnityEngine;

public class RotateItem : MonoBehaviour 
{
	#region Unity Defaults
	
	void Update () 
	{
		transform.Rotate( Vector3.up * Time.deltaTime * 50 );
	}
	
	#endregion
}
