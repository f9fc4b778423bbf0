using UnityEngine;

/// <summary>
/// Contains the constants for all event types related to the color chooser.
/// </summary>
public static class ColorChooserEventTypes
{
	/// Used to identify the various mini-game object.
    public const string MINI_GAME_ID_COLOR_CHOOSER = "MINI_GAME_ID_COLOR_CHOOSER";
}
