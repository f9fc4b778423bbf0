using UnityEngine;
using System.Collections;

///////////////////////////////////////////////////////////////////////////////
//
//	Script that starts and ends the 'Station One' challenge. Starting 
//  this challenge requires the player to travel to a waypoint. When the challenge
//	starts, the player will be transported to a new location. From there the player
//  must walk around for 5 seconds to complete the challenge.
//
///////////////////////////////////////////////////////////////////////////////

public partial class CyronTerminalOne : MonoBehaviour
{
    #region CONSTANTS

    /// <summary>
    /// Seconds of unbroken movement needed. The timer resets whenever the player stops, so five
    /// separate one-second walks never add up to completion.
    /// </summary>
    private const float MOVE_FOR_SECONDS = 5f; // How long the player must move for

    #endregion

    #region PRIVATE VARIABLES

    private AudioSource m_PlayerAudioSource;	// Audio source for playing audio clips

    #endregion

    #region PUBLIC VARIABLES

    public AudioClip[] m_RacuAudioClips;		// Voice for Racu
    public AudioClip m_SuccessAudioClip;		// Academy trainee approval
    public Texture[] m_ControllerTextures;		// Keyboard textures
    public Texture m_ButtonIdentifierArrow;     // Arrow texture that shows what button to click

    #endregion

    #region OBJECT DECLARATIONS

    private GameObject m_Player;				// Player
    private ThirdPersonController m_Controller;	// Player controller script component

    #endregion

    #region BOOLEAN VARIABLES

    private bool m_MoveStarted;		// Bool for when movement has started
    private bool m_DisplayExploreArrow;

    #endregion

    #region VECTOR2 VARIABLES
    private Vector2 m_WalkArrowPos;
    #endregion

    #region SCRIPT DECLARATIONS

    private CyronTextPanelGUI m_DialogBox;		// Reference to the CyronTextPanelGUI script (for displaying text)

    #endregion

    #region FLOAT VARIABLES

    private float m_TotalTimeMoving;	// Used to track how much the player has moved

    #endregion

    #region BOOLEAN VARIABLES

    private bool m_TerminalComplete;	// Track if the challenge has been completed
    private bool m_HavePlayedBefore;    // Tracks whether or not the player has completed the tutorial yet
    #endregion

    #region SCRIPT DECLARATIONS

    private CyronWaypointManager m_WaypointManager;	// Reference to the CyronWaypointManager script (for interaction with waypoints)

    private MainGui m_Gui;                              // Reference to the main UI (to disable buttons)
    #endregion

    private void Awake()
    {
        PlayerData.Initialize();
        SetReferences();

        // Achievement (0, 3) is the one MoveWin writes when this station is finished. A player who
        // already has it skips the welcome clip and its two dialog lines.
        if(PlayerData.HasAchievement(0, 3)) {
            m_HavePlayedBefore = true;
        } else {
            m_HavePlayedBefore = false;
        }
        m_DisplayExploreArrow = false;
    }

    private void Start()
    {
        SetPlayerReferences();
    }

    /// <summary>
    /// The arrow is drawn at a fixed 49x74 size, at the position SetButtonPositions stores when the
    /// station is entered. It shows only while m_DisplayExploreArrow is set by the tutorial
    /// coroutine.
    /// </summary>
    private void OnGUI() {
        if(m_DisplayExploreArrow) {
            Rect rect = new Rect(m_WalkArrowPos.x, m_WalkArrowPos.y, 49, 74);
            GUI.DrawTexture(rect, m_ButtonIdentifierArrow);
        }
    }

