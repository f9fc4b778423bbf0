using UnityEngine;

/// <summary>
/// Contains the constants for all event types related to the RC Car station.
/// </summary>
public static class RcCarEventTypes
{
    //Ids for Mini Game Objects
    //Only used for the Mini Game Object so we we can get the proper towers.
    public const string MINI_GAME_ID_RC_CAR = "MINI_GAME_ID_RC_CAR";
    /// <summary>
    /// Ids name the mini-game objects so the matching towers can be found.
    /// </summary>
    public const string MINI_GAME_ID_RC_CAR_RAMP = "MINI_GAME_ID_RC_CAR_RAMP";
	
    /// <summary>
    /// Ramp and launch events for the RC car mini-game.
    /// </summary>
    public const string ACTIVATE_RAMP_POWER = "RcCarActivateRampPower";
	public const string MINI_GAME_RC_CAR_LAUNCH = "RcCarLaunch";
    public const string MINI_GAME_RC_CAR_X_SLIDER = "RcCarGameXSlider";
    public const string MINI_GAME_RC_CAR_Y_SLIDER = "RcCarGameYSlider";
    public const string ACTIVE_RAMP = "RcCarActiveRamp";
	public const string BALLOON_POPPED = "RcCarBalloonPop";
    /// <summary>
    /// Car lifecycle events; SPAWN_CAR and DESTROY_CAR are paired.
    /// </summary>
    public const string DESTROY_CAR = "RcCarDestroyCar";
    public const string REMOVE_LISTENERS = "RcCarRemoveListeners";
    public const string SPAWN_CAR = "RcCarSpawnCar";
    /// <summary>
    /// The text differs from the constant name and must match what senders use.
    /// </summary>
    public const string MAGAZINE_SCANNED = "RcCar101UsesScanned";
    public const string GEAR = "RcCarGear";
}
