/*
 * Two string event names, for a card swipe and an unknown card.
 */
using UnityEngine;

public static class RfidReaderEventTypes
{
	public const string RFID_CARD_SWIPED = "RfidCardSwiped";
    public const string RFID_CARD_UNKNOWN = "RfidCardUnknown";
}
