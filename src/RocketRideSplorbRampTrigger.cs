using UnityEngine;

/// <summary>
/// Destroys/Instantiates splorbs and sets off mini games at Space Rocket Ride incline splorb spot
/// </summary>
public partial class RocketRideSplorbRampTrigger : MonoBehaviour
{		
	private const float EXIT_BUTTON_WIDTH = 92;
	private const float EXIT_BUTTON_HEIGHT = 93;
	
	//	splorb spot camera
	private Camera m_InclineCam;
	//	main camera
	private Camera m_MainCamera;
	//	main GUI
	private MainGui m_MainGui;
	//	splorb Instantiator
	private SplorbItemInstantiator m_SplorbInstantiator;
	//	Character Controller
	private ThirdPersonController m_Controller;
	//	if the splorb has been completed or not
	private bool m_HasLeverFulcrumSplorb;
	private bool m_HasInclineSplorb;
	private bool m_HasPulleySplorb;
	private bool m_HasScrewSplorb;
	private bool m_HasWheelAxleSplorb;
	//	Renderers
	private Renderer m_RampRender;
	//	splorb game objects
	private GameObject m_LeverFulcrumSplorb;
	private GameObject m_PulleySplorb;
	private GameObject m_ScrewSplorb;
    private GameObject m_WheelAxleSplorb;
    //  Exit Button Texture
    public GUIStyle m_ExitStyle;
    private Vector2 m_ExitButtonPos;
    //  GUI Display
    private bool m_DisplayGui;
	

	/// <summary>
 	/// sets references and listeners
 	/// </summary>
    void Awake()
    {		
		//	set the reference
        SetReferences();
        //  set the positions for buttons which exit this station
        SetButtonPositions();
		//	read the splorb data
		ReadSplorbData();
		//	remove splorbs (alike to instantiating default awareness splorb)
		RemoveSplorbs();
		//	listeners
		AddListeners();
    }
	
	/// <summary>
	/// Sets player references.
	/// </summary>
	void Start ()
	{
		// Runs in Start rather than Awake so the "/Player" object exists and its components are
		// attached; until then m_Controller and m_SplorbInstantiator are null, and OnTriggerEnter
		// dereferences both.
		SetPlayerReferences();
	}
	
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="pCollider">P collider.</param>
	void OnTriggerEnter( Collider pCollider )
	{
		//	abort the reward sequence
		Messenger.Invoke("ABORT_REWARD");
		
		// Only a collider whose object is named exactly "Player" opens the station; the reward
		// abort above fires for any collider entering.
		if (pCollider.name == "Player"){
			
			//	set the boolean to true
			m_DisplayGui = true;
			
			//	Disable Aspects of Scene
			m_MainGui.enabled = false;
			// The main camera is switched off before the station camera is switched on, so only
			// one camera renders while the player is at this station.
			m_MainCamera.enabled = false;
			m_InclineCam.enabled = true;
			// Speed is zeroed before the controller is disabled, so the player does not keep the
			// momentum of walking in when control returns on exit.
			m_Controller.SetSpeed(0);
			m_Controller.enabled = false;
			m_SplorbInstantiator.enabled = false;
			
			//	Add Controller Listeners
			AddControllerListeners();			

			//send message that mini game started
			Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT");
			
			// RFID
			Messenger<string,string>.AddListener("RfidCardSwiped", onRfidCardSwiped);
		}
	}
	
	/// <summary>
	/// Raises the exit button click event.
	/// </summary>
	private void OnExitButtonClick()
	{
		//	Set boolean - display gui
		m_DisplayGui = false;
		
		//  Enable Aspects of Scenes
		m_MainGui.enabled = true;
		m_MainCamera.enabled = true;
		m_InclineCam.enabled = false;
		m_Controller.enabled = true;
		m_SplorbInstantiator.enabled = true;
		
		//	Remove Controller Listners
		RemoveControllerListeners();
		
		// Remove RFID Listener
		Messenger<string,string>.RemoveListener("RfidCardSwiped", onRfidCardSwiped);
		
		//send message that mini game ended
		Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT");		
	}
	
	/// <summary>
	/// Adds the controller listeners.
	/// </summary>
	private void AddControllerListeners()
	{
		//	add listener for MINI_GAME_END - coming from external controllers
		Messenger<string>.AddListener("MINI_GAME_END", ExitReceivedFromExternal);
	}

	/// <summary>
	/// Removes the controller listeners.
	/// </summary>
	private void RemoveControllerListeners()
	{
		//	remove listener for the gui callback
		Messenger<string>.RemoveListener("MINI_GAME_END", ExitReceivedFromExternal);
	}

