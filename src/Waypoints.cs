public enum Waypoints
{
	/// <summary>
	/// Rocket ride path segments, matched against a Zone 2 order index plus one. LITTLERED leads to
	/// (6, 6) at index 1 and GEM_MINE to (2, 11) at index 2, the start of the Orange path.
	/// ROCKET_TAKEOFF leads to (6, 7) at index 26, the goal while the stations are run, and
	/// ROCKET_CURRENT_LEVEL follows once the whole order is done.
	/// </summary>
	LITTLERED = 2,
	GEM_MINE = 3,
	ROCKET_TAKEOFF = 27,
	ROCKET_CURRENT_LEVEL = 28
}
