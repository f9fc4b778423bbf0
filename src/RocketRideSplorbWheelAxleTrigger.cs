/*
 * Runs a station where the player picks a machine by swiping splorb cards. When the player enters
 * the trigger, the station camera replaces the main camera, movement stops, and the mini-game
 * starts. A swipe, or Shift plus 1 to 5, shows a model chosen by card. If the wheel-and-axle card
 * is full, the correct machine appears and the station completes. Other full cards show a wrong
 * model, and cards that are not full raise INVALID_SWIPE. Awake reads which cards are full from
 * SplorbData and hides all models, and the cheat message reads that data again. The exit button,
 * or an outside MINI_GAME_END for this station, restores the normal view and unsubscribes.
 */
using UnityEngine;

public partial class RocketRideSplorbWheelAxleTrigger : MonoBehaviour
{
	// Fields
	private const float EXIT_BUTTON_WIDTH = 92.0f;
	private const float EXIT_BUTTON_HEIGHT = 93.0f;
	public GUIStyle m_ExitStyle;
	private Vector2 m_ExitButtonPos;
	private Camera m_WheelCam;
	private Camera m_MainCamera;
	private SplorbItemInstantiator m_SplorbInstantiator;
	private ThirdPersonController m_Controller;
	private MainGui m_MainGui;
	/// <summary>
	/// Each m_Has flag is true when SplorbData reports that card's list full. Awake sets them, and
	/// the cheat message sets them again.
	/// </summary>
	private bool m_HasLeverFulcrumSplorb;
	private bool m_HasInclineSplorb;
	private bool m_HasPulleySplorb;
	private bool m_HasScrewSplorb;
	private bool m_HasWheelAxleSplorb;
	private Renderer m_WheelRender;
	private Renderer m_BoardRender;
	private Renderer m_RopeRender;
	private GameObject m_InclineSplorb;
	private GameObject m_LeverFulcrumSplorb;
	private GameObject m_PulleySplorb;
	private GameObject m_ScrewSplorb;
	/// <summary>
	/// Gates OnGUI. It is true from the player's entry until an exit.
	/// </summary>
	private bool m_DisplayGui;

	/// <summary>
	/// The order matters. ReadSplorbData and RemoveSplorbs need the renderers and objects that
	/// SetReferences finds, so the station starts with no machine shown.
	/// </summary>
	private void Awake()
	{
		SetReferences();
		SetButtonPositions();
		ReadSplorbData();
		RemoveSplorbs();
		
		AddListeners();
	}

	private void Start()
	{
		SetPlayerReferences();
	}

	private void OnTriggerEnter(Collider pCollider)
	{
		// This is raised for any collider that enters, before the player name check.
		Messenger.Invoke("ABORT_REWARD");
		if(pCollider.name == "Player")
		{
			m_DisplayGui = true;
			m_MainGui.enabled = false;
			m_MainCamera.enabled = false;
			m_WheelCam.enabled = true;
			
			m_Controller.SetSpeed(0.0f);
			m_Controller.enabled = false;
			m_SplorbInstantiator.enabled = false;
			
			// The exit and swipe listeners are added on each player entry, and OnExitButtonClick
			// removes both, so repeated visits do not stack handlers.
			AddControllerListeners();
			Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT");
			Messenger<string, string>.AddListener("RfidCardSwiped", OnRfidCardSwiped);
		}
	}

	private void OnExitButtonClick()
	{
		m_DisplayGui = false;
		m_MainGui.enabled = true;
		m_MainCamera.enabled = true;
		m_WheelCam.enabled = false;
		m_Controller.enabled = true;
		m_SplorbInstantiator.enabled = true;

		// The MINI_GAME_END listener is removed before MINI_GAME_END is raised, so
		// ExitReceivedFromExternal does not run this exit a second time.
		RemoveControllerListeners();
		Messenger<string, string>.RemoveListener("RfidCardSwiped", OnRfidCardSwiped);
		Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT");
	}

	
	private void AddControllerListeners()
	{
		Messenger<string>.AddListener("MINI_GAME_END", ExitReceivedFromExternal);
	}

	private void RemoveControllerListeners()
	{
		Messenger<string>.RemoveListener("MINI_GAME_END", ExitReceivedFromExternal);
	}
	
