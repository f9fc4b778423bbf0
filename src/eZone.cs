/// <summary>
/// Quest ids of the zones, as the achievement service stores them.
/// </summary>
public static class eZone
{
	/// <summary>
	/// The Cyron tutorial; its waypoint achievements are quest 0.
	/// </summary>
	public const int WORLD_SPLORE = 0;
}
