/*
 * Acts as the hub between the remote touch device and game code. Awake registers each Touchable
 * found under this object by uid, calls Init on each and builds the alias map. Incoming status
 * lists are routed by uid to touchables, which write values back through SetStatus, SetButtonDown
 * and SetButtonUp. Game code reads those values with GetAxis, GetButton, GetButtonDown and
 * GetButtonUp. Connection state comes from the time since the last message and, together with the
 * ready flag, raises connect and disconnect events. Commands are built as hashtables and passed on
 * as JSON through MessageHub.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Maps an alternate lookup key (alias) to a real status name (name). Awake indexes aliasesMap by
/// alias.
/// </summary>
[Serializable]
public class Alias{
	public string name;
	public string alias;
}

public class Nukontroller : MonoBehaviour
{
	// Editor
	public Alias[] aliases;
	public bool displayConnectionStatus;
	public GUITexture activeConnectionStatusIcon;
	public Texture2D activeConnectionStatusTexture;
	public Texture2D brokenConnectionStatusTexture;
	public string description;
	public string uid;
	public Orientation orientation;

	// Public
	public static float CONNECTION_TIME_OUT = 5;
	/// <summary>
	/// True while the last message arrived less than CONNECTION_TIME_OUT seconds ago. With a last
	/// message at 10.0 s, it is true at 14.9 s and false at 15.0 s.
	/// </summary>
	public bool connected{
		get {return (Time.time - MessageHub.instance.lastReceivedMessageTime < CONNECTION_TIME_OUT);}
	}
	
	// Private
	private Dictionary<string, Touchable> touchables;
	/// <summary>
	/// Holds the latest string value for each name, written through SetStatus. Buttons store "true"
	/// or "false", and axes store formatted floats.
	/// </summary>
	private Dictionary<string, string> status;
	/// <summary>
	/// These four dictionaries form two double buffers. The ThisFrame pair collects edges set
	/// during the current frame, the PreviousFrame pair is what GetButtonUp and GetButtonDown read,
	/// and LateUpdate swaps the pairs.
	/// </summary>
	private Dictionary<string, bool> buttonUps_00;
	private Dictionary<string, bool> buttonDowns_00;
	private Dictionary<string, bool> buttonUps_01;
	private Dictionary<string, bool> buttonDowns_01;
	private Dictionary<string, bool> buttonUpsThisFrame;
	private Dictionary<string, bool> buttonDownsThisFrame;
	private Dictionary<string, bool> buttonUpsPreviousFrame;
	private Dictionary<string, bool> buttonDownsPreviousFrame;
	private Dictionary<string, string> aliasesMap;
	/// <summary>
	/// ready is set only by OnNukontrollerReady. wasConnected remembers the last reported
	/// connection state, so each event fires once per transition.
	/// </summary>
	private bool ready;
	private bool wasConnected;

	void Awake(){
		wasConnected = false;
		status = new Dictionary<string, string>();
		touchables = new Dictionary<string, Touchable>();
		buttonUps_00 = new Dictionary<string, bool>();
		buttonDowns_00 = new Dictionary<string, bool>();
		buttonUps_01 = new Dictionary<string, bool>();
		buttonDowns_01 = new Dictionary<string, bool>();
		buttonUpsThisFrame = buttonUps_00;
		buttonDownsThisFrame = buttonDowns_00;
		buttonUpsPreviousFrame = buttonUps_01;
		buttonDownsPreviousFrame = buttonDowns_01;
		aliasesMap = new Dictionary<string, string>();
		Touchable[] t = GetComponentsInChildren<Touchable>();
		foreach(Touchable touchable in t){
			// Dictionary.Add throws on a duplicate uid, which aborts the rest of Awake, so each
			// touchable needs a distinct uid.
			touchables.Add(touchable.uid, touchable);
			touchable.Init(this);
		}
		foreach(Alias a in aliases){
			// The map is keyed by alias, so two entries with the same alias throw, while several
			// aliases may point to one name.
			aliasesMap.Add(a.alias, a.name);
		}
	}

	/* INPUT ACCESSORS */
	public float GetAxis(string axisName){
		float res = 0;
		// A direct name wins over an alias, and an unknown name with no alias returns 0. Aliases
		// resolve recursively, so an alias of an alias also works.
		if(status.ContainsKey(axisName)){
			res = Convert.ToSingle(status[axisName]);
		}
		else if(aliasesMap.ContainsKey(axisName)){
			res = GetAxis(aliasesMap[axisName]);
		}
		return res;
	}

	public bool GetButton(string buttonName){
		if(status.ContainsKey(buttonName)){
			// Only the exact string "true" counts as pressed.
			return status[buttonName] == "true";
		}
		return aliasesMap.ContainsKey(buttonName) && GetButton(aliasesMap[buttonName]);
	}

	public bool GetButtonUp(string buttonName){
		// An up set during frame N becomes readable after that frame's LateUpdate swap. It is seen
		// only during frame N+1 and is cleared at the end of that frame.
		if(buttonUpsPreviousFrame.ContainsKey(buttonName)){
			return true;
		}
		return aliasesMap.ContainsKey(buttonName) && buttonUpsPreviousFrame.ContainsKey(aliasesMap[buttonName]);
	}

	public bool GetButtonDown(string buttonName){
		if(buttonDownsPreviousFrame.ContainsKey(buttonName)){
			return true;
		}
		return aliasesMap.ContainsKey(buttonName) && buttonDownsPreviousFrame.ContainsKey(aliasesMap[buttonName]);
	}

	/// <summary>
	/// Returns the raw stored string, or null when nothing was stored under that exact name.
	/// Aliases are not consulted.
	/// </summary>
	public string GetStatus(string touchableName){
		if(status.ContainsKey(touchableName)){
			return status[touchableName];
		}
		return null;
	}

	private bool isParentContainer(Touchable touchable){
		// A touchable whose direct parent holds RadioButtons or Panel is left out here, because
		// that container's own description includes it.
		return null != touchable.transform.parent.GetComponent<RadioButtons>() || null != touchable.transform.parent.GetComponent<Panel>();
	}

	public string GetDescription(){
		Hashtable res = new Hashtable();
		res.Add("uid", uid);
		res.Add("orientation", orientation.ToString());

		// Touchables
		ArrayList touchablesDescription = new ArrayList();
		// Dictionary enumeration order is not specified, so the order of touchables in the JSON
		// need not follow the hierarchy.
		foreach(string touchableName in touchables.Keys){
			Touchable touchable = touchables[touchableName];
			// We only want the top ones
			if(!isParentContainer(touchable) && !touchable.UnityOnly()){
				touchablesDescription.Add(touchable.GetDescription());
			}
		}
		res.Add("touchables", touchablesDescription);
		string jsonString = JSON.JsonEncode(res);
		return jsonString;
	}

	/// <summary>
	/// Expects a JSON object with a "status" array. A payload that is not an object, a missing
	/// array, and entries that are not objects are all skipped.
	/// </summary>
	private void OnNukontrollerStatus(UdpMessage udpMessage){
		Hashtable jsonHashtable = udpMessage.dataAsJson as Hashtable;
		if(null == jsonHashtable){
			return;
		}
		ArrayList statusList = jsonHashtable["status"] as ArrayList;
		if(null == statusList){
			return;
		}
		foreach(object entry in statusList){
			Hashtable jsonObject = entry as Hashtable;
			if(null != jsonObject){
				UpdateStatus(jsonObject);
			}
		}
	}

	public void UpdateStatus(Hashtable jsonObject)
	{
		if(null == jsonObject){
			return;
		}
		string uid = jsonObject["uid"] as string;
		Touchable touchable;
		// Any registered touchable, nested or not, can be reached directly by uid. Missing or
		// unknown uids are ignored.
		if(null != uid && touchables.TryGetValue(uid, out touchable)){
			touchable.UpdateStatus(jsonObject);
		}
	}

	public void SetStatus(string name, string val){
		status[name] = val;
	}

	public void SetButtonUp(string name){
		// Repeated calls for the same name within one frame collapse into a single entry.
		buttonUpsThisFrame[name] = true;
	}

	public void SetButtonDown(string name){
		buttonDownsThisFrame[name] = true;
	}

	private void Update(){
		UpdateConnection();
	}

	private void UpdateConnection()
	{
		// CONNECTED fires only after the device has reported ready, and only on the transition
		// from not connected to connected. InputManager then points at this controller.
		if(connected && ready && !wasConnected){
			wasConnected = true;
			InputManager.nukontroller = this;
			Utils.Log("Controller connected");
			Messenger<Nukontroller>.Invoke(NukontrollerEventType.NUKONTROLLER_CONNECTED, this);
		}
		else if(!connected && wasConnected){
			wasConnected = false;
			InputManager.nukontroller = null;
			Utils.Log("Controller disconnected");
			Messenger<Nukontroller>.Invoke(NukontrollerEventType.NUKONTROLLER_DISCONNECTED, this);
		}
	}

	private void OnNukontrollerReady()
	{
		Utils.Log("Controller Ready");
		ready = true;
		// Checks the connection right away, so CONNECTED, if it is due, is raised before READY.
		UpdateConnection();
		Messenger<Nukontroller>.Invoke(NukontrollerEventType.NUKONTROLLER_READY, this);
	}

	//////////////////
	///Led Control///
	/// //////////////
	public void AnimLeds(string patternId){
		// Placeholder
	}

	public void SetKontrollerStatus(string kontrollerId, bool visible){
		// Placeholder
	}
	
	/////////////
	/// Logic ///
	/// /////////
	// As status is updated during the UDP server's Update, button up / button down are read from the next frame

	private void LateUpdate(){
		// The swap moves this frame's edges to the side that is read. The buffer that was read
		// during this frame is then cleared and starts collecting the next frame's edges.
		Dictionary<string, bool> temp = buttonDownsThisFrame;
		buttonDownsThisFrame = buttonDownsPreviousFrame;
		buttonDownsPreviousFrame = temp;
		temp = buttonUpsThisFrame;
		buttonUpsThisFrame = buttonUpsPreviousFrame;
		buttonUpsPreviousFrame = temp;
		buttonDownsThisFrame.Clear();
		buttonUpsThisFrame.Clear();
	}

	 // -- Informational
	
	// Check Connexion status
	void OnGUI(){
		// Evaluated on each GUI event. The icon switches between the active and broken textures as
		// connected changes.
		activeConnectionStatusIcon.active = displayConnectionStatus;
		activeConnectionStatusIcon.texture = connected ? activeConnectionStatusTexture : brokenConnectionStatusTexture;
	}

	// -- Commands
	public void RequestInfo(){
	}

	public void Sync(){
	}
	
	public void DisplayImage(string uid, string textureId, int x, int y, int z, int w, int h){
		Hashtable parts = new Hashtable();
		parts.Add("cmd", "displayImg");
		parts.Add("x", x);
		parts.Add("y", y);
		parts.Add("z", z);
		parts.Add("w", w);
		parts.Add("h", h);
		parts.Add("uid", uid);
		parts.Add("textureId", textureId);
		// The "type":"cmd" field is added by SendCommand.
		SendCommand(parts);
	}
	public void DisplayImage(string uid, string textureId, int x, int y, int z, int w, int h, float duration){
		// Returns immediately. The coroutine shows the image now and hides it after duration
		// seconds.
		StartCoroutine(DisplayImageWithDuration(uid, textureId, x, y, z, w, h, duration));
	}

	public void HideImage(string uid){
		Hashtable parts = new Hashtable();
		parts.Add("cmd", "removeImg");
		parts.Add("uid", uid);
		SendCommand(parts);
	}

	public void PlayAnimation(string uid){
		Hashtable parts = new Hashtable();
		parts.Add("cmd", "playAnim");
		parts.Add("uid", uid);
		SendCommand(parts);
	}

	public void StopAnimation(string uid){
		Hashtable parts = new Hashtable();
		parts.Add("cmd", "stopAnim");
		parts.Add("uid", uid);
		SendCommand(parts);
	}

	public void SetTouchableVisibility(string uid, bool visibility){
		Hashtable parts = new Hashtable();
		parts.Add("cmd", "setVis");
		parts.Add("uid", uid);
		parts.Add("visibility", visibility);
		SendCommand(parts);
	}

	public void SetTouchableEnabled(string uid, bool enabled){
		Hashtable parts = new Hashtable();
		parts.Add("cmd", "setEnabled");
		parts.Add("uid", uid);
		parts.Add("enabled", enabled);
		SendCommand(parts);
	}

	public void ResetTouchable(string uid){
		// Local state is reset first, for example a button's status to "false", and then the
		// device is told. An unknown uid throws KeyNotFoundException before any command is sent.
		touchables[uid].Reset();

		Hashtable parts = new Hashtable();
		parts.Add("cmd", "rst");
		parts.Add("uid", uid);
		SendCommand(parts);
	}

	// Placeholder
	public void Vibrate(float duration){
	}

	//Spinning Button!!
	public void Spin(string uid, bool up)
	{
		Hashtable parts = new Hashtable();
		parts.Add("cmd", "spin");
		parts.Add("uid", uid);
		parts.Add("up", up);
		SendCommand(parts);
	}

	/// <summary>
	/// Sends the command.
	/// </summary>
	/// <param name="parts">Parts.</param>
	public void SendCommand(Hashtable parts){
		// Adds "type" to the caller's hashtable in place, so passing the same hashtable twice
		// throws on the duplicate key.
		parts.Add("type", "cmd");
		string data = JSON.JsonEncode(parts);
		// Delivery is left to MessageHub.PiggyBackMessage.
		MessageHub.instance.PiggyBackMessage(data);
	}
	/// <summary>
	/// Displays the image with duration.
	/// </summary>
	/// <returns>The image with duration.</returns>
	/// <param name="uid">Uid.</param>
	/// <param name="textureId">Texture identifier.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="z">The z order.</param>
	/// <param name="w">The width.</param>
	/// <param name="h">The height.</param>
	/// <param name="duration">Duration.</param>
	IEnumerator DisplayImageWithDuration(string uid, string textureId, int x, int y, int z, int w, int h, float duration){
		DisplayImage(uid, textureId, x, y, z, w, h);
		// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the image stays until time
		// resumes.
		yield return new WaitForSeconds(duration);
		HideImage(uid);
	}

	public void SetMutualyExclusiveVisibility(string[] touchables, string visibleTouchable){
		foreach(string t in touchables){
			// Each listed touchable gets one command, decided by string equality. For ["a","b"]
			// with "b", a is hidden and b is shown.
			SetTouchableVisibility(t, t.Equals(visibleTouchable));
		}
	}

	public void SetMutualyExclusiveVisibility(string[] touchables, string[] visibleTouchables){
		foreach(string t in touchables){
			// Membership is tested with Array.IndexOf. Names in visibleTouchables that are not in
			// touchables get no command.
			SetTouchableVisibility(t, Array.IndexOf(visibleTouchables, t) >= 0);
		}
	}
}
