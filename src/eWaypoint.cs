/// <summary>
/// The Cyron waypoint ids. The stations report them with "CyronWaypointComplete", and
/// CyronWaypointManager counts from one to six.
/// </summary>
public static class eWaypoint
{
	public const int CYRON_WAYPOINT_ONE = 1;
	public const int CYRON_WAYPOINT_TWO = 2;
	public const int CYRON_WAYPOINT_THREE = 3;
	public const int CYRON_WAYPOINT_FOUR = 4;
	public const int CYRON_WAYPOINT_FIVE = 5;
	public const int CYRON_WAYPOINT_SIX = 6;
}
