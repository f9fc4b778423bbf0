/*
 * Marks each waypoint with an icon in the editor; Spline collects these components.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour 
{	
    void OnDrawGizmos () 
    {
            Gizmos.DrawIcon (transform.position, "Waypoint.tif");
    }
}
