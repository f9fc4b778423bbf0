/*
 * Each frame keeps the object at a fixed local x and z with no rotation, so it can only slide
 * along local y, clamped between 0.0115 and 0.147.
 */
using UnityEngine;

public class BellHitter : MonoBehaviour 
{
    private void Update()
    {
		// Just in case something went wrong, reset constraints.
		float localY = transform.localPosition.y;

		if(localY < 0.0115f)
		{
			localY = 0.0115f;
		}
		else if(localY > 0.147f)
		{
			localY = 0.147f;
		}

		Vector3 position = new Vector3(-0.00000002444286f, localY, 0.0007577849f);
		Quaternion rotation = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
		
		transform.localPosition = position;
        transform.localRotation = rotation;
    }
}
