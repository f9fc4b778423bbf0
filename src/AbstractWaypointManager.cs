/*
 * Base for the scene's waypoint manager. WaypointUtil finds it on the WaypointManager object to
 * read the current start and end waypoint indexes.
 */
using UnityEngine;

public abstract class AbstractWaypointManager : MonoBehaviour {
	protected abstract void DisplayCurrentPath();
	
	protected abstract void IsWaypointComplete();
	
	protected abstract void OnAchievementComplete(AchievementRequest pAchievement);
	
	protected abstract void OnWaypointReached();
	
	protected abstract void SetWaypointOrder();
	
	public abstract void GetCurrentWaypoint(out int pStartIndex, out int pEndIndex);
}
