using UnityEngine;

/*****************************************************************************
 *
 * Title: Rocket Ride Station 3 Splorb Trigger
 * Date: 2/19/13
 * Last Updated: 2/20/13
 * Version: 1.0
 *
 *****************************************************************************/
public partial class RocketRideSplorbPulleyTrigger : MonoBehaviour
{
    private const float EXIT_BUTTON_WIDTH = 92f;
    private const float EXIT_BUTTON_HEIGHT = 93f;
    public GUIStyle m_ExitStyle;

    private Vector2 m_ExitButtonPos;
    private Camera m_PulleyCam;
    private Camera m_MainCamera;
    private SplorbItemInstantiator m_SplorbInstantiator;
    private ThirdPersonController m_Controller;
    private MainGui m_MainGui;

    private bool m_HasLeverFulcrumSplorb;
    private bool m_HasInclineSplorb;
    private bool m_HasPulleySplorb;
    private bool m_HasScrewSplorb;
    private bool m_HasWheelAxleSplorb;

    private Renderer m_LeftRopeRender;
    private Renderer m_RightRopeRender;
    private Renderer m_WheelRender;
    /// <summary>
    /// The wrong parts are kept as whole GameObjects and switched on and off recursively, unlike
    /// the lever station, which uses single renderers.
    /// </summary>
    private GameObject m_InclineSplorb;
    private GameObject m_LeverFulcrumSplorb;
    private GameObject m_ScrewSplorb;
    private GameObject m_WheelAxleSplorb;

