using UnityEngine;

/**
 * Use this class to communicate Javascript and Unity. 
 */
public class ExternalInterface : MonoBehaviour {
	
	//javascript functions
	private const string CALLFLASHFUNCTION = "$.u3dobject.callFlashFunction";				
	private const string CALLCOMPLETED = "$.u3dobject.callCompleted";
	private const string CALLLOADPROGRESS = "$.u3dobject.callLoadProgress";
	
	//singleton instance
    #region Public Static Variables	
	private static GameObject container;
	//entry point to Javascript
	public static string flashID;
    #endregion Public Static Variables
	
	//external event listeners
	private static event ExternalEventListener eventListener;
	
	//===========================================================
	// Public Static Methods
	//===========================================================
	
	/**
	 * Attaches an external listener to the External Interface.
	 */
	public static void AddListener(ExternalEventListener p_listener) {
		if(eventListener == null)
			eventListener = p_listener;
		else
			eventListener += p_listener;
	}
	
	/**
	 * Removes an external listener from the External Interface.
	 */
	public static void RemoveListener(ExternalEventListener p_listener) {
		if(eventListener == null)
			return;
		else
			eventListener -= p_listener;
	}
	
	/**
	 * Sends a script to Flash to execute. 
	 */
	public static void DispatchFlashEvent(string p_flashID, string p_evt, params object[] p_params) {
		// The call is built as one text of the form evt(a,b,c); each parameter is written with
		// ToString and nothing is quoted or escaped, so strings with commas or brackets change the
		// call. With params 1 and 2 and event "go", the text is "go(1,2)".
		string call = "";
		//we build an eval method that will allow us to call the desired function in the external interface and
		//pass it an event and its parameters. At this point we don't check what the external interface is trying to
		//execute. It is in charge to return the right answer and it will only be tested on the Unity side.
		call += p_evt+"("; 
		//arguments
		if(p_params != null && p_params.Length > 0) {
			// A null element in p_params would throw here, since ToString is called directly.
			for(int i = 0; i < p_params.Length; i++) {
				call += p_params[i].ToString()+",";
			}
			// Drops only the trailing comma added after the last parameter; empty or null params
			// skip this and give "evt()".
			call = call.Remove(call.LastIndexOf(","), 1);
		}
		call += ")";
		
		Application.ExternalCall(CALLFLASHFUNCTION, p_flashID, call);
	}
	
	/**
	 * Sends a script to Flash to execute. 
	 */
	public static void DispatchFlashEvent(string p_evt, params object[] p_params) {
		// Without a stored id nothing is sent; the warning text names LoadProgress although this
		// is DispatchFlashEvent.
		if (string.IsNullOrEmpty(flashID))
		{
			Debug.LogWarning("ExternalInterface: LoadProgress(float p_progress) - You have not initialized the External Interface with a valid flash identifier. Call LoadComplete(string p_flashId) instead.");
			return;
		}
		
		DispatchFlashEvent(flashID, p_evt, p_params);
	}
	
	/**
	 * Updates the Flash loader progressbar according to the loading state.
	 * 
	 * flashID is the Flash attribute automatically injected into the page upon loading.
	 */
	public static void LoadProgress(string p_flashID, float p_progress) {
		//we must make sure we are between zero and one, otherwise it may crash the browser
		p_progress = Mathf.Clamp(p_progress, 0, 1);
			
		// Replacing the comma keeps the number readable by Javascript when the current culture
		// writes decimals with a comma, for example "0,5" becomes "0.5".
		Application.ExternalCall(CALLLOADPROGRESS, p_flashID, p_progress.ToString().Replace(',', '.'));
	}
	
	/**
	 * Updates the Flash loader progressbar according to the loading state.
	 */
	public static void LoadProgress(float p_progress) {
		// Needs Initialize(string) first; otherwise the progress update is dropped with only a
		// warning.
		if (string.IsNullOrEmpty(flashID))
		{
			Debug.LogWarning("ExternalInterface: LoadProgress(float p_progress) - You have not initialized the External Interface with a valid flash identifier. Call LoadComplete(string p_flashId) instead.");
			return;
		}
		 
		LoadProgress(flashID, p_progress);
	}
	
