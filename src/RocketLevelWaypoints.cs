public enum RocketLevelWaypoints
{
	/// <summary>
	/// Stations inside the rocket, numbered by the ids their triggers send with
	/// "RocketRideStationComplete": lever 0, wheel and axle 1, pulley 2, screw 3, ramp 4. END
	/// follows the last station and STATION_WAYPOINTS is the count.
	/// </summary>
	LEVER = 0,
	INCLINE = 4,
	SCREW = 3,
	WHEELAXLE = 1,
	PULLEY = 2,
	END = 5,
	STATION_WAYPOINTS = 6
}
