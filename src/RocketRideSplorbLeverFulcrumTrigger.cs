using UnityEngine;

/*****************************************************************************
 *
 * Title: Rocket Ride Station 1 Splorb Trigger
 * Date: 2/19/13
 * Last Updated: 2/20/13
 * Version: 1.0
 *
 *****************************************************************************/
public partial class RocketRideSplorbLeverFulcrumTrigger : MonoBehaviour
{
    private const float EXIT_BUTTON_WIDTH = 92f;
    private const float EXIT_BUTTON_HEIGHT = 93f;

    public GUIStyle m_ExitStyle;

    private Vector2 m_ExitButtonPos;
    private Camera m_LeverCam;
    private Camera m_MainCamera;
    private SplorbItemInstantiator m_SplorbInstantiator;
    private ThirdPersonController m_Controller;
    private MainGui m_MainGui;

    private bool m_HasLeverFulcrumSplorb;
    private bool m_HasInclineSplorb;
    private bool m_HasPulleySplorb;
    private bool m_HasScrewSplorb;
    private bool m_HasWheelAxleSplorb;

    private Renderer m_FulcrumRender;
    private Renderer m_LeverRender;
    private Renderer m_InclineSplorb;
    private Renderer m_PulleySplorb;
    private Renderer m_ScrewSplorb;
    private Renderer m_WheelAxleSplorb;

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
        // This has to run after SetReferences, because it writes to every renderer that
        // SetReferences looks up, so the station starts with no part showing.
        RemoveSplorbs();

        // Only the scene-unload and cheat listeners are registered here. The card-swipe listener
        // is added only while the child is at the station.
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
        // Runs in Start rather than Awake, so the player's components are looked up after every
        // object's Awake has run.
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
        // This fires on every trigger entry, including colliders that are not the player.
        Messenger.Invoke("ABORT_REWARD");