	/// <summary>
	/// Exits the received from external.
	/// </summary>
	/// <param name="pGameName">P game name.</param>
	private void ExitReceivedFromExternal( string pGameName )
	{
		// MINI_GAME_END is heard from every station, and this class also sends it on exit; only
		// this station's id closes it here.
		if (pGameName.Equals("MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT"))
		{
			// OnExitButtonClick removes this listener and then invokes MINI_GAME_END again with
			// the same id, so the handler is already gone when that echo arrives.
			OnExitButtonClick();
		}
	}
	
	/// <summary>
	/// Raises the GUI event.
	/// </summary>
	void OnGUI()
	{		
		// OnGUI runs every frame, but the exit button and the shortcut keys only respond while the
		// player is at this station.
		if (m_DisplayGui)
		{
			Event thisEvent = Event.current;
			
	        //  Exit Button
	        Rect buttonRect = new Rect(m_ExitButtonPos.x, m_ExitButtonPos.y, EXIT_BUTTON_WIDTH, EXIT_BUTTON_HEIGHT);
	        
	        //  allow user to go back to fast travel if desired
	        if (GUI.Button(buttonRect, "", m_ExitStyle)){
	        	//	funciton on button press
	            OnExitButtonClick();
	        }
			
			// OnGUI runs for the key-down and again for the key-up of the same key press, so only
			// the key-down counts as a swipe.
			switch (thisEvent.type == EventType.KeyDown ? thisEvent.keyCode : KeyCode.None)
			{
			case KeyCode.Alpha1:
				if (thisEvent.shift)
				{
					onRfidCardSwiped("Splorb 1","");
				}
				break;
				
			case KeyCode.Alpha2:
				if (thisEvent.shift)
				{
					onRfidCardSwiped("Splorb 2","");
				}
				break;
				
			case KeyCode.Alpha3:
				if (thisEvent.shift)
				{
					onRfidCardSwiped("Splorb 3","");
				}
				break;
				
			case KeyCode.Alpha4:
				if (thisEvent.shift)
				{
					onRfidCardSwiped("Splorb 4","");
				}
				break;
				
			case KeyCode.Alpha5:
				if (thisEvent.shift)
				{
					onRfidCardSwiped("Splorb 5","");
				}
				break;
			}
		}	
	}
	
	/// <summary>
 	/// On the rfid card swipe show awareness text
 	/// </summary>
	private void onRfidCardSwiped(string pRFID, string pTag)
	{
		switch (pRFID)
		{
		// "Splorb 1" to "Splorb 5" map to lever, incline, pulley, screw and wheel. Only incline
		// rebuilds this ramp. A part that has not been collected falls through to INVALID_SWIPE.
		case "Splorb 1":
			if (m_HasLeverFulcrumSplorb)
			{
				CreateWrongSplorb(m_LeverFulcrumSplorb);
				return; // EARLY OUTTTTT!
			}
			break;
		case "Splorb 2":
			if (m_HasInclineSplorb)
			{
				// Station 4 completion is reported only when the incline is placed.
				Messenger<int>.Invoke("RocketRideStationComplete", (int)RocketLevelWaypoints.INCLINE);
				CreateCorrectSplorb();
				return; // EARLY OUTTTTT!
			}
			break;
		case "Splorb 3":
			if (m_HasPulleySplorb)
			{
				CreateWrongSplorb(m_PulleySplorb);
				return; // EARLY OUTTTTT!
			}
			break;
		case "Splorb 4":
			if (m_HasScrewSplorb)
			{
				CreateWrongSplorb(m_ScrewSplorb);
				return; // EARLY OUTTTTT!
			}
			break;
		case "Splorb 5":
			if (m_HasWheelAxleSplorb)
			{
				CreateWrongSplorb(m_WheelAxleSplorb);
				return; // EARLY OUTTTTT!
			}
			break;
		}
		
		Messenger.Invoke("INVALID_SWIPE");
	}
	
	/// <summary>
	/// Creates the correct splorb.
	/// </summary>
	private void CreateCorrectSplorb()
	{
		// Hides every wrong model first, so a correct swipe after a wrong one leaves only the ramp
		// showing.
		RemoveSplorbs();
		
		// Machine Materials
		m_RampRender.enabled = true;

		//	send message that the ramp was created
		Messenger<bool>.Invoke("RocketRideSplorbRamp", true);
	}
	
	/// <summary>
	/// Creates the wrong splorb.
	/// </summary>
	/// <param name="pGameObject">P game object.</param>
	private void CreateWrongSplorb( GameObject pGameObject )
	{
		RemoveSplorbs();
		// Exactly one wrong model is shown, because RemoveSplorbs has just hidden the ramp and all
		// the other models.
		pGameObject.SetActiveRecursively(true);

		//	send message that the ramp was removed
		Messenger<bool>.Invoke("RocketRideSplorbRamp", false);
	}
	
