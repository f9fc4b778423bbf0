/**
 * Listener notified by the External Interface when Javascript sends an event.
 */
public delegate void ExternalEventListener(string p_evt, string[] p_data);
