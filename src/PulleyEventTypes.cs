using UnityEngine;

/// <summary>
/// Contains the constants for all event types related to the Pulley station.
/// </summary>
public static class PulleyEventTypes
{
	/// Used to identify the various mini-game object.
    public const string MINI_GAME_ID_PULLEY = "MINI_GAME_ID_PULLEY";
	
	// Event Types for Lifts
    public const string MINI_GAME_PULLEY_LIFT = "PulleyGameLift";
    /// <summary>
    /// Slider events carry the pulley position on the X and Z axes.
    /// </summary>
    public const string MINI_GAME_PULLEY_X_SLIDER = "PulleyGameXSlider";
    public const string MINI_GAME_PULLEY_Z_SLIDER = "PulleyGameZSlider";
	/// <summary>
	/// Event names for cart count, hook swap, object handling and train movement in the pulley
	/// mini-game.
	/// </summary>
	public const string MINI_GAME_PULLEY_CART_LOAD_COUNT = "PulleyGameCartLoadCount";
	public const string SWAP_TO_HEAVY_HOOK = "PulleySwapToHeavyHook";
	public const string ADD_OBJECT = "PulleyAddObject";
	public const string RELEASE_OBJECT = "PulleyReleaseObject";
    public const string MOVE_TRAIN = "PulleyMoveTrain";
	/// <summary>
	/// Moves between the bottom, middle and top levels; there is no direct bottom to middle event
	/// or middle to top event.
	/// </summary>
	public const string BOTTOM_TO_TOP = "PulleyBottomToTop";
	public const string MID_TO_BOTTOM = "PulleyMidToBottom";
	public const string TOP_TO_BOTTOM = "PulleyTopToBottom";
	public const string TOP_TO_MID = "PulleyTopToMid";
	public const string MOVE_AWAY = "PulleyMoveAway";
	public const string MOVE_FORWARD = "PulleyMoveForward";
	
    // Event Types for Station
    public const string MAGAZINE_SCANNED = "PulleyMagazineScanned";
	/// <summary>
	/// Station items the pulley station awards or checks.
	/// </summary>
	public const string ROPE_OBTAINED = "PulleyHoistingRope";
	public const string GEARS = "PulleyGears";
	
	// Remove Listeners (Exit Station)
	public const string REMOVE_LISTENERS = "PulleyRemoveListeners";
}
