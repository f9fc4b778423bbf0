using UnityEngine;

/// <summary>
/// Contains the constants for all event types related to the Water Shoot station.
/// </summary>
public static class WaterShootEventTypes
{
	// Mini Game IDs
	public const string MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR = "MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR";
	/// <summary>
	/// Ids for the vertical and horizontal adjusters and the cannon.
	/// </summary>
	public const string MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR = "MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR";
	public const string MINI_GAME_ID_WATER_SHOOT_CANNON = "MINI_GAME_ID_WATER_SHOOT_CANNON";
	
	// Water shooting event
    public const string MINI_GAME_WATER_SHOOT_FIRE = "WaterShootFire";
	/// <summary>
	/// Adjuster events are named after page button clicks.
	/// </summary>
	public const string MINI_GAME_WATER_TOP_ADJUSTER = "WaterShootTopBtnClick";
	public const string MINI_GAME_WATER_BOTTOM_ADJUSTER = "WaterShootBottomBtnClick";
	
	// Cannon move events
	public const string GREEN_CANNON_MOVED = "GREEN_CANNON_MOVED";
	/// <summary>
	/// One move event per cannon color.
	/// </summary>
	public const string PURPLE_CANNON_MOVED = "PURPLE_CANNON_MOVED";
	public const string RED_CANNON_MOVED = "RED_CANNON_MOVED";
	
	// Station compete-related events
	public const string NOTE_SCANNED = "WaterShootNoteScanned";
	/// <summary>
	/// Items checked at the end of the water shoot station.
	/// </summary>
	public const string GEAR = "WaterShootGear";
}
