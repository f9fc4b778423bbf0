using UnityEngine;

/// <summary>
/// Contains the constants for all event types related to the Rocket Ride station.
/// </summary>
public static class RocketRideEventTypes
{
	// Mini Game IDs
	public const string MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT = "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT";
	/// <summary>
	/// Ids marking the rocket ride objects as splorb spot, activator or inactive.
	/// </summary>
	public const string MINI_GAME_ID_ROCKET_RIDE_ACTIVATOR = "MINI_GAME_ID_ROCKET_RIDE_ACTIVATOR";
	public const string MINI_GAME_ID_ROCKET_RIDE_INACTIVE = "MINI_GAME_ID_ROCKET_RIDE_INACTIVE";
	
	// Start Game Event
	public const string MINI_GAME_START_ROCKET_RIDE = "RocketRideStart";
	
	// Splorb-related events
	public const string SPLORB_LEVER_FULCRUM = "RocketRideSplorbLeverFulcrum";
	/// <summary>
	/// One event per splorb type, matching the SplorbTypes members other than NONE.
	/// </summary>
	public const string SPLORB_PULLEY = "RocketRideSplorbPulley";
	public const string SPLORB_RAMP = "RocketRideSplorbRamp";
	public const string SPLORB_SCREW = "RocketRideSplorbScrew";
	public const string SPLORB_WHEEL_AXLE = "RocketRideSplorbWheelAxle";
	
	// Station complete-related events
	public const string MAGAZINE_SCANNED = "RocketRideMagazineScanned";
	/// <summary>
	/// Station end events; REMOVE_LISTENERS detaches handlers.
	/// </summary>
	public const string STATION_COMPLETE = "RocketRideStationComplete";
	public const string REMOVE_LISTENERS = "RocketRideRemoveListeners";
}