        // Either player object name enters the station. The pulley station accepts only "Player".
        if (pCollider.name.Equals("Player") ||
            pCollider.name.Equals("MaleJetpack"))
        {
            m_DisplayGui              = true;
            m_MainGui.enabled         = false;
            m_MainCamera.enabled      = false;
            m_LeverCam.enabled        = true;
            // The speed is zeroed before the controller is disabled, so the player does not keep
            // its speed when control comes back on exit.
            m_Controller.SetSpeed(0);
            m_Controller.enabled      = false;
            m_SplorbInstantiator.enabled = false;

            // This listens for MINI_GAME_END so another sender can close the station. The exit
            // path removes the listener again before this class sends its own MINI_GAME_END, so it
            // does not handle its own message.
            AddControllerListeners();

            // Both stations send this same mini-game ID. A MINI_GAME_END with this ID therefore
            // closes whichever station is listening at the time.
            Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT");
            // Swipes are handled only between entry and exit. The same delegate is removed in
            // OnExitButtonClick and in RemoveListeners.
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
        m_LeverCam.enabled        = false;
        m_Controller.enabled      = true;
        m_SplorbInstantiator.enabled = true;

        // The listener is removed before MINI_GAME_END is sent below. If this order is reversed,
        // ExitReceivedFromExternal would call this method again during the invoke.
        RemoveControllerListeners();

        Messenger<string, string>.RemoveListener("RfidCardSwiped",  onRfidCardSwiped );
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
            // The button is a fixed 92 x 93 pixels, placed at m_ExitButtonPos.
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
            // Splorb 1 is the lever and fulcrum, the right part for this station. Cards 2 to 5
            // each show their matching wrong part.
            case "Splorb 1":
            // A token counts only when SplorbData reports its list as full. The flags are read in
            // Awake and again after the cheat, but not on every swipe.
            if (m_HasLeverFulcrumSplorb)
            {
                // Station index 0 is reported only when the lever and fulcrum are placed.
                Messenger<int>.Invoke("RocketRideStationComplete", (int)RocketLevelWaypoints.LEVER);
                CreateCorrectSplorb();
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

            case "Splorb 3":
            if (m_HasPulleySplorb)
            {
                CreateWrongSplorb(m_PulleySplorb);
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
        // All parts are cleared first, so only one part shows at a time after repeated swipes.
        RemoveSplorbs();
        m_FulcrumRender.enabled = true;
        m_LeverRender.enabled   = true;
        // true means the correct part was placed. CreateWrongSplorb sends false on the same
        // message.
        Messenger<bool>.Invoke("RocketRideSplorbLeverFulcrum", true);
    }


    /*****************************************************************************
    * 
    *  Method Name: CreateWrongSplorb
    *  Created On: 2/21/13
    *  Modified On: 2/21/13
    * 
    *  Description: Create the wrong splorb based on the Renderer passed in.
    *  
    *  Inputs: Renderer
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void CreateWrongSplorb(Renderer pRenderer)
    {
        RemoveSplorbs();
        // The caller passes one of the four wrong-part renderers that were looked up in
        // SetReferences.
        pRenderer.enabled = true;
        Messenger<bool>.Invoke("RocketRideSplorbLeverFulcrum", false);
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
        // Every renderer in this list must have been found in SetReferences. The Find calls there
        // are not null-checked, so a missing scene object fails at the Find call itself.
        m_FulcrumRender.enabled = false;
        m_LeverRender.enabled   = false;
        m_InclineSplorb.enabled = false;
        m_PulleySplorb.enabled  = false;
        m_ScrewSplorb.enabled   = false;
        m_WheelAxleSplorb.enabled = false;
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
        // Listeners are removed when this scene unload message arrives.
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
        // These removals also cover the case where the scene unloads while a child is still at the
        // station.
        Messenger<string, string>.RemoveListener("RfidCardSwiped",  onRfidCardSwiped );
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

        // Refreshes the token flags so the cheat's full lists are seen on the next swipe.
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
        // These scene paths are absolute and must match the hierarchy exactly. If a name changes,
        // Find returns null and the .renderer or .camera access fails there.
        m_LeverRender           = GameObject.Find("/IncredibleMachine_Faster/inside_rocket_ride/polySurface345").renderer;
        m_FulcrumRender         = GameObject.Find("/IncredibleMachine_Faster/inside_rocket_ride/polySurface395/polySurface462").renderer;
        m_InclineSplorb         = GameObject.Find("/IncorrectLever/IncorrectLever-Incline").renderer;
        m_PulleySplorb          = GameObject.Find("/IncorrectLever/IncorrectLever-Pulley").renderer;
        m_ScrewSplorb           = GameObject.Find("/IncorrectLever/IncorrectLever-Screw").renderer;
        m_WheelAxleSplorb       = GameObject.Find("/IncorrectLever/IncorrectLever-Wheel").renderer;
        m_MainCamera            = GameObject.Find("/Main Camera").camera;
        m_LeverCam            = GameObject.Find("/Cameras_Platform/Station_1_Camera").camera;

        // Only the main GUI and the main camera are checked. The early returns skip the
        // m_DisplayGui reset below, but each failure is only logged.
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
        // The player is looked up only at "/Player". The other collider name accepted in
        // OnTriggerEnter is not used to find the controller.
        GameObject player       = GameObject.Find("/Player");

        if (player != null)
        {
            m_Controller = player.GetComponent<ThirdPersonController>();
            // This component is not null-checked, but OnTriggerEnter and OnExitButtonClick both
            // use it.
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
            // Each flag is true only when that token's list is full. A partly collected token
            // leads to INVALID_SWIPE.
            m_HasLeverFulcrumSplorb = SplorbData.IsSplorbFull("LeverFulcrumSplorbList");
            m_HasInclineSplorb = SplorbData.IsSplorbFull("InclineSplorbList");
            m_HasPulleySplorb = SplorbData.IsSplorbFull("PulleySplorbList");
            m_HasScrewSplorb = SplorbData.IsSplorbFull("ScrewSplorbList");
            m_HasWheelAxleSplorb = SplorbData.IsSplorbFull("WheelAxleSplorbList");
        }
}
