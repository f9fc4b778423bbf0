/*
 * Lets the player drag this object with the left mouse button while keeping its starting screen
 * depth, so it slides in the camera's view plane.
 */
using UnityEngine;
using System.Collections;


public class MouseMoveableObject : MonoBehaviour 
{
	#region Unity Defaults
	
	void Start() 
	{
	}
	
	void Update() 
	{
	}
	
	IEnumerator OnMouseDown()
	{
		Debug.Log( "" );
		Vector3 screenSpace = Camera.main.WorldToScreenPoint( transform.position );
	
		// The offset keeps the grabbed point under the cursor, so the object does not jump on the
		// first frame.
		Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, screenSpace.z ) );

		while( Input.GetMouseButton( 0 ) )
		{
			Vector3 curScreenSpace = new Vector3( Input.mousePosition.x, Input.mousePosition.y, screenSpace.z );
			
			Vector3 curPosition = Camera.main.ScreenToWorldPoint( curScreenSpace ) + offset;

			transform.position = curPosition;
			// Waits one frame per step; the loop ends on the first frame the button is up.
			yield return null;
		}
	}
	
	#endregion
}
