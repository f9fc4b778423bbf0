using UnityEngine;
using System.Collections;

///////////////////////////////////////////////////////////////////////////////
//
//	Script for the third station challenge on Cyron. Starting the challenge
//  requires the player to travel to a waypoint. When the challenge starts, the
//  player must open the Viewer from the main GUI.
//
///////////////////////////////////////////////////////////////////////////////

public partial class CyronTerminalThree : MonoBehaviour
{
    #region PRIVATE VARIABLES

    private AudioSource m_PlayerAudioSource;	// Audio source for playing audio clips
    private GameObject m_Player;						// Player
    private ThirdPersonController m_Controller;			// Player controller script component

    #endregion

    #region PUBLIC VARIABLES

    public AudioClip[] m_RacuAudioClips;		// Voice for Racu
    public Texture[] m_ControllerTextures;		// Keyboard textures
    public AudioClip m_SuccessAudioClip;		// Academy trainee approval

    public Texture m_ButtonIdentifierArrow;     // Arrow texture that shows what button to click

    #endregion

    #region BOOLEAN VARIABLES

    private bool m_DisplayVutronArrow;

    #endregion

    #region VECTOR2 VARIABLES
    private Vector2 m_VutronArrowPos;
    #endregion

    #region SCRIPT DECLARATIONS

    private CyronWaypointManager m_WaypointManager;	// Reference to the CyronWaypointManager script (for interaction with waypoints)
    private CyronTextPanelGUI m_DialogBox;				// Reference to the CyronTextPanelGUI script (for displaying text)

    #endregion

    #region PRIVATE VARIABLES

    private bool m_StationActive;						// True when this station is active

    #endregion

    private void Awake()
    {
        SetReferences();
        // Subscribed for the lifetime of the scene. RemoveListeners undoes these when
        // "P429SceneUnload" fires, so the handlers do not outlive this component.
        Messenger<int>.AddListener("CyronStationExit", OnStationExit);
        Messenger.AddListener("P429SceneUnload", RemoveListeners);

        m_StationActive = false;
        m_DisplayVutronArrow = false;
    }

    private void Start ()
    {
        SetPlayerReferences();
    }

    public void OnTriggerEnter(Collider pCollider)
    {
        // If there is no other waypoint active
        if (!m_WaypointManager.StationActive)
        {
            // Start a new waypoing
            m_WaypointManager.StationActive = true;
            // This local flag lets OnStationExit release the shared waypoint only when this
            // station started it.
            m_StationActive = true;

            //Disable the Gui buttons
            Messenger.Invoke("MainGuiDisableButtons");

            // Move the player to the start location
            pCollider.transform.position = new Vector3(-15.90786f, 0, -23.0465f);

            // Orientate the player to be looking down the terminal pipe
            pCollider.transform.eulerAngles = new Vector3(0, 270, 0);

            // Stop the player's movement temporarily
            m_Controller.SetSpeed(0);
            m_Controller.enabled = false;

            // Set button positions
            SetButtonPositions();
            //Start tutorial
            StartCoroutine(BeginStationTutorial());
        }
    }

    private void OnGUI() {
        if(m_DisplayVutronArrow) {
            Rect rect = new Rect(m_VutronArrowPos.x, m_VutronArrowPos.y, 49, 74);
            GUI.DrawTexture(rect, m_ButtonIdentifierArrow);
        }
    }

    private IEnumerator BeginStationTutorial()
    {
        // Explain the OSIT should be clicked
        m_PlayerAudioSource.clip = m_RacuAudioClips[0];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("At this station, you will learn about the very exciting VIEWER!");

        // The arrow appears 2.5 s into the clip. The following wait of length - 2.0 makes clip 1
        // start half a second after clip 0 ends.
        yield return new WaitForSeconds(2.5f);

        //Display arrow to point at the Viewer button
        m_DisplayVutronArrow = true;

        //Wait for audio to finish
        yield return new WaitForSeconds(m_RacuAudioClips[0].length - 2.0f); 

        // Play the instruction clip
        m_PlayerAudioSource.clip = m_RacuAudioClips[1];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("To see your Viewer, click the button on the bottom of your screen with a triangle on it!", m_PlayerAudioSource);

        // Listen for the player clicking on the OSIT GUI button
        Messenger.AddListener("MainGuiOsitClicked", OnEnterVutron);

        // Enable the Os-IT Button
        Messenger<string, bool>.Invoke("MainGuiEnableButton", "MainGuiOSITButton", true);
            
        //Wait for the explanation to be done
        yield return new WaitForSeconds(m_RacuAudioClips[1].length + 0.5f);

        // This hides the dialog only after the explanation. The arrow remains visible until the
        // Viewer button is clicked.
        m_DialogBox.enabled = false;
    }

