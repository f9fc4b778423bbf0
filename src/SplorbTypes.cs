/// <summary>
/// Five types plus NONE, which is last. The default is LEVER_FULCRUM.
/// </summary>
public enum SplorbTypes
{
	LEVER_FULCRUM,
	INCLINE,
	SCREW,
	PULLEY,
	WHEEL_AXLE,
	NONE
}
