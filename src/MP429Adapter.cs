/*
 * Relays between the game's Messenger events and a connected Nukontroller device in both
 * directions. Listener methods react to game events such as mini-game start and end, earned
 * splorbs, GUI button changes and character help. They respond by switching visible layers on the
 * device and sending it command tables. Update polls device input each frame and raises game
 * events for the active mini-game. The connected flag, set by the connect and disconnect events,
 * gates most device traffic, and miniGameState records which mini-game is active so that Update,
 * OnMiniGameStart and OnMiniGameEnd agree on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MP429Adapter : MonoBehaviour
{
	/// <summary>
	/// Id of the active mini-game, set by OnMiniGameStart and cleared to null when the game ends or
	/// is cancelled; null makes the Update switch fall to its default.
	/// </summary>
	string miniGameState = null;
	/// <summary>
	/// True between the connected and disconnected events; while false, Update does nothing and
	/// most methods return before touching InputManager.nukontroller.
	/// </summary>
	bool connected = false;
	/// <summary>
	/// Stays -1 until OnLevelWasLoaded runs; Start uses that to tell the first scene apart from a
	/// later level load.
	/// </summary>
	int currentLevel = -1;

	void Awake()
	{
	}

	/// <summary>
	/// Records the loaded level index, so a Start that runs afterwards skips its own initialisation
	/// and listener setup.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		currentLevel = level;
		OnLevelInit();
	}

	void Start()
	{
		// Only when no level-load callback has run first; otherwise listeners are not added here
		// at all.
		if(currentLevel == -1)
		{
			OnLevelInit();
			AddListeners();
		}
	}
	
	void OnLevelInit()
	{		
	}

	
	void OnApplicationQuit()
	{
		RemoveListeners();
	}

	/// <summary>
	/// Each registration here has a matching removal in RemoveListeners with the same event name
	/// and generic argument types; when adding or changing an event, keep both lists in step.
	/// </summary>
	void AddListeners()
	{
		Messenger<Nukontroller>.AddListener("NUKONTROLLER_CONNECTED", OnNukontrollerConnected);
		Messenger<Nukontroller>.AddListener("NUKONTROLLER_DISCONNECTED", OnNukontrollerDisconnected);
		Messenger<string>.AddListener("MINI_GAME_START", OnMiniGameStart);
		Messenger<int,int,int,int,int>.AddListener("SPLORB_EARNED", OnSplorbEarned);
		Messenger<string,float>.AddListener("CHARACTER_HELP", OnCharacterHelp);
		Messenger.AddListener("INVALID_SWIPE", OnInvalidSwipe);
		Messenger<string>.AddListener("MINI_GAME_END", OnMiniGameEnd);
		Messenger.AddListener("MainGuiLookClicked", OnLookBtnClick);
		Messenger.AddListener("MainGuiWalkClicked", OnWalkBtnClick);
		Messenger.AddListener("MainGuiOsitClicked", OnOsitBtnClick);
		Messenger<int>.AddListener("PulleyGameCartLoadCount", OnPulleyCartLoadCount);
		Messenger<string, bool>.AddListener("MainGuiEnableButton", OnEnableButton);
		Messenger<string>.AddListener("MainGuiDisableButton", OnDisableButton);
		Messenger.AddListener("MainGuiDisableButtons", OnDisableAllButtons);
		Messenger.AddListener("MainGuiEnableButtons", OnEnableAllButtons);
		Messenger<Nukontroller>.AddListener("NUKONTROLLER_READY", OnNukontrollerReady);
	}
	
	void RemoveListeners()
	{
		Messenger<Nukontroller>.RemoveListener("NUKONTROLLER_CONNECTED", OnNukontrollerConnected);
		Messenger<Nukontroller>.RemoveListener("NUKONTROLLER_DISCONNECTED", OnNukontrollerDisconnected);
		Messenger<string>.RemoveListener("MINI_GAME_START", OnMiniGameStart);
		Messenger<int,int,int,int,int>.RemoveListener("SPLORB_EARNED", OnSplorbEarned);
		Messenger<string, float>.RemoveListener("CHARACTER_HELP", OnCharacterHelp);
		Messenger.RemoveListener("INVALID_SWIPE", OnInvalidSwipe);
		Messenger<string>.RemoveListener("MINI_GAME_END", OnMiniGameEnd);
		Messenger.RemoveListener("MainGuiLookClicked", OnLookBtnClick);
		Messenger.RemoveListener("MainGuiWalkClicked", OnWalkBtnClick);
		Messenger.RemoveListener("MainGuiOsitClicked", OnOsitBtnClick);
		Messenger<int>.RemoveListener("PulleyGameCartLoadCount", OnPulleyCartLoadCount);
		Messenger<string, bool>.RemoveListener("MainGuiEnableButton", OnEnableButton);
		Messenger<string>.RemoveListener("MainGuiDisableButton", OnDisableButton);
		Messenger.RemoveListener("MainGuiDisableButtons", OnDisableAllButtons);
		Messenger.RemoveListener("MainGuiEnableButtons", OnEnableAllButtons);
		Messenger<Nukontroller>.RemoveListener("NUKONTROLLER_READY", OnNukontrollerReady);
	}

	void Update()
	{
		// With no device there is nothing to poll or relay.
		if(!connected)
			return;
		
		// just relay inputs from the pal toy  
		if(InputManager.GetInputType() != InputManager.InputType.NUKOTOUCH)
		{
			// The else-if chain relays at most one of walk, look and probe per frame, in that
			// priority; this class also handles the raised events, which send a mode change and
			// switch control layers.
			if(InputManager.GetButtonDown("walk"))
			{
				Messenger.Invoke("MainGuiWalkClicked");	
			}
			else if(InputManager.GetButtonDown("look"))
			{
				Messenger.Invoke("MainGuiLookClicked");					
			}
			else if(InputManager.GetButtonDown("probe"))
			{
				Messenger.Invoke("MainGuiOsitClicked");					
			}
		}
		// The case labels must match the ids passed to OnMiniGameStart; any other id, or null,
		// does nothing here.
		switch(miniGameState)
		{
			case "strongman.win":
				// Covers spinners 1 to 3; releasing a spinner's up or down touchable spins it in
				// that direction.
				for(int spinner =1; spinner < 4; spinner++)
				{
					
					if(InputManager.nukontroller.GetButtonUp("spinner " + spinner + " up"))
					{
						InputManager.nukontroller.Spin("spinner " + spinner, true);
					}
					if(InputManager.nukontroller.GetButtonUp("spinner " + spinner + " down"))
					{
						InputManager.nukontroller.Spin("spinner " + spinner, false);
					}
				}
				// Each reading keeps its last non-null status, so the win check compares the
				// latest report from each spinner; after OnMiniGameStart nulls them, the check
				// cannot pass until all three have reported.
				GetSpinnerStatus("Spinner 1",ref spinner_01);
				GetSpinnerStatus("Spinner 2",ref spinner_02);
				GetSpinnerStatus("Spinner 3",ref spinner_03);
				if(spinner_01 == "W" && spinner_02 == "I" && spinner_03 == "N")
				{
					Messenger<string>.Invoke("MINI_GAME_WIN", "strongman.win");
				}
				break;
			case "strongman.hammer":
				// The pad status is parsed as a number, rounded up and inverted: a status of 37.2
				// becomes 38, and the game receives 62.
				int status = Mathf.CeilToInt((float)System.Convert.ToDouble(InputManager.nukontroller.GetStatus("Pad")));
				Messenger<int>.Invoke("MINI_GAME_STRONGMAN", 100-status);
				if(InputManager.GetButtonUp("action"))
				{
					Messenger.Invoke("MINI_GAME_STRONGMAN_HIT");
				}
				break;
			
			case "MINI_GAME_ID_RC_CAR_RAMP":
				if(InputManager.GetButtonUp("power"))
				{
					Messenger.Invoke("RcCarActivateRampPower");
				}
				break;
				
			case "MINI_GAME_ID_RC_CAR":
				
				// Both pads get the same inversion; the left pad drives the Y slider and the right
				// pad drives the X slider.
				int statusY = Mathf.CeilToInt((float)System.Convert.ToDouble(InputManager.nukontroller.GetStatus("Left Pad")));
				int statusX = Mathf.CeilToInt((float)System.Convert.ToDouble(InputManager.nukontroller.GetStatus("Right Pad")));
				Messenger<int>.Invoke("RcCarGameYSlider", 100-statusY);
				Messenger<int>.Invoke("RcCarGameXSlider", 100-statusX);
				if(InputManager.GetButtonUp("action"))
				{
					Messenger.Invoke("RcCarLaunch");
				}
				break;
				
			case "MINI_GAME_ID_PULLEY":
				// The left pad goes to the Z slider uninverted, while the right pad is inverted,
				// so a status of 40 on each pad sends Z 40 and X 60.
				int statusZ = Mathf.CeilToInt((float)System.Convert.ToDouble(InputManager.nukontroller.GetStatus("Pulley Left Pad")));
				int statusX2 = Mathf.CeilToInt((float)System.Convert.ToDouble(InputManager.nukontroller.GetStatus("Pulley Right Pad")));
				Messenger<int>.Invoke("PulleyGameXSlider", 100-statusX2);
				Messenger<int>.Invoke("PulleyGameZSlider", statusZ);
				if(InputManager.GetButtonUp("action"))
				{
					Messenger.Invoke("PulleyGameLift");
				}
				break;
				
			case "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT":
				if(InputManager.GetButtonUp("cancel"))
				{
					// The layer is switched and the end event raised while miniGameState still
					// holds the id, so OnMiniGameEnd sees the right state. Nulling it afterwards
					// keeps the shared cancel check below the switch from ending the game a second
					// time.
					ToLayer(PAL_LAYER);
					Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT");
					miniGameState = null;
				}
				break;
			
			case "MINI_GAME_ID_ROCKET_RIDE_ACTIVATOR":
				if(InputManager.GetButtonUp("power"))
				{
					Messenger.Invoke("RocketRideStart");
				}
				break;
				
			case "MINI_GAME_ID_ROCKET_RIDE_INACTIVE":
				// Same cancel sequence as the splorb-spot case, for the same reason.
				if(InputManager.GetButtonUp("cancel"))
				{
					ToLayer(PAL_LAYER);
					Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_ROCKET_RIDE_INACTIVE");
					miniGameState = null;
				}				
				break;
				
			case "MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR":
				// The horizontal adjustor reuses the top and bottom events of the vertical one,
				// with left mapped to top and right to bottom.
				if(InputManager.GetButtonUp("turn left"))
				{
					Messenger.Invoke("WaterShootTopBtnClick");
				}
				else if(InputManager.GetButtonUp("turn right"))
				{
					Messenger.Invoke("WaterShootBottomBtnClick");
				}
				break;
				
			case "MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR":
				if(InputManager.GetButtonUp("turn up"))
				{
					Utils.Log("up");
					Messenger.Invoke("WaterShootTopBtnClick");
				}
				else if(InputManager.GetButtonUp("turn down"))
				{
					Utils.Log("down");
					Messenger.Invoke("WaterShootBottomBtnClick");
				}
				break;
				
			case "MINI_GAME_ID_WATER_SHOOT_CANNON":
				if(InputManager.GetButtonUp("power"))
				{
					Messenger.Invoke("WaterShootFire");
				}
				break;
				
			default:
				break;
		}
		// Shared cancel for the other mini-games. The end event is raised before the state is
		// cleared, then the pal layer and joystick controls are restored.
		if(InputManager.GetButtonUp("cancel"))
		{
			if(miniGameState != null)
			{
				Utils.Log("Sending MINI_GAME_END "+miniGameState);
				Messenger<string>.Invoke("MINI_GAME_END", miniGameState);
				ToLayer(PAL_LAYER);
				ToControlLayers(joystickLayers);
				miniGameState = null;
			}
		}
	}

	/// <summary>
	/// Layers that ToLayer shows one at a time. Static fields are initialised before these instance
	/// fields, so the arrays hold the layer names rather than nulls.
	/// </summary>
	string[] nonControlsLayers = new string[]{PAL_LAYER, TYS_LAYER, UNLOCK_LAYER, RCC_LAYER, PULLEY_LAYER, POWER_UP_LAYER , NOT_READY_LAYER, VER_SCREW_LAYER, HOR_SCREW_LAYER};
	/// <summary>
	/// Control layers that ToControlLayers shows in groups.
	/// </summary>
	string[] controlsLayers = new string[]{BUTTONS_LAYER, JOYSTICK_LAYER, TOUCHPAD_LAYER, OK_CANCEL_LAYER, CANCEL_LAYER};
	string spinner_01 = "";
	string spinner_02 = "";
	string spinner_03 = "";

	static string PAL_LAYER = "pal layer";
	static string TYS_LAYER = "tys layer";
	static string UNLOCK_LAYER = "unlock layer";
	static string BUTTONS_LAYER = "buttons layers";
	static string JOYSTICK_LAYER = "joystick layer";
	static string TOUCHPAD_LAYER = "touchpad layer";
	static string OK_CANCEL_LAYER = "ok cancel layer";
	static string CANCEL_LAYER = "cancel layer";
	static string RCC_LAYER = "rcc layer";
	static string PULLEY_LAYER = "pulley layer";
	static string POWER_UP_LAYER = "power up layer";
	static string NOT_READY_LAYER = "not ready layer";
	static string VER_SCREW_LAYER = "ver screw layer";
	static string HOR_SCREW_LAYER = "hor screw layer";

	/// <summary>
	/// Control layer groups: walk and look show buttons with the joystick, probe shows buttons with
	/// the touchpad, and mini-games show the ok-cancel or cancel layer alone.
	/// </summary>
	string[] joystickLayers = new string[]{BUTTONS_LAYER, JOYSTICK_LAYER};
	string[] touchpadLayers = new string[]{BUTTONS_LAYER, TOUCHPAD_LAYER};
	string[] okCancelLayers = new string[]{OK_CANCEL_LAYER};
	string[] cancelLayers = new string[]{CANCEL_LAYER};

	/// <summary>
	/// Writes val only when the device reports a non-null status, so a missing reading leaves the
	/// previous value in place.
	/// </summary>
	void GetSpinnerStatus(string name, ref string val)
	{
		string status = InputManager.nukontroller.GetStatus(name);
		if(status != null)
		{
			val = status;
		}
	}

	/// <summary>
	/// Builds a modeChg command, with walk, look and probe passed as modes 1, 2 and 3 by the
	/// callers below; the table is built even when disconnected but sent only while connected.
	/// </summary>
	void OnModeChange(int mode, bool pressed)
	{
		Hashtable setModeCommand = new Hashtable();
		setModeCommand.Add("cmd","modeChg");
		setModeCommand.Add("mode", mode);
		setModeCommand.Add("pressed", pressed);
		if(connected)
			InputManager.nukontroller.SendCommand(setModeCommand);
	}

	void OnLookBtnClick()
	{
		OnModeChange(2, true);
		ToControlLayers(joystickLayers);
	}

	void OnWalkBtnClick()
	{
		OnModeChange(1, true);	
		ToControlLayers(joystickLayers);
	}

	void OnOsitBtnClick()
	{
		OnModeChange(3, true);	
		ToControlLayers(touchpadLayers);
	}

	/// <summary>
	/// The flag is set first because OnSplorbEarned returns while disconnected. The current counts
	/// are pushed only when a PlayerInventory exists, and they use the first five entries of the
	/// count array.
	/// </summary>
	void OnNukontrollerConnected(Nukontroller nukontroller)
	{
		connected = true;
		PlayerInventory player = FindObjectOfType(typeof(PlayerInventory)) as PlayerInventory;
	    if(null != player) 
		{
			int[] splorbsCount = SplorbData.GetAllSplorbsCount();
			OnSplorbEarned(splorbsCount[0], splorbsCount[1], splorbsCount[2], splorbsCount[3], splorbsCount[4]);
		}
		
	}

	void OnNukontrollerDisconnected(Nukontroller nukontroller)
	{		
		connected = false;
	}

	/// <summary>
	/// Resets the joystick, records the id, then picks the control layers and the visible layer for
	/// that mini-game; unlisted ids keep the current layers.
	/// </summary>
	void OnMiniGameStart(string state)
	{
		if(!connected)
			return;
		
		ResetControls();
		miniGameState = state;
		
		switch(miniGameState)
		{
			case "strongman.win":
				// Clearing the readings keeps a previous round's values from satisfying the win
				// check until the spinners report again; the spinner touchables are reset as well.
				spinner_01 = spinner_02 = spinner_03 = null;
				InputManager.nukontroller.ResetTouchable("spinner 1");
				InputManager.nukontroller.ResetTouchable("spinner 2");
				InputManager.nukontroller.ResetTouchable("spinner 3");
				ToControlLayers(cancelLayers); 
				ToLayer(UNLOCK_LAYER);
				break;
			
		  	case "strongman.hammer":
				ToControlLayers(okCancelLayers); 
				ToLayer(TYS_LAYER);
				break;
				
			case "MINI_GAME_ID_RC_CAR":
				ToControlLayers(okCancelLayers);
				ToLayer(RCC_LAYER);
				break;
				
			case "MINI_GAME_ID_PULLEY":
				ToControlLayers(okCancelLayers);
				ToLayer(PULLEY_LAYER);
				break;
				
			case "MINI_GAME_ID_RC_CAR_RAMP":
				ToControlLayers(cancelLayers);
				ToLayer(POWER_UP_LAYER);
				break;
			
			// Only the visible layer changes here; the control layers stay as they were.
			case "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT":
				ToLayer(PAL_LAYER);
				break;
			
			case "MINI_GAME_ID_ROCKET_RIDE_ACTIVATOR":
				ToControlLayers(cancelLayers);
				ToLayer(POWER_UP_LAYER);
				break;
			
			case "MINI_GAME_ID_ROCKET_RIDE_INACTIVE":
				ToControlLayers(cancelLayers);
				ToLayer(NOT_READY_LAYER);			
				break;
			
			case "MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR":
				ToControlLayers(cancelLayers);
				ToLayer(HOR_SCREW_LAYER);			
				break;
			
			case "MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR":
				ToControlLayers(cancelLayers);
				ToLayer(VER_SCREW_LAYER);			
				break;
				
			case "MINI_GAME_ID_WATER_SHOOT_CANNON":
				ToControlLayers(cancelLayers);
				ToLayer(POWER_UP_LAYER);			
				break;
				
			default:
				break;
		}
	}

	/// <summary>
	/// Touchables that are reset when a mini-game starts or ends and after each control-layer
	/// switch.
	/// </summary>
	string[] CONTROLS_TO_RESET = new string[]{"joystick"};

	/// <summary>
	/// Has no connected check of its own; each caller shown here checks connected first.
	/// </summary>
	void ResetControls()
	{
		foreach(string control in CONTROLS_TO_RESET)
		{
			InputManager.nukontroller.ResetTouchable(control);
		}
	}

	/// <summary>
	/// Decides from miniGameState, not from gameId. For the rocket ride and RC car ids it first
	/// returns the controls to the joystick layers, then clears the state and shows the pal layer.
	/// </summary>
	void OnMiniGameEnd(string gameId)
	{
		if(!connected)
			return;
		ResetControls();
		switch(miniGameState)
		{
			case "MINI_GAME_ID_ROCKET_RIDE_INACTIVE":
			case "MINI_GAME_ID_ROCKET_RIDE_ACTIVATOR":
			case "MINI_GAME_ID_RC_CAR":
			case "MINI_GAME_ID_RC_CAR_RAMP":
				ToControlLayers(joystickLayers); 
				break;
			default:
				break;
		}
		miniGameState = null;
		ToLayer(PAL_LAYER);
	}

	void OnSplorbEarned(int s1, int s2, int s3, int s4, int s5)
	{
		if(!connected)
			return;
		UpdateNukontrollerSplorbStatus(s1, s2, s3, s4, s5);
	}

	/// <summary>
	/// Splits a total load across three carts of two each, filling in order: 3 gives 2, 1, 0 and 5
	/// gives 2, 2, 1. Any count outside 1 to 6, including 0, sends all zeros.
	/// </summary>
	void OnPulleyCartLoadCount(int count)
	{
		int cart1=0, cart2=0, cart3=0;
		switch(count)
		{
			case 1:
				cart1 = 1;
				break;
			case 2:
				cart1 = 2;
				break;
			case 3:
				cart1 = 2; cart2=1;
				break;
			case 4:
				cart1 = 2; cart2=2;
				break;
			case 5:
				cart1 = 2; cart2=2; cart3=1;
				break;
			case 6:
				cart1 = 2; cart2=2; cart3=2;
				break;
		}
		UpdateNukontrollerCartsStatus(cart1, cart2, cart3);
	}

	/// <summary>
	/// Touchable names of the three main GUI buttons.
	/// </summary>
	string[] inputs = new string[]{"look", "probe", "walk"};

	/// <summary>
	/// Logs before the connected check, so calls made while disconnected still appear in the log.
	/// </summary>
	void SetAllButtonsEnabled(bool state)
	{
		Utils.Log("SetAllButtonsEnabled: "+state);
		if(!connected)
			return;
		foreach(string input in inputs)
		{
			InputManager.nukontroller.SetTouchableEnabled(input, state);
		}
	}

	/// <summary>
	/// Forwards to the one-argument form with a null device.
	/// </summary>
	void OnNukontrollerReady()
	{
		Utils.Log("OnNukontrollerReady (zero arg)");
		OnNukontrollerReady(null);
	}

	void OnNukontrollerReady(Nukontroller nukontroller)
	{
		Utils.Log("OnNukontrollerReady");
	}

	void OnEnableAllButtons()
	{
		SetAllButtonsEnabled(true);
	}

	void OnDisableAllButtons()
	{
		Utils.Log("OnDisableAllButtons");
		SetAllButtonsEnabled(false);
	}

	/// <summary>
	/// Any name other than the look or OSIT button maps to walk and mode 1. The touchable is
	/// enabled here in every case, and state only sets the pressed flag of the mode change,
	/// inverted.
	/// </summary>
	void OnEnableButton(string button, bool state)
	{
		Utils.Log("OnEnableButton: "+button + " state:"+state);
		if(!connected)
			return;
		
		string btnName = "walk";
		int mode = 1;
		if(button.Equals("MainGuiLookButton"))
		{
			btnName = "look";
			mode = 2;
		}
		else if(button.Equals("MainGuiOSITButton"))
		{
			btnName = "probe"; 
			mode = 3;
		}
		InputManager.nukontroller.SetTouchableEnabled(btnName, true);
		OnModeChange(mode, !state);
	}

	/// <summary>
	/// Uses the same name mapping as OnEnableButton, with walk as the fallback; no mode change is
	/// sent.
	/// </summary>
	void OnDisableButton(string button)
	{
		if(!connected)
			return;
		
		Utils.Log("OnDisableButton: "+button);

		string btnName = "walk";
		if(button.Equals("MainGuiLookButton"))
		{
			btnName = "look";
		}
		else if(button.Equals("MainGuiOSITButton"))
		{
			btnName = "probe";
		}
		InputManager.nukontroller.SetTouchableEnabled(btnName, false);
	}




	/// <summary>
	/// Runs as a coroutine so the character stays shown for the given duration without blocking the
	/// frame.
	/// </summary>
	void OnCharacterHelp(string character, float duration)
	{
		if(!connected)
			return;
		StartCoroutine(AnimateCharacter(character, duration));
	}

	void OnInvalidSwipe()
	{
		if(connected)
			InputManager.nukontroller.DisplayImage("redcross","redcross",28,191,50,262,262,1.0f);
	}
	

	/// <summary>
	/// Visibility group for the character images; the requested name is shown against the others,
	/// and Pal is the one restored afterwards.
	/// </summary>
	string[] characters = new string[]{"Pal", "Gylnert", "Zornat", "Xempra", "Lyria", "Sir Racu"};

	/// <summary>
	/// Shows the pal layer, then the requested character with the voice animation. After the wait
	/// it stops the animation and returns to Pal, unless the device disconnected in the meantime.
	/// Overlapping calls each restore Pal when their own wait ends.
	/// </summary>
	IEnumerator AnimateCharacter(string character, float durationInSeconds)
	{
		ToLayer(PAL_LAYER);
		InputManager.nukontroller.SetMutualyExclusiveVisibility(characters, character);
		InputManager.nukontroller.PlayAnimation("voice anim");
		
		yield return new WaitForSeconds(durationInSeconds);
		if(!connected)
			yield break;
		InputManager.nukontroller.StopAnimation("voice anim");
		InputManager.nukontroller.SetMutualyExclusiveVisibility(characters, "Pal");
	}

	bool Contains(string[] vals, string val)
	{
		foreach(string s in vals)
			if(s.Equals(val))
				return true;
		return false;
	}
	
	/// <summary>
	/// Shows one of nonControlsLayers; does nothing while disconnected.
	/// </summary>
	void ToLayer(string layerName)
	{
		if(!connected)
			return;
		InputManager.nukontroller.SetMutualyExclusiveVisibility(nonControlsLayers, layerName);
	}
	
	void ToLayers(string[] layers)
	{
		InputManager.nukontroller.SetMutualyExclusiveVisibility(nonControlsLayers, layers);
	}

	/// <summary>
	/// Switches the control group, then resets the listed touchables after every switch.
	/// </summary>
	void ToControlLayers(string[] layers)
	{
		if(!connected)
			return;
		InputManager.nukontroller.SetMutualyExclusiveVisibility(controlsLayers, layers);
		ResetControls();
	}

	/// <summary>
	/// Sends the three cart counts as one updtCarts table; the table is logged whether or not it is
	/// sent.
	/// </summary>
	public void UpdateNukontrollerCartsStatus(int cart1, int cart2, int cart3)
	{
		Hashtable updateCarts = new Hashtable();
		updateCarts.Add("cmd","updtCarts");
		updateCarts.Add("cart 1",cart1);
		updateCarts.Add("cart 2",cart2);
		updateCarts.Add("cart 3",cart3);
		Utils.Log(updateCarts);
		if(connected)
			InputManager.nukontroller.SendCommand(updateCarts);
	}

	/// <summary>
	/// Sends one updtSplorbs table holding five counts, only while connected.
	/// </summary>
	public void UpdateNukontrollerSplorbStatus(int splorb1, int splorb2, int splorb3, int splorb4, int splorb5)
	{
		Hashtable updateSplorbs = new Hashtable();
		updateSplorbs.Add("cmd","updtSplorbs");
		updateSplorbs.Add("splorb 1",splorb1);
		updateSplorbs.Add("splorb 2",splorb2);
		updateSplorbs.Add("splorb 3",splorb3);
		updateSplorbs.Add("splorb 4",splorb4);
		updateSplorbs.Add("splorb 5",splorb5);
		if(connected)
			InputManager.nukontroller.SendCommand(updateSplorbs);
	}
	
	public void SetMouseEmulation(bool mode)
	{
		Hashtable mouseEmu = new Hashtable();
		mouseEmu.Add("cmd","mouseEmu");
		mouseEmu.Add("on", mode);
		if(connected)
			InputManager.nukontroller.SendCommand(mouseEmu);
	}
}
