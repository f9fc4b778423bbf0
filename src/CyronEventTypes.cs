/*
 * Groups string constants for the Cyron station. Every value is prefixed with "Cyron", so each
 * differs from the values in the other event-type classes.
 */
using UnityEngine;

/// <summary>
/// Contains the constants for all event types related to the Cyron station.
/// </summary>
public static class CyronEventTypes
{
	/// <summary>
	/// These 0_4 and 0_5 names map to values spelled out as PointFour and PointFive.
	/// </summary>
	public const string OBJECTIVE_0_4_COMPLETE = "CyronObjectivePointFourComplete";
	public const string OBJECTIVE_0_5_COMPLETE = "CyronObjectivePointFiveComplete";
    public const string OBJECTIVE_01_COMPLETE = "CyronObjective01Complete";
    public const string OBJECTIVE_02_COMPLETE = "CyronObjective02Complete";
	public const string ACTIVATE_STATION = "CyronActivateStation";
    public const string WAYPOINT_COMPLETE = "CyronWaypointComplete";
    public const string RACU_IDLE = "CyronRacuIdle";
    public const string RACU_POINTS = "CyronRacuPoints";
    public const string RACU_INTRO = "CyronRacuIntro";
    public const string RACU_TALK = "CyronRacuTalk";
    public const string RACU_THUMBSUP = "CyronRacuThumbsUp";
    /// <summary>
    /// The value ends in Visible rather than Points, so anything matching on the string needs the
    /// value, not the name.
    /// </summary>
    public const string LYRIA_POINTS = "CyronLyriaVisible";
    public const string STATION_EXITED = "CyronStationExit";
    /// <summary>
    /// Its value differs from the RemoveListeners values in the other event-type classes.
    /// </summary>
    public const string REMOVE_LISTENERS = "CyronRemoveListeners";
}
