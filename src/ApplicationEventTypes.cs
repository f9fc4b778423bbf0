public static class ApplicationEventTypes 
{
	/// <summary>
	/// Event name for a scene that is about to unload.
	/// </summary>
	public const string SCENE_UNLOADING = "P429SceneUnload";  
	
	//Invalid Swipe Event Type
	public const string INVALID_SWIPE = "INVALID_SWIPE";
}