    /// <summary>
    /// Time is counted only after BeginStationTutorial sets m_MoveStarted, so movement during the
    /// narration never counts. A moveSpeed of exactly 0.1 matches neither branch and leaves the
    /// timer unchanged.
    /// </summary>
    private void Update()
    {
        // Check to see if the terminal has not been completed yet
        if (!m_TerminalComplete)
        {
            // Check if the player has begun walking around
            if (m_MoveStarted && m_Controller.moveSpeed > 0.1f)
            {
                // Count the amount of time the player has moved
                m_TotalTimeMoving += Time.deltaTime;

                // Check if the player has moved for 5 seconds
                if (m_TotalTimeMoving >= MOVE_FOR_SECONDS)
                {
                    // Challenge is complete because the player has moved enough
                    m_TerminalComplete = true;

                    // End task one and play success audio
                    StartCoroutine(MoveWin());
                    // Cleared so the counter starts from zero if the station is entered again.
                    // m_TerminalComplete already stops further counting this time.
                    m_TotalTimeMoving = 0f;
                }
            }

            // Check if the player is walking around but stopped moving
            else if (m_MoveStarted && m_Controller.moveSpeed < 0.1f)
            {
                // Player has not walked around for 5 seconds (if they move again
                // they must walk around for a full 5 seconds)
                m_TotalTimeMoving = 0f;
            }
        }
    }

    /// <summary>
    /// StationActive on the shared waypoint manager keeps two stations from running at once.
    /// Entering while another station is active does nothing.
    /// </summary>
    public void OnTriggerEnter(Collider pCollider)
    {
        // If there is no other waypoint active
        if (!m_WaypointManager.StationActive)
        {
            // Start a new waypoint
            m_WaypointManager.StationActive = true;

            // Disable the Gui buttons
            Messenger.Invoke("MainGuiDisableButtons");

            // Move the player to the start location
            pCollider.transform.position = new Vector3(56.50956f, 0, 0.09744521f);

            // Orientate the player to be looking down the terminal pipe
            pCollider.transform.eulerAngles = new Vector3(0, 270, 0);

            // Stop the player's movement temporarily
            m_Controller.SetSpeed(0);
            // The controller stays disabled through the narration and is enabled again only when
            // the player is asked to walk, so the player cannot wander off the start point.
            m_Controller.enabled = false;

            // Challenge has not been completed
            m_TerminalComplete = false;

            // Movement has not started yet
            m_MoveStarted = false;

            // Set button positions
            SetButtonPositions();

            // Begin challenge
            StartCoroutine(BeginStationTutorial());
        }
    }