	/// <summary>
 	/// deactivate the splorbs
 	/// </summary>
	private void RemoveSplorbs()
	{	
		// Materials
		m_RampRender.enabled = false;
		
		//	deactivate all gameobjects
		m_LeverFulcrumSplorb.SetActiveRecursively(false);
		m_PulleySplorb.SetActiveRecursively(false);
		m_ScrewSplorb.SetActiveRecursively(false);
		m_WheelAxleSplorb.SetActiveRecursively(false);
	}

	/// <summary>
	/// Adds listeners to messenger events
	/// </summary>
	private void AddListeners(){
		//	listen for this scene being unloaded
		Messenger.AddListener("P429SceneUnload", RemoveListeners);
		//	listen for cheat to show all splorbs
		Messenger.AddListener("SplorbAllItemsCheat", OnCheatEnabled);
	}
	
	
	/// <summary>
	/// Removes listeners to messenger events
	/// </summary>
	private void RemoveListeners()
	{
		//	stop listening for this scene being unloaded
		Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
		// Removing the cheat listener again is harmless if OnCheatEnabled already removed it,
		// provided Messenger tolerates a removal that has no matching listener.
		Messenger.RemoveListener("SplorbAllItemsCheat", OnCheatEnabled);
		
		//	remove rfid listener
		Messenger<string,string>.RemoveListener("RfidCardSwiped", onRfidCardSwiped);
		RemoveControllerListeners();
	}
	
	/// <summary>
	/// Called when the cheat is enabled
	/// </summary>
	private void OnCheatEnabled()
	{
		//	remove this listener
		Messenger.RemoveListener("SplorbAllItemsCheat", OnCheatEnabled);
		//	read in the splorb data
		ReadSplorbData();
	}
	
	/// <summary>
 	/// set references
 	/// </summary>
	private void SetReferences(){
		
		// Each Find below uses an absolute scene path. Renaming or reparenting any of these
		// objects returns null, and the following .renderer or .camera access then throws during
		// Awake.
		GameObject mainGUI = GameObject.Find("/Main GUI");
		
		//	splorbs
		m_RampRender = GameObject.Find("/IncredibleMachine_Faster/inside_rocket_ride/polySurface392/polySurface447").renderer;
		m_LeverFulcrumSplorb = GameObject.Find("/IncorrectIncline/IncorrectIncline-Lever");
		m_PulleySplorb = GameObject.Find("/IncorrectIncline/IncorrectIncline-Pulley");
		m_ScrewSplorb = GameObject.Find("/IncorrectIncline/IncorrectIncline-Screw");   
		m_WheelAxleSplorb = GameObject.Find("/IncorrectIncline/IncorrectIncline-Wheel");		
			
		//	Cameras
		m_MainCamera = GameObject.Find("/Main Camera").camera;  
		m_InclineCam = GameObject.Find("/Cameras_Platform/Station_5_Camera").camera;		
			
		// An early return leaves m_DisplayGui at its default, which is also false, so the later
		// assignment only matters when every lookup has succeeded.
		if (mainGUI != null)
		{
			m_MainGui = mainGUI.GetComponent<MainGui>();
			if (m_MainGui == null)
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
		
		//	test for null mainCamera
		if (m_MainCamera == null)
		{
			Debug.Log("The '/Main Camera' game object could not be located.");
			return;
		}
		
		//	set boolean to false
		m_DisplayGui = false;
	}
	
	
	/// <summary>
	/// Sets the player references.
	/// </summary>
	private void SetPlayerReferences()
	{
		GameObject player = GameObject.Find("/Player");
		
		//	if we have the player game object
		if (player != null)
		{
			m_Controller = player.GetComponent<ThirdPersonController>();
			m_SplorbInstantiator = player.GetComponent<SplorbItemInstantiator>();
			if (m_Controller == null)
			{
				Debug.Log("The 'ThirdPersonController' component could not be found on the '/Player' game object.");
				return;
			}
		}
		else
		{
			Debug.Log("The '/Player' game object could not be located.");
			return;
		}
	}

	/// <summary>
 	/// read in the splorb data
 	/// </summary>
	private void ReadSplorbData(){
		
		//	get the booleans
		m_HasLeverFulcrumSplorb = SplorbData.IsSplorbFull("LeverFulcrumSplorbList");
		// The incline flag decides whether "Splorb 2" gives the correct result here. It is read in
		// Awake and again after the cheat, so collections made during the scene are not seen until
		// then.
		m_HasInclineSplorb = SplorbData.IsSplorbFull("InclineSplorbList");
		m_HasPulleySplorb = SplorbData.IsSplorbFull("PulleySplorbList");
		m_HasScrewSplorb = SplorbData.IsSplorbFull("ScrewSplorbList");
		m_HasWheelAxleSplorb = SplorbData.IsSplorbFull("WheelAxleSplorbList");		
	}

}
