using UnityEngine;

public class PathGizmos : MonoBehaviour 
{	
	Spline spline;
	
	
    void OnDrawGizmos () 
    {	
		spline = new Spline(gameObject);
		int p = spline.numPoints - 2;
		if(p <= 0)
			return;
        // Draws five icons per segment: six waypoints give 4 segments and about 20 icons.
        float inc = 5 * p;
		float auto = 1.0f / inc;
		for(float i = 0.0f; i < 1.0f; i += auto)
			Gizmos.DrawIcon (spline.GetPosition(i), "WaypointHeading.tif");
	}
}
