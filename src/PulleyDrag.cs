/*
 * While the left mouse button is held, draws a debug line from a camera ray to its hit within 50
 * units; clicking this object makes its rigidbody non-kinematic.
 */
using UnityEngine;

public class PulleyDrag : MonoBehaviour
{

    private void Update()
    {
		if(Input.GetMouseButton(0)) 
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 50f))
            {
				Debug.DrawLine(ray.origin, hit.point);
            }
        }

    }

    private void OnMouseDown()
    {
        Debug.Log("OnMouseDown");
        gameObject.rigidbody.isKinematic = false;
    }
}
