/*
 * In the editor, rebuilds the spline from this object's waypoints on every gizmo draw and places
 * five icons per segment.
 */
using UnityEngine;

public class PathGizmos : MonoBehaviour 
{	
	Spline spline;
	
	
    void OnDrawGizmos () 
    {	
		spline = new Spline(gameObject);
		int segments = spline.numPoints - 2;
		if(segments <= 0)
			return;
        float icons = 5 * segments;
		float step = 1.0f / icons;
		for(float i = 0.0f; i < 1.0f; i += step)
			Gizmos.DrawIcon (spline.GetPosition(i), "WaypointHeading.tif");
	}
}
