public enum AchievementIdsRocketRide
{
	/// <summary>
	/// Quest 6 ids of the rocket ride diagrams: rocketLever 1, rocketPlane 2, rocketScrew 3,
	/// rocketWheel 4 and rocketPulley 5.
	/// </summary>
	LEVER = 1,
	INCLINED = 2,
	SCREW = 3,
	WHEEL_AXLE = 4,
	PULLEY = 5
}