	/**
	 * Call once the game is fully loaded. This will execute a "game complete" process in the Flash loader.
	 */
	public static void LoadComplete(string p_flashID) {
		Application.ExternalCall(CALLCOMPLETED, p_flashID);
	}
	
	/**+
	 * Call once the game is fully loaded. This will execute a "game complete" process in the Flash loader.
	 */
	public static void LoadComplete() {
		// Same rule as LoadProgress: without a stored id the completion call is dropped.
		if (string.IsNullOrEmpty(flashID))
		{
			Debug.LogWarning("ExternalInterface: LoadComplete() - You have not initialized the External Interface with a valid flash identifier. Call LoadComplete(string p_flashId) instead.");
			return;
		}
		
		LoadComplete(flashID);
	}
	
	/**
	 * Initializes the External Interface with an unknown flash identifier.
	 */
	public static void Initialize() {
		// Only one container is ever created; later calls leave existing listeners in place.
		if(container != null)
			return;
		
		//clear callbacks
		eventListener = null;
		
		//create container
		container = new GameObject("ExternalInterface");
		// The object is named ExternalInterface so page Javascript can address it by name when
		// sending OnExternalEvent.
		container.AddComponent("ExternalInterface");
		// Keeps the receiver alive across scene loads so page events still arrive.
		DontDestroyOnLoad(container);
	}
	
	/**
	 * Initializes the External Interface with a known Flash identifier (known once in the game loop).
	 */
	public static void Initialize(string p_flashID) {
		// An empty id is rejected before anything is stored, so the container is not created by
		// this overload in that case.
		if (string.IsNullOrEmpty(p_flashID))
		{
			Debug.LogWarning("ExternalInterface: Initialize(string p_flashID) - Invalid flash id!");
			return;
		}
		
		flashID = p_flashID;
		// Order matters: the id is stored first, so it is set even when the container already
		// exists.
		Initialize();
	}

	//===========================================================
	// Event Methods
	//===========================================================
	
	/**
	 * Clean up external event listener when on different level.
	 */
	private void OnLevelWasLoaded(int p_levelNumber) {
		// Every listener is cleared on each scene load, so listeners must register again after a
		// level change.
		eventListener = null;
	}

	//===========================================================
	// Listeners
	//===========================================================
	
	/**
	 * Gets notified by Javascript, and in turn, forwards the event to external data classes.
	 */
	public void OnExternalEvent(string p_param)
	{	
		if(eventListener == null) {
			Debug.LogWarning("ExternalInterface: ExternalEvent() - You don't have any listener associated to this interface.");
			return;
		} 
		
		string evt = null;
		string args = null;
		
		// Expects text like evt(a,b); the first ')' closes the argument list, so a ')' inside an
		// argument cuts it short.
		int firstBracketPos = p_param.IndexOf("(");
		int lastBracketPos  = p_param.IndexOf(")");
		
		// A ')' before '(' would give a negative length and Substring would throw.
		if(firstBracketPos != -1 && lastBracketPos != -1)
		{
			evt = p_param.Substring(0, firstBracketPos);
			args = p_param.Substring(firstBracketPos+1, lastBracketPos-firstBracketPos-1);
			
			//notify listener
			if(string.IsNullOrEmpty(args)) {
				// No arguments, as in "evt()", reach listeners as null, not as an empty array.
				eventListener(evt, null);
			} else {
				// Arguments arrive as raw strings split on commas, with spaces kept; "go(1, 2)"
				// gives "1" and " 2".
				eventListener(evt, args.Split(','));
			}
		} else {
			Debug.LogWarning("ExternalInterface: ExternalEvent() - Invalid syntax! "+p_param);
		}
	}
}
