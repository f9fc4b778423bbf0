using UnityEngine;

/// <summary>
/// Contains the constants for all event types related to the strongman station.
/// </summary>
public static class StrongmanEventTypes
{
	// Ids for Mini Game Objects
	// Only used for the Mini Game objects so we can set flags.
	public const string MINI_GAME_ID_STRONGMAN_WIN = "strongman.win";	
	/// <summary>
	/// Object ids use dotted lower case, unlike the other station ids.
	/// </summary>
	public const string MINI_GAME_ID_STRONGMAN_HAMMER = "strongman.hammer";
	
	/// <summary>
	/// Mini-game events for hammer hits and the game itself.
	/// </summary>
	public const string MINI_GAME_STRONGMAN_HIT = "MINI_GAME_STRONGMAN_HIT";
	public const string MINI_GAME_STRONGMAN = "MINI_GAME_STRONGMAN";
	
	/// <summary>
	/// Text differs from the constant names; senders must use these exact values.
	/// </summary>
	public const string BELL_RING = "StrongmanBellRing";
	public const string SPLORB_NAME = "leverTest";
	public const string MAGAZINE_SCANNED = "StrongmanMagazineScanned";
}