	private void ExitReceivedFromExternal(string pGameName)
	{
		// MINI_GAME_END for any other game id is ignored.
		if(pGameName.Equals("MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT"))
		{
			OnExitButtonClick();
		}
	}
	
	private void OnGUI()
	{
		if(m_DisplayGui)
		{
			// Draw the exit button.
			Event e = Event.current;
			Rect exitButtonRect = new Rect(m_ExitButtonPos.x, m_ExitButtonPos.y, EXIT_BUTTON_WIDTH, EXIT_BUTTON_HEIGHT);
			// The label is empty; m_ExitStyle supplies the button's look.
			if(GUI.Button(exitButtonRect, "", m_ExitStyle))
			{
				OnExitButtonClick();
			}
			
			// Shift plus 1-5 acts like a card swipe, so the station can be used without an RFID
			// reader. Only the key-down counts; the key-up of the same press carries the keyCode too.
			switch(e.type == EventType.KeyDown ? e.keyCode : KeyCode.None)
			{
			case KeyCode.Alpha1:
				if(e.shift)
					OnRfidCardSwiped("Splorb 1", "");
				break;
			case KeyCode.Alpha2:
				if(e.shift)
					OnRfidCardSwiped("Splorb 2", "");
				break;
			case KeyCode.Alpha3:
				if(e.shift)
					OnRfidCardSwiped("Splorb 3", "");
				break;
			case KeyCode.Alpha4:
				if(e.shift)
					OnRfidCardSwiped("Splorb 4", "");
				break;
			case KeyCode.Alpha5:
				if(e.shift)
					OnRfidCardSwiped("Splorb 5", "");
				break;
			default:
				break;
			}
			
		}
	}
	
	/// <summary>
	/// Only the wheel and axle card sends RocketRideStationComplete. A card that is not yet full, or
	/// an unknown id, raises INVALID_SWIPE and leaves the shown model as it is.
	/// </summary>
	private void OnRfidCardSwiped(string pRFID, string pTag)
	{
		switch(pRFID)
		{
		case "Splorb 1":
			if(m_HasLeverFulcrumSplorb)
				CreateWrongSplorb(m_LeverFulcrumSplorb);
			else
				Messenger.Invoke("INVALID_SWIPE");
			break;
		case "Splorb 2":
			if(m_HasInclineSplorb)
				CreateWrongSplorb(m_InclineSplorb);
			else
				Messenger.Invoke("INVALID_SWIPE");
			break;
		case "Splorb 3":
			if(m_HasPulleySplorb)
				CreateWrongSplorb(m_PulleySplorb);
			else
				Messenger.Invoke("INVALID_SWIPE");
			break;
		case "Splorb 4":
			if(m_HasScrewSplorb)
				CreateWrongSplorb(m_ScrewSplorb);
			else
				Messenger.Invoke("INVALID_SWIPE");
			break;
		case "Splorb 5":
			if(m_HasWheelAxleSplorb)
			{
				// The station index is the int value of RocketLevelWaypoints.WHEELAXLE. It is sent
				// before the correct model is shown.
				Messenger<int>.Invoke("RocketRideStationComplete", (int)RocketLevelWaypoints.WHEELAXLE);
				CreateCorrectSplorb();
			}
			else
				Messenger.Invoke("INVALID_SWIPE");
			break;
		default:
			Messenger.Invoke("INVALID_SWIPE");
			break;
		}
	}
	
	private void CreateCorrectSplorb()
	{
		// Clearing first leaves only one model visible after each swipe. For example, swiping
		// Splorb 2 and then Splorb 4 leaves only the screw model showing.
		RemoveSplorbs();
		m_WheelRender.enabled = true;
		m_BoardRender.enabled = true;
		m_RopeRender.enabled = true;
		// RocketRideSplorbWheelAxle carries true for the correct machine and false for a wrong
		// one.
		Messenger<bool>.Invoke("RocketRideSplorbWheelAxle", true);
	}
	
	private void CreateWrongSplorb(GameObject pGameObject)
	{
		RemoveSplorbs();
		pGameObject.SetActiveRecursively(true);
		Messenger<bool>.Invoke("RocketRideSplorbWheelAxle", false);
	}
	