    /// <summary>
    /// Called when the player clicks on the Os-IT GUI button
    /// </summary>
    private void OnEnterVutron()
    {
        // Remove the controller texture
        GUITexture controllerCard = GameObject.Find("/Challenge/Cards/TutorialController").GetComponent<GUITexture>();
        // The card hidden here is the same scene object the walking station uses.
        controllerCard.enabled = false;

        // Remove this event listener because we no longer need it
        Messenger.RemoveListener("MainGuiOsitClicked", OnEnterVutron);

        // Set the listeners to leave the VutronTask if the player leaves with GUI buttons
        Messenger.AddListener("MainGuiWalkClicked", PlayerLeftVutron);
        Messenger.AddListener("MainGuiLookClicked", PlayerLeftVutron);

        // Sends a message to the flash interface to open up the Vutron, where the challenge
        // begins immediately afterword
        FlashCommUtil.SendToFlash("tutorialStart", "");

        //Enable the Gui buttons
        Messenger.Invoke("MainGuiEnableButtons");

        //Don't display the Arrow
        m_DisplayVutronArrow = false;
    }

    /// <summary>
    /// Called when the player leaves the vutron with the GUI buttons
    /// </summary>
    private void PlayerLeftVutron()
    {
        // Remove the event listeners
        Messenger.RemoveListener("MainGuiWalkClicked", PlayerLeftVutron);
        Messenger.RemoveListener("MainGuiLookClicked", PlayerLeftVutron);

        // Complete the task
        StartCoroutine(AfterExitingVutron());
    }

    private IEnumerator AfterExitingVutron()
    {
        // Play a success audio
        m_PlayerAudioSource.clip = m_SuccessAudioClip;
        m_PlayerAudioSource.Play();
        yield return new WaitForSeconds(m_SuccessAudioClip.length + 0.5f);

        // Play an encouragement audio from sir Racu
        m_PlayerAudioSource.clip = m_RacuAudioClips[2];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("You now know about Viewer! Very good Trainee!");

        // Small break for realism
        yield return new WaitForSeconds(m_RacuAudioClips[2].length + 0.5f);

        // Hide the dialog box
        m_DialogBox.enabled = false;

        // Give movement back to the player
        m_Controller.enabled = true;

        // End the waypoint
        Messenger<int>.Invoke("CyronWaypointComplete", eWaypoint.CYRON_WAYPOINT_THREE);

        //Save achievement
        AchievementSaver saver = AchievementSaver.Initialize();
        // Achievement indices (0, 5) mark this station as done.
        saver.Write(0, 5);
    }

    private void OnStationExit(int pStationId)
    {
        // Check that this is the correct portal
        if (m_StationActive && pStationId == 3)
        {
            // Mark as no longer active
            m_StationActive = false;

            // Allow other waypoints
            m_WaypointManager.StationActive = false;
        }
    }

    /// <summary>
    /// Removes all listeners that this component subscribed on awake
    /// </summary>
    private void RemoveListeners()
    {
        Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
        Messenger.RemoveListener("MainGuiOsitClicked", OnEnterVutron);
        Messenger.RemoveListener("MainGuiWalkClicked", PlayerLeftVutron);
        Messenger.RemoveListener("MainGuiLookClicked", PlayerLeftVutron);
        Messenger<int>.RemoveListener("CyronStationExit", OnStationExit);
    }

    private void SetReferences()
    {
        // The scene must contain objects at these exact paths.
        m_WaypointManager = GameObject.Find("/WaypointManager").GetComponent<CyronWaypointManager>();

        // Check that the waypoint manager script was found
        if (m_WaypointManager == null)
        {
            Debug.LogError("Could not locate the 'WaypointManager' game object");
            return;
        }

        // Find and store the dialog box script
        m_DialogBox = GameObject.Find("/Tutorial/TextPanelGUI").GetComponent<CyronTextPanelGUI>();

        // Check that the cyron text panel script was found
        if (m_DialogBox == null)
        {
            Debug.LogError("Could not locate the 'Cyron Text Panel GUI' component");
            return;
        }
    }

    /// <summary>
    /// Find and store the scripts that exist on the player
    /// </summary>
    private void SetPlayerReferences()
    {
        m_Player = GameObject.Find("/Player");

        // Check that the player game object was found
        if (m_Player != null)
        {
            // Find the headbox game object of the player
            GameObject headbox = GameObject.Find("/Player/HeadBox");

            // Get the AudioSource and Controller scripts from the player
            m_PlayerAudioSource = headbox.AddComponent<AudioSource>();
            m_Controller = m_Player.GetComponent<ThirdPersonController>();
        }

        else
        {
            Debug.LogError("Count not locate the 'Player' game object!");
        }
    }
}