    private bool m_DisplayGui;

        
    /*****************************************************************************
    * 
    *  Method Name: Awake
    *  Created On: 2/19/13
    *  Modified On: 2/20/13
    * 
    *  Description: Initialize variables and references.
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void Awake()
    {
        SetReferences();
        SetButtonPositions();
        ReadSplorbData();
        // This has to run after SetReferences, because it uses every object SetReferences found.
        // It hides the pulley and every wrong part.
        RemoveSplorbs();

        AddListeners();
    }


    /*****************************************************************************
    * 
    *  Method Name: Start
    *  Created On: 2/10/13
    *  Modified On: 2/28/13
    * 
    *  Description: Set player references.
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void Start()
    {
        // Runs in Start so the player's components are looked up after every object's Awake has
        // run.
        SetPlayerReferences();
    }


    /*****************************************************************************
    * 
    *  Method Name: OnTriggerEnter
    *  Created On: 2/19/13
    *  Modified On: 2/20/13
    * 
    *  Description: Enter the mini-game.
    *  
    *  Inputs: Collider
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void OnTriggerEnter(Collider pCollider)
    {
        // This fires on every trigger entry, before the collider name is checked.
        Messenger.Invoke("ABORT_REWARD");

        // Only a collider named "Player" enters this station.
        if (pCollider.name.Equals("Player"))
        {
            m_DisplayGui              = true;
            m_MainGui.enabled         = false;
            m_MainCamera.enabled      = false;
            m_PulleyCam.enabled       = true;
            // The speed is zeroed before the controller is disabled, so the player does not keep
            // its speed when control comes back on exit.
            m_Controller.SetSpeed(0);
            m_Controller.enabled      = false;
            m_SplorbInstantiator.enabled = false;

            AddControllerListeners();

            // This uses the same mini-game ID as the lever station, so a MINI_GAME_END with this
            // ID closes whichever station is listening.
            Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT");
            // Swipes are handled only between entry and exit. The same delegate is removed on exit
            // and on scene unload.
            Messenger<string, string>.AddListener("RfidCardSwiped",  onRfidCardSwiped);
        }
    }


    /*****************************************************************************
    * 
    *  Method Name: OnExitButtonClick
    *  Created On: 2/20/13
    *  Modified On: 2/20/13
    * 
    *  Description: Disable the mini-game.
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void OnExitButtonClick()
    {
        m_DisplayGui              = false;
        m_MainGui.enabled         = true;
        m_MainCamera.enabled      = true;
        m_PulleyCam.enabled       = false;
        m_Controller.enabled      = true;
        m_SplorbInstantiator.enabled = true;

        // The listener is removed before MINI_GAME_END is sent below, so this method is not called
        // again from its own message.
        RemoveControllerListeners();
        
        Messenger<string, string>.RemoveListener("RfidCardSwiped",  onRfidCardSwiped);
        Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT");
    }


    /*****************************************************************************
    * 
    *  Method Name: AddControllerListeners
    *  Created On: 10/29/13
    * 
    *  Description: adds the local controller listeners
    *  
    *  Inputs: N/A
    *  Return: N/A
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void AddControllerListeners()
    {
        Messenger<string>.AddListener("MINI_GAME_END", ExitReceivedFromExternal);
    }


    /*****************************************************************************
    * 
    *  Method Name: RemoveControllerListeners
    *  Created On: 10/29/13
    * 
    *  Description: removes the local controller listeners
    *  
    *  Inputs: N/A
    *  Return: N/A
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void RemoveControllerListeners()
    {
        Messenger<string>.RemoveListener("MINI_GAME_END", ExitReceivedFromExternal);
    }


    /*****************************************************************************
    * 
    *  Method Name: ExitReceivedFromExternal
    *  Created On: 10/29/13
    * 
    *  Description: Handles the message from an external source that says this mini game is ending
    *  
    *  Inputs: string
    *  Return: N/A
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void ExitReceivedFromExternal(string pGameName)
    {
        // Ignores MINI_GAME_END messages for other mini-games.
        if (pGameName.Equals("MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT"))
        {
            OnExitButtonClick();
        }
    }


    /*****************************************************************************
    * 
    *  Method Name: OnGUI
    *  Created On: 2/20/13
    *  Modified On: 2/21/13
    * 
    *  Description: Show the gui for the mini-game.
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void OnGUI()
    {
        if (m_DisplayGui)
        {
            Event currentEvent        = Event.current;
            Rect exitButton           = new Rect(m_ExitButtonPos.x, m_ExitButtonPos.y, EXIT_BUTTON_WIDTH, EXIT_BUTTON_HEIGHT);

            if (GUI.Button (exitButton, "", m_ExitStyle))
            { 
                OnExitButtonClick();
            } 

            // Shift plus a number key from 1 to 5 acts as a swipe of "Splorb 1" to "Splorb 5".
            // OnGUI sees the same keyCode in the key-down and the key-up event, so only the key-down
            // counts as a swipe.
            switch (currentEvent.type == EventType.KeyDown ? currentEvent.keyCode : KeyCode.None) 
            {
                case KeyCode.Alpha1:
                    if (currentEvent.shift) { onRfidCardSwiped( "Splorb 1", "" ); }
                    break;

                case KeyCode.Alpha2:
                    if (currentEvent.shift) { onRfidCardSwiped( "Splorb 2", "" ); }
                    break;

                case KeyCode.Alpha3:
                    if (currentEvent.shift) { onRfidCardSwiped( "Splorb 3", "" ); }
                    break;

                case KeyCode.Alpha4:
                    if (currentEvent.shift) { onRfidCardSwiped( "Splorb 4", "" ); }
                    break;

                case KeyCode.Alpha5:
                    if (currentEvent.shift) { onRfidCardSwiped( "Splorb 5", "" ); }
                    break;
            }
        }
    }


    /*****************************************************************************
    * 
    *  Method Name: onRfidCardSwiped
    *  Created On: 2/20/13
    *  Modified On: 2/21/13
    * 
    *  Description: Set up the mini-game based on the card that was swiped.
    *  
    *  Inputs: string, string
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void onRfidCardSwiped ( string pRFID, string pTag  )
    {
        switch (pRFID)
        {
            case "Splorb 1":
            if (m_HasLeverFulcrumSplorb)
            {
                CreateWrongSplorb(m_LeverFulcrumSplorb);
            }
            else
            {
                Messenger.Invoke("INVALID_SWIPE");
            }
            break;

            case "Splorb 2":
            if (m_HasInclineSplorb)
            {
                CreateWrongSplorb(m_InclineSplorb);
            }
            else
            {
                Messenger.Invoke("INVALID_SWIPE");
            }
            break;

            // Splorb 3 is the pulley, the right part here. Cards 1, 2, 4 and 5 show their matching
            // wrong part.
            case "Splorb 3":
            if (m_HasPulleySplorb)
            {
                // Station index 2 is reported only when the pulley is placed.
                Messenger<int>.Invoke("RocketRideStationComplete", (int)RocketLevelWaypoints.PULLEY);
                CreateCorrectSplorb();
            }
            else
            {
                Messenger.Invoke("INVALID_SWIPE");
            }
            break;

            case "Splorb 4":
            if (m_HasScrewSplorb)
            {
                CreateWrongSplorb(m_ScrewSplorb);
            }
            else
            {
                Messenger.Invoke("INVALID_SWIPE");
            }
            break;

            case "Splorb 5":
            if (m_HasWheelAxleSplorb)
            {
                CreateWrongSplorb(m_WheelAxleSplorb);
            }
            else
            {
                Messenger.Invoke("INVALID_SWIPE");
            }
            break;

            // Any card ID other than the five token names counts as an invalid swipe.
            default:
            Messenger.Invoke("INVALID_SWIPE");
            break;
        }
    }


    /*****************************************************************************
    * 
    *  Method Name: CreateCorrectSplorb
    *  Created On: 2/21/13
    *  Modified On: 2/21/13
    * 
    *  Description: Create the correct splorb.
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void CreateCorrectSplorb()
    {
        // All parts are cleared first, so a wrong part never stays visible beside the pulley.
        RemoveSplorbs();
        // The correct pulley is made of both rope pieces and the wheel, and all three are shown
        // together.
        m_LeftRopeRender.enabled  = true;
        m_RightRopeRender.enabled = true;
        m_WheelRender.enabled     = true;
        Messenger<bool>.Invoke("RocketRideSplorbPulley", true);
    }


    /*****************************************************************************
    * 
    *  Method Name: CreateWrongSplorb
    *  Created On: 2/21/13
    *  Modified On: 2/21/13
    * 
    *  Description: Create the wrong splorb based on the GameObject passed in.
    *  
    *  Inputs: GameObject
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void CreateWrongSplorb(GameObject pGameObject)
    {
        RemoveSplorbs();
        // This switches on the object and all of its children, matching how RemoveSplorbs switches
        // them off.
        pGameObject.SetActiveRecursively(true);
        Messenger<bool>.Invoke("RocketRideSplorbPulley", false);
    }


    /*****************************************************************************
    * 
    *  Method Name: RemoveSplorbs
    *  Created On: 2/21/13
    *  Modified On: 2/21/13
    * 
    *  Description: Removes splorbs
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void RemoveSplorbs()
    {
        m_LeftRopeRender.enabled  = false;
        m_RightRopeRender.enabled = false;
        m_WheelRender.enabled     = false;
        // Deactivated objects cannot be found by GameObject.Find again. They must stay referenced
        // in these fields after SetReferences.
        m_InclineSplorb.SetActiveRecursively(false);
        m_LeverFulcrumSplorb.SetActiveRecursively(false);
        m_ScrewSplorb.SetActiveRecursively(false);
        m_WheelAxleSplorb.SetActiveRecursively(false);
    }


    /*****************************************************************************
    * 
    *  Method Name: AddListeners
    *  Created On: 2/21/13
    *  Modified On: 2/21/13
    * 
    *  Description: Add listeners.
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void AddListeners()
    {
        Messenger.AddListener("P429SceneUnload",        RemoveListeners);
        Messenger.AddListener("SplorbAllItemsCheat",    OnCheatEnabled);
    }


    /*****************************************************************************
    * 
    *  Method Name: RemoveListeners
    *  Created On: 2/21/13
    *  Modified On: 2/21/13
    * 
    *  Description: Remove listeners.
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void RemoveListeners()
    {
        Messenger.RemoveListener("P429SceneUnload",     RemoveListeners);
        Messenger.RemoveListener("SplorbAllItemsCheat", OnCheatEnabled);
        // These removals also cover a scene unload while a child is still at the station.
        Messenger<string, string>.RemoveListener("RfidCardSwiped",  onRfidCardSwiped);
        RemoveControllerListeners();
    }


    /*****************************************************************************
    * 
    *  Method Name: OnCheatEnabled
    *  Created On: 2/21/13
    *  Modified On: 2/21/13
    * 
    *  Description: Read in the splorb data after the cheat is enabled.
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void OnCheatEnabled()
    {
        // The cheat is handled only once. After this, a repeated cheat message is ignored.
        Messenger.RemoveListener("SplorbAllItemsCheat", OnCheatEnabled);

        ReadSplorbData();
    }


    /*****************************************************************************
    * 
    *  Method Name: SetReferences
    *  Created On: 2/19/13
    *  Modified On: 2/20/13
    * 
    *  Description: Set script references.
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: Checks to see if the reference is null.
    * 
    *****************************************************************************/
    void SetReferences()
    {
        GameObject mainGui      = GameObject.Find("/Main GUI");
        // These scene paths are absolute. The wrong-part objects must be active at Awake, or Find
        // returns null and RemoveSplorbs fails.
        m_LeftRopeRender        = GameObject.Find("/IncredibleMachine_Faster/pasted__pCylinder14").renderer;
        m_RightRopeRender       = GameObject.Find("/IncredibleMachine_Faster/RopeFix/pCylinder14").renderer;
        m_WheelRender           = GameObject.Find("/IncredibleMachine_Faster/inside_rocket_ride/polySurface387").renderer;
        m_InclineSplorb         = GameObject.Find("/IncorrectPulley/IncorrectPulley-Incline");
        m_LeverFulcrumSplorb    = GameObject.Find("/IncorrectPulley/IncorrectPulley-Lever");
        m_ScrewSplorb           = GameObject.Find("/IncorrectPulley/IncorrectPulley-Screw");
        m_WheelAxleSplorb       = GameObject.Find("/IncorrectPulley/IncorrectPulley-Wheel");
        m_MainCamera            = GameObject.Find("/Main Camera").camera;
        m_PulleyCam             = GameObject.Find("/Cameras_Platform/Station_3_Camera").camera;

        // Only the main GUI and the main camera are checked. An early return leaves m_DisplayGui
        // at its default value.
        if (mainGui != null)
        {
            m_MainGui = mainGui.GetComponent<MainGui>();

            if (m_MainGui == null)
            {
                Debug.Log("The MainGui component of '/Main GUI' could not be located.");
                return;
            }
        }
        else
        {
            Debug.Log("The '/Main GUI' game object could not be located. This component should be NOT be enabled during Awake().  Enabled == " + base.enabled);
            return;
        }

        if (m_MainCamera == null)
        {
            Debug.Log("The '/Main Camera' game object could not be located.");
            return;
        }

        m_DisplayGui              = false;
    }