	private void RemoveSplorbs()
	{
		// The correct machine is three renderers on fixed scene objects that are switched off. The
		// wrong machines are whole objects that are deactivated with their children.
		m_WheelRender.enabled = false;
		m_BoardRender.enabled = false;
		m_RopeRender.enabled = false;
		
		m_InclineSplorb.SetActiveRecursively(false);
		m_LeverFulcrumSplorb.SetActiveRecursively(false);
		m_PulleySplorb.SetActiveRecursively(false);
		m_ScrewSplorb.SetActiveRecursively(false);
	}
	
	// Watch for cheat keys
	private void AddListeners()
	{
		// On scene unload, RemoveListeners runs and also removes its own subscription.
		Messenger.AddListener("P429SceneUnload", RemoveListeners);
		Messenger.AddListener("SplorbAllItemsCheat", OnCheatEnabled);
	}
	
	private void RemoveListeners()
	{
		Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
		Messenger.RemoveListener("SplorbAllItemsCheat", OnCheatEnabled);
		// Swipe and exit listeners are dropped here too, in case the scene unloads while the
		// player is still at the station.
		Messenger<string, string>.RemoveListener("RfidCardSwiped", OnRfidCardSwiped);
		RemoveControllerListeners();
	}
	
	private void OnCheatEnabled()
	{
		// The cheat is handled once: the listener removes itself, then the card data is read again
		// so lists the cheat filled now count.
		Messenger.RemoveListener("SplorbAllItemsCheat", OnCheatEnabled);
		ReadSplorbData();
	}
	
	private void SetReferences()
	{
		// A leading slash makes GameObject.Find match only root-level objects.
		GameObject mainGuiObject = GameObject.Find("/Main GUI");

		m_WheelRender = GameObject.Find("/IncredibleMachine_Faster/wheelandaxle/group3/polySurface465").GetComponent<Renderer>();
		m_BoardRender = GameObject.Find("/IncredibleMachine_Faster/wheelandaxle/polySurface382").GetComponent<Renderer>();
		m_RopeRender = GameObject.Find("/IncredibleMachine_Faster/inside_rocket_ride/polySurface362").GetComponent<Renderer>();
		
		m_InclineSplorb = GameObject.Find("/IncorrectWheel/IncorrectWheel-Incline");
		m_LeverFulcrumSplorb = GameObject.Find("/IncorrectWheel/IncorrectWheel-Lever");
		m_PulleySplorb = GameObject.Find("/IncorrectWheel/IncorrectWheel-Pulley");
		m_ScrewSplorb = GameObject.Find("/IncorrectWheel/IncorrectWheel-Screw");

		m_MainCamera = GameObject.Find("/Main Camera").GetComponent<Camera>();
		m_WheelCam = GameObject.Find("/Cameras_Platform/Station_2_Camera").GetComponent<Camera>();
		
		if(mainGuiObject != null)
		{
			m_MainGui = mainGuiObject.GetComponent<MainGui>();
			if(m_MainGui == null)
			{
				Debug.Log("The MainGui component of '/Main GUI' could not be located.");
				return;
			}
		}
		else
		{
			Debug.Log("The '/Main GUI' game object could not be located. This component should be NOT be enabled during Awake().  Enabled == " + enabled);
			return;
		}
		
		if(m_MainCamera == null)
		{
			Debug.Log("The '/Main Camera' game object could not be located.");
			return;
		}
		
		m_DisplayGui = false;
	
	}
	
	private void SetPlayerReferences()
	{
		GameObject player = GameObject.Find("/Player");
		
		if(player != null)
		{
			m_Controller = player.GetComponent<ThirdPersonController>();
			m_SplorbInstantiator = player.GetComponent<SplorbItemInstantiator>();
			if(m_Controller == null)
			{
				Debug.Log("The 'ThirdPersonController' component could not be found on the '/Player' game object.");
			}
		}
		else
		{
			Debug.Log("The '/Player' game object could not be located.");
		}
	}
	
	private void ReadSplorbData()
	{		
		// Each string names the SplorbData list checked for that card.
		m_HasLeverFulcrumSplorb = SplorbData.IsSplorbFull("LeverFulcrumSplorbList");
		m_HasInclineSplorb = SplorbData.IsSplorbFull("InclineSplorbList");
		m_HasPulleySplorb = SplorbData.IsSplorbFull("PulleySplorbList");
		m_HasScrewSplorb = SplorbData.IsSplorbFull("ScrewSplorbList");
		m_HasWheelAxleSplorb = SplorbData.IsSplorbFull("WheelAxleSplorbList");
	}
}
