/// <summary>
/// String constants for main GUI events: three button-click events, disable and enable events for
/// all buttons or for one, three button-type identifiers, and a remove-listeners key. Click events
/// and button types have separate values, for example MainGuiLookClicked versus MainGuiLookButton.
/// </summary>
public static class MainGuiEventTypes 
{
	//Button Up Events
	public const string LOOK_BUTTON_CLICK = "MainGuiLookClicked";
	public const string OSIT_BUTTON_CLICK = "MainGuiOsitClicked";
	public const string WALK_BUTTON_CLICK = "MainGuiWalkClicked";
	
	//Disable Button Events
	public const string DISABLE_ALL_BUTTONS = "MainGuiDisableButtons";
	public const string DISABLE_BUTTON = "MainGuiDisableButton";

	//Enable Button Events
	public const string ENABLE_ALL_BUTTONS = "MainGuiEnableButtons";
	public const string ENABLE_BUTTON = "MainGuiEnableButton";

	//Button Types
	public const string LOOK_BUTTON = "MainGuiLookButton";
	public const string OSIT_BUTTON = "MainGuiOSITButton";
	public const string WALK_BUTTON = "MainGuiWalkButton";

    //Remove Listeners
    public const string REMOVE_LISTENERS = "MainGuiRemoveListeners";
}