    /*****************************************************************************
    * 
    *  Method Name: SetPlayerReferences
    *  Created On: 2/28/13
    *  Modified On: 2/28/13
    * 
    *  Description: Set script references.
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: Checks to see if the reference is null.
    * 
    *****************************************************************************/
    void SetPlayerReferences()
    {
        GameObject player       = GameObject.Find("/Player");

        if (player != null)
        {
            m_Controller = player.GetComponent<ThirdPersonController>();
            // This component is not null-checked, but it is used on entry and on exit.
            m_SplorbInstantiator = player.GetComponent<SplorbItemInstantiator>();

            if (m_Controller == null)
            {
                Debug.Log("The 'ThirdPersonController' component could not be found on the '/Player' game object.");
            }
        }
        else
        {
            Debug.Log("The '/Player' game object could not be located.");
        }
    }



    /*****************************************************************************
        * 
        *  Method Name: ReadSplorbData
        *  Created On: 2/21/13
        *  Modified On: 7/3/13
        * 
        *  Description: Read the splorb data and set splorbs appropriately
        *  
        *  Inputs: None
        *  Return: Nothing
        * 
        *  Error Handling: None
        * 
        *****************************************************************************/
        void ReadSplorbData()
        {
            // Each flag is true only when that token's list is full. The flags are refreshed in
            // Awake and after the cheat.
            m_HasLeverFulcrumSplorb = SplorbData.IsSplorbFull("LeverFulcrumSplorbList");
            m_HasInclineSplorb = SplorbData.IsSplorbFull("InclineSplorbList");
            m_HasPulleySplorb = SplorbData.IsSplorbFull("PulleySplorbList");
            m_HasScrewSplorb = SplorbData.IsSplorbFull("ScrewSplorbList");
            m_HasWheelAxleSplorb = SplorbData.IsSplorbFull("WheelAxleSplorbList");
        }
}