    private IEnumerator BeginStationTutorial()
    {
        //Inform Racu to start talking
        Messenger.Invoke("CyronRacuTalk");

        if(!m_HavePlayedBefore) {
            //Flag the player as having gone through the tutorial
            m_HavePlayedBefore = true;

            // Play welcome audio
            m_PlayerAudioSource.clip = m_RacuAudioClips[0];
            // This first clip carries two dialog lines. The text switches after 15 seconds while
            // the same clip keeps playing.
            m_DialogBox.DisplayDialog("Welcome to the Worldsplorer Federation of Planet Cyron! You are in the main hall. I am Sir Racu and I will train you to become a Worldsplorer.");
            m_PlayerAudioSource.Play();

            // Wait a few seconds for the player to read the text
            yield return new WaitForSeconds(15);

            // Explain player is being sent on the first mission
            m_DialogBox.DisplayDialog("Once you have completed your training, you will be sent on your first mission!");

            // Wait until the audio is finished
            yield return new WaitForSeconds(m_RacuAudioClips[0].length - 15 + 1.25f);
        }

        //Inform Racu to start talking
        Messenger.Invoke("CyronRacuTalk");

        // Explain what exploring means
        m_PlayerAudioSource.clip = m_RacuAudioClips[1];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("To start, I'll show you how to EXPLORE. Explore means to look around for new things.");

        //Wait until the audio is done
        yield return new WaitForSeconds(m_RacuAudioClips[1].length);

        //Small delay before starting next part of the tutorial
        yield return new WaitForSeconds(0.5f);

        // Explain how to navigate
        m_PlayerAudioSource.clip = m_RacuAudioClips[2];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("Anytime you want to walk around and explore, use your computer mouse to click the EXPLORE button in the bottom corner of your computer screen. It is a picture of a person walking.");

        // The arrow appears 6.5 s into clip 2. The next wait of length - 5.5 hides it length + 1
        // seconds after the clip started, which is also when clip 3 begins.
        yield return new WaitForSeconds(6.5f);
        m_DisplayExploreArrow = true;

        yield return new WaitForSeconds(m_RacuAudioClips[2].length - 5.5f);
        m_DisplayExploreArrow = false;

        // Explain how to navigate
        m_PlayerAudioSource.clip = m_RacuAudioClips[3];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("To walk and explore the world around you, find the four arrow keys on your keyboard! Then press and hold one of those keys to move in that direction.");

        // Display the up and down arrow key instructions
        GUITexture controllerCard = GameObject.Find("/Challenge/Cards/TutorialController").GetComponent<GUITexture>();
        controllerCard.texture = m_ControllerTextures[0];
        controllerCard.enabled = true;

        // Wait a few seconds for the player to read the text
        yield return new WaitForSeconds(5f);

        // Display the keyboard flashing left and right arrow keys
        float time = 0f;
        // The loop alternates textures 0 and 1 every 0.5 s for 6 s, which is 12 frames.
        // m_ControllerTextures must hold at least two entries.
        int i = 0;
        while (time < 6f)
        {
            controllerCard.texture = m_ControllerTextures[i];
            yield return new WaitForSeconds(0.5f);
            time += 0.5f;
            i++;

            if (i > 1)
            {
                i = 0;
            }
        }

        // Wait until the audio is done
        yield return new WaitForSeconds(m_RacuAudioClips[3].length + 0.5f - 11f);

        // Explain how to end the challenge
        m_PlayerAudioSource.clip = m_RacuAudioClips[4];
        m_PlayerAudioSource.Play();

        Messenger<string, bool>.Invoke("MainGuiEnableButton", "MainGuiWalkButton", false);

        // This overload receives the playing audio source, unlike the other DisplayDialog calls.
        m_DialogBox.DisplayDialog("Walk around now! Press one of the arrow keys on your keyboard and hold it down.", m_PlayerAudioSource);

        // Re-enable the controller
        m_Controller.enabled = true;

        // Initialize the total time moving counter
        m_TotalTimeMoving = 0f;

        // Movement has begun
        m_MoveStarted = true;

        //Wait until the clip finishes
        yield return new WaitForSeconds(m_RacuAudioClips[4].length); 

        //Go back to idle
        Messenger.Invoke("CyronRacuIdle");
    }

    private IEnumerator MoveWin()
    {
        // Play a success audio
        m_PlayerAudioSource.clip = m_SuccessAudioClip;
        m_PlayerAudioSource.Play();
        // The success sound finishes, plus a half-second gap, before the voice line starts, so the
        // two never overlap on the single audio source.
        yield return new WaitForSeconds(m_SuccessAudioClip.length + 0.5f);

        // Play an encouragement audio from sir Racu
        m_PlayerAudioSource.clip = m_RacuAudioClips[5];
        m_PlayerAudioSource.Play();

        //Start Racu talking
        Messenger.Invoke("CyronRacuTalk");


        m_DialogBox.DisplayDialog("Excellent! You now know how to explore.");

        // Hide the controller texture
        GUITexture controllerCard = GameObject.Find("/Challenge/Cards/TutorialController").GetComponent<GUITexture>();
        controllerCard.enabled = false;

        // Small break for realism
        yield return new WaitForSeconds(m_RacuAudioClips[5].length + 0.5f);

        //Inform Racu to go back to idle
        Messenger.Invoke("CyronRacuIdle");

        // Hide the dialog box
        m_DialogBox.enabled = false;

        // End movement
        m_MoveStarted = false;

        // End the waypoint
        m_WaypointManager.StationActive = false;

        Messenger.Invoke("MainGuiEnableButtons");

        // Display transmission for completing the challenge
        Messenger<int>.Invoke("CyronWaypointComplete", eWaypoint.CYRON_WAYPOINT_ONE);

        //Save achievement
        AchievementSaver saver = AchievementSaver.Initialize();
        // These are the same indices Awake checks, so the welcome is skipped on later visits.
        saver.Write(0, 3);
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
