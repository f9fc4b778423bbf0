/*
 * Holds the event names raised through Messenger on connect, disconnect and ready.
 */
using UnityEngine;

public class NukontrollerEventType {
	public const string NUKONTROLLER_CONNECTED = "NUKONTROLLER_CONNECTED";
	public const string NUKONTROLLER_DISCONNECTED = "NUKONTROLLER_DISCONNECTED";
	public const string NUKONTROLLER_READY = "NUKONTROLLER_READY";
}
