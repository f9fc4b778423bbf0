/*
 * Splorb event-name constants. SPLORB_EARNED's value matches its own name, while the others carry
 * a Splorb prefix.
 */
using UnityEngine;

public static class SplorbEvent
{
	public const string SPLORB_EARNED = "SPLORB_EARNED";
	public const string ITEM_SCANNED = "SplorbItemScanned";
	public const string CHEAT_ENABLED = "SplorbAllItemsCheat";
	public const string ALL_SPLORB_COUNTS = "SplorbAllCounts";
	public const string FAILED_SPLORBING = "SplorbFailed";
}
