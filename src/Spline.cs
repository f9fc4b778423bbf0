/*
 * Builds a Catmull-Rom curve through Waypoint children sorted by name, copying their positions at
 * construction, so later moves need a new Spline.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spline
{
	Component[] waypoints;
	ArrayList positions;
	
    public Spline(GameObject path_object) 
    {
		positions = new ArrayList();
        
        List<Component> waypointsList = new List<Component>(path_object.GetComponentsInChildren<Waypoint>());
        // Plain string comparison, so "Waypoint10" sorts before "Waypoint2".
        waypointsList.Sort(delegate(Component a, Component b) { return a.name.CompareTo(b.name); });
        waypoints = waypointsList.ToArray();
		
        foreach(Waypoint current in waypoints)
            positions.Add(current.transform.position);
	}
	
	public int numPoints 
    { 
        get { return positions.Count; } 
    }

	public Vector3 GetPoint(int n)
    { 
        return (Vector3)positions[n]; 
    }
    
    public Vector3 GetPosition(float spline_t)
	{
		// Each segment spans 1/(numPoints-2) of t, so at least three points are needed; with 6
		// points min is 0.25, and t=0.6 gives p=2, op=0.4, blending points 1 to 4.
		float min = 1.0f / (numPoints - 2);
		int p = (int)(Mathf.Abs(spline_t) / min);
        
		// Clamping repeats end points, so p=0 uses point 0 as both p0 and p1.
		int p0 = Mathf.Clamp(p - 1, 0, numPoints - 1);
		int p1 = Mathf.Clamp(p, 0, numPoints - 1);
		int p2 = Mathf.Clamp(p + 1, 0, numPoints - 1);
		int p3 = Mathf.Clamp(p + 2, 0, numPoints - 1);
        
		float op = (spline_t - min * p) / min;
		float opS = op * op;
		float opC = opS * op;
		
		// Catmull-Rom weights; at op=0 they are 0, 1, 0, 0, so the curve passes through point p1.
		float a = 0.5f * (-opC + 2.0f * opS - op);
		float b = 0.5f * (3.0f * opC - 5.0f * opS + 2.0f);
		float c = 0.5f * (-3.0f * opC + 4.0f * opS + op);
		float d = 0.5f * (opC - opS);
		
		return (GetPoint(p0) * a + GetPoint(p1) * b + GetPoint(p2) * c + GetPoint(p3) * d);
	}
}
