/*
 * Holds the current start and end waypoint indexes in static fields, so they outlive scene loads
 * and component instances. Initialize creates one persistent WaypointData object and sets both
 * indexes to -1, but only on its first run.
 */
using UnityEngine;

public class WaypointData : MonoBehaviour
{

	private static GameObject m_Container;

	private static int m_StartingWaypointIndex;
	public static int StartIndex
	{
		get { return m_StartingWaypointIndex; }
		set { m_StartingWaypointIndex = value; }
	}
	
	private static int m_EndingWaypointIndex;
	public static int EndIndex
	{
		get { return m_EndingWaypointIndex; }
		set { m_EndingWaypointIndex = value; }
	}
	
	public static void Initialize()
	{
		// Later calls return here and leave the stored indexes untouched.
		if (m_Container!=null)
		{
			return;
		}
		
		m_Container = new GameObject("WaypointData");
		m_Container.AddComponent("WaypointData");
		
		m_StartingWaypointIndex = -1;
		m_EndingWaypointIndex = -1;
		DontDestroyOnLoad(m_Container);
	}
	
	
	public static void SetBothIndexes(int pStartIndex, int pEndIndex)
	{
		m_StartingWaypointIndex = pStartIndex;
		m_EndingWaypointIndex = pEndIndex;
	}
	
	public static void GetBothIndexes(out int pStartIndex, out int pEndIndex)
	{
		pStartIndex = m_StartingWaypointIndex;
		pEndIndex = m_EndingWaypointIndex;
	}
}
