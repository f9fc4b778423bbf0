using UnityEngine;
using System.Collections;
public partial class CyronTerminalFour : MonoBehaviour
{
    #region Constants
    public const string FLIB_BUTTON_PRESSED = "FLIB_BUTTON_PRESSED";
    #endregion
    #region Private and protected non-inspector variables
    private const float EXIT_BUTTON_WIDTH = 92.0f;
    private const float EXIT_BUTTON_HEIGHT = 93.0f;
    #endregion
    #region Public Variables
    public bool m_DisplayTappingCard;
    private GameObject m_MainCamera;
    private GameObject m_ScannerGuy;
    private GameObject m_FlibScan;
    private GameObject m_Hologram;
    private GameObject m_Particles1;
    private GameObject m_Particles2;
    private GameObject m_Particles3;
    private GameObject m_Particles4;
    private GameObject m_Particles5;
    private GameObject m_FlibSplorbParticles;
    private GameObject m_CreatorParticles;
    private GameObject m_Flibutar1;
    private GameObject m_Flibutar2;
    private GameObject m_Flibutar3;
    private GameObject m_TerminalParticles;
    private GameObject m_HoloGlow;
    public Material[] m_FlibuitarSplorbTextures;
    private GameObject m_FlibTopLeft;
    private GameObject m_FlibBottomLeft;
    private GameObject m_FlibTopRight;
    private GameObject m_FlibBottomRight;
    private GameObject m_FlibuitarSplorbImage;
    private GameObject m_SplorbPanel;
    public AudioClip[] m_RacuAudioClips;
    private GameObject m_Flibuitar;
    private AvatarCamera m_AvatarCamera;
    public Texture[] m_TapTextures;
    public AudioClip[] m_CharacterCardAudio;
    public AudioClip m_SuccessAudioClip;
    private GameObject m_Player;
    private ThirdPersonController m_Controller;
    private AudioSource m_PlayerAudioSource;
    private RewardCards m_RewardCardComponent;
    private CyronWaypointManager m_WaypointManager;
    private bool m_IsCardSwiped;
    private System.Collections.Generic.List<bool> m_CardSwipedList;
    public GUIStyle m_ExitStyle;
    private Vector2 m_ExitButtonPos;
    private bool m_IsExitable;
    private GameObject m_HologramCards;
    private GameObject m_HelpCards;
    private GameObject m_RewardCards;
    private GameObject m_SplorbCards;
    private SplorbsGui m_SplorbsGui;
    private FlibSplorbGui m_FlibSplorbGui;
    private GameObject m_CardSwipeObject;
    private bool m_AllowSwipeCheat;
    private CyronTextPanelGUI m_DialogBox;
    private bool m_HasExited;
    private bool m_NoDialog;
    private GUITexture m_TapTexture;
    private bool m_ExitActive;
    private bool m_StationActive;
    #endregion
    #region Unity Event Functions
    /// <summary>
    /// Cache the references of commonly used game objects /components.
    /// </summary>
    void Awake()
    {
        SetReferences();
        Messenger<int>.AddListener("CyronStationExit", OnStationExit);
        Messenger.AddListener("P429SceneUnload", RemoveAllListeners);
        Messenger.AddListener(FLIB_BUTTON_PRESSED, FlibButtonPressed);
        m_StationActive = false;
        m_ExitActive = false;
        m_IsCardSwiped = false;
        m_AllowSwipeCheat = false;
        // Both splorb GUIs stay hidden until the tutorial reaches the step that shows them.
        m_SplorbsGui.enabled = false;
        m_FlibSplorbGui.enabled = false;
        // This holds 15 false entries, one per card. The count is fixed and does not come from the
        // scene.
        m_CardSwipedList = new System.Collections.Generic.List<bool>(15);
        for (int i = 0; i < 15; ++i)
        {
            m_CardSwipedList.Add(false);
        }
        Debug.Log("length " + m_CardSwipedList.Count);
    }
    void Start()
    {
        SetPlayerReferences();
        // Splorb spawning on the player is turned off from scene start. This class never turns it
        // back on.
        m_Player.GetComponent<SplorbItemInstantiator>().enabled = false;
    }
    #endregion
    #region User Interface (GUI)
    /// <summary>
    /// Determine if the local character has exited this station.
    /// </summary>
    void Update()
    {
        if (m_IsExitable)
        {
            if (InputManager.GetButtonUp("cancel") || Input.GetKeyUp(KeyCode.Escape))
            {
                OnExitButtonClicked();
            }
        }
    }

    /// <summary>
    /// Get ready to exit.
    /// </summary>
    void OnExitButtonClicked()
    {
        m_IsExitable = false;
        m_AllowSwipeCheat = false;
        m_DisplayTappingCard = false;
        m_TapTexture.enabled = false;
        StartCoroutine(ExitStation());
    }

    /// <summary>
    /// Finalize ending the station.
    /// </summary>
    IEnumerator ExitStation()
    {
        // m_ExitActive is set here and cleared only by OnStationExit for station 4. The check at
        // the end reads it after about 8.5 s plus clip 9's length. So the waypoint is released
        // there only if a "CyronStationExit" message for 4 arrived during those waits.
        m_ExitActive = true;
        // This holds the closing line back for 8.5 seconds, the same length as the scan
        // demonstration pause in BeginTutorial.
        yield return new WaitForSeconds(8.5f);

        m_HologramCards.active = true;
        // m_RacuAudioClips needs at least 10 entries. Index 9 is the closing line, and
        // BeginTutorial uses 0 to 7.
        m_PlayerAudioSource.clip = m_RacuAudioClips[9];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("You have now mastered the use of Splorbs! Outstanding!");
        yield return new WaitForSeconds(m_RacuAudioClips[9].length + 0.5f);
        // Move the player's camera position behind them.
        m_AvatarCamera.followDistance = 5.0f;
        m_AvatarCamera.cameraHeight = 1.0f;

        // Turn off the scene's GUI textures and text.
        m_DialogBox.enabled = false;
        // Allow the player to re-enable their character's movement.
        m_Controller.enabled = true;
        m_RewardCardComponent.enabled = true;
        Messenger.Invoke("MainGuiEnableButtons");
        // Station 4 is the id this class also checks in OnStationExit.
        Messenger<int>.Invoke("CyronWaypointComplete", eWaypoint.CYRON_WAYPOINT_FOUR);

        AchievementSaver saver = AchievementSaver.Initialize();
        // Achievement (0, 6) is the one OnStationExit checks with PlayerData.HasAchievement before
        // it frees the station.
        saver.Write(0, 6);

        // Start the next waypoint.
        if (!m_ExitActive)
        {
            m_WaypointManager.StationActive = false;
        }
    }

    /// <summary>
    /// Determines if the player has exited THIS station.
    /// </summary>
    void OnStationExit(int pStationId)
    {
        if (m_StationActive)
        {
            if (pStationId == 4)
            {
                m_ExitActive = false;
                // The station stays locked until the achievement written in ExitStation is
                // present. An exit message for 4 before the tool is made only clears m_ExitActive.
                if (PlayerData.HasAchievement(0, 6))
                {
                    m_StationActive = false;
                    m_WaypointManager.StationActive = false;
                }
            }
        }
    }
    #endregion
    #region Collision detection
    /// <summary>
    /// Detects when the hypercube has collided with another game object.
    /// </summary>
    public void OnTriggerEnter(Collider pCollider)
    {
        // The waypoint manager's flag is shared across stations. While any station is active,
        // entering this trigger does nothing, which also stops the tutorial from starting twice.
        if (!m_WaypointManager.StationActive)
        {
            // Set the Station's state to 'active'.
            m_WaypointManager.StationActive = true;
            m_StationActive = true;
            m_HasExited = false;
            m_NoDialog = false;
            // Disable navigation buttons.
            Messenger.Invoke("MainGuiDisableButtons");
            // Move the player's character to the center of the hypercube.
            pCollider.transform.position = new Vector3(-15.90786f, 0.0f, 23.31868f);
            // Make the player's character face the same direction as the hypercube.
            pCollider.transform.eulerAngles = new Vector3(0.0f, 270.0f, 0.0f);
            // Stop the movement of the player's character.
            m_Controller.SetSpeed(0.0f);
            // Speed is zeroed before the controller is disabled. Otherwise leftover speed could
            // carry over when it is re-enabled in ExitStation.
            m_Controller.enabled = false;
            m_RewardCardComponent.enabled = false;
            SetButtonPositions();

            // Player is currently unable to exit this station.
            m_IsExitable = false;
            m_FlibSplorbGui.enabled = false;
            m_SplorbsGui.enabled = false;
            // Begin the tutorial.
            StartCoroutine(BeginTutorial());
        }
    
    }
    /// <summary>
    /// Determines if Player has exited station by checking collider 
    /// </summary>
    /// <param name="pCollider"></param>
    public void OnTriggerExit(Collider pCollider)
    {
        // if the player has exited the triggered area while the station is active, remember it
        if (m_IsExitable && m_WaypointManager.StationActive)
        {
            // m_HasExited is only recorded here.
            m_HasExited = true;
        }
        // if dialog was skipped exit station if they exit the area
        if (m_IsExitable && m_NoDialog)
        {
            OnExitButtonClicked();
        }
    }
    /// <summary>
    /// Begin the tutorial.
    /// </summary>
    IEnumerator BeginTutorial()
    {
        m_AvatarCamera.followDistance = 2.0f;
        m_AvatarCamera.cameraHeight = 0.15f;

        m_DisplayTappingCard = true;
        // Play Racu's dialog - say hi, tell the player more about themself.
        m_PlayerAudioSource.clip = m_RacuAudioClips[0];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("At this station you will discover the amazing power of your Cyronian Exploration Orbs -- Your SPLORBS!");
        yield return new WaitForSeconds(m_RacuAudioClips[0].length + 0.5f);

        // Play Racu's dialog - tell the player some facts about splorbs.
        m_PlayerAudioSource.clip = m_RacuAudioClips[1];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("Scientists here on Cyron invented Splorbs so Worldsplorers could send their discoveries back to Cyron from anywhere in the universe.");
        yield return new WaitForSeconds(m_RacuAudioClips[1].length + 0.5f);

        m_PlayerAudioSource.clip = m_RacuAudioClips[2];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("We use splorbs to collect and copy information from the planets we explore. Then, we send our splorbs back to Cyron.");
        // This is a fixed pause, not the clip length, so the scan demonstration can play under
        // clip 2.
        yield return new WaitForSeconds(8.5f); // wait for 8.5 seconds to trigger the next audio and text so player can watch model scan demonstration 
        // Continuing dialog
        m_DialogBox.DisplayDialog("When you discover something new that sparkles, you can scan it and save it to your splorb.");
        m_TerminalParticles.particleEmitter.emit = false;
        yield return new WaitForSeconds(0.5f);

        m_Hologram.active = false;

        m_ScannerGuy.SetActiveRecursively(true);
        m_FlibScan.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.5f);

        // The scan clip is played forward and later at speed -1 to undo the pose. The speed has to
        // be reset to 1 before each forward play, because the last run left it at -1.
        m_ScannerGuy.animation["scan"].speed = 1;
        m_ScannerGuy.animation.Play("scan");

        // This uses the default clip length of the animation component, which is assumed to be
        // "scan".
        yield return new WaitForSeconds(m_ScannerGuy.animation.clip.length);

        m_Particles1.particleEmitter.emit = true;
        m_Particles2.particleEmitter.emit = true;
        m_Particles3.particleEmitter.emit = true;
        m_Particles4.particleEmitter.emit = true;
        m_Particles5.particleEmitter.emit = true;
        yield return new WaitForSeconds(3.0f);

        m_ScannerGuy.animation["scan"].speed = -1;
        m_ScannerGuy.animation.Play("scan");

        yield return new WaitForSeconds(1f);
        m_Particles1.particleEmitter.emit = false;
        m_Particles2.particleEmitter.emit = false;
        m_Particles3.particleEmitter.emit = false;
        m_Particles4.particleEmitter.emit = false;
        m_Particles5.particleEmitter.emit = false;
        m_ScannerGuy.animation["scan"].speed = -1;

        // This wait is timed from clip 2's length, the one playing. It subtracts the scan clip
        // length plus 3.5 seconds, the 3.0 s emit wait and the 1 s reverse wait less a half second.
        // Example: a 12 s clip 2 and a 2 s scan clip give 12 + 0.5 - 2 - 3.5 = 7 s. A negative
        // result ends the wait at once.
        yield return new WaitForSeconds(m_RacuAudioClips[2].length + 0.5f - m_ScannerGuy.animation.clip.length - 3.5f);

        // Play Racu's audio.
        m_PlayerAudioSource.clip = m_RacuAudioClips[3];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("When you completely fill the splorb by finding all of the sparkling things connected to the splorb's main idea, you can use the splorb to make tools to use in your mission.");
        m_ScannerGuy.SetActiveRecursively(false);
        m_FlibScan.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.5f);

        m_FlibuitarSplorbImage.SetActiveRecursively(true);
        // m_FlibuitarSplorbTextures needs at least 5 materials. Indices 0 to 4 show the orb
        // filling one quarter at a time, ending full.
        m_FlibuitarSplorbImage.renderer.material = m_FlibuitarSplorbTextures[0];
        yield return new WaitForSeconds(1f);
        m_FlibTopLeft.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.5f);
        
        m_FlibTopLeft.animation.Play("FlibutarTopLeft");
        yield return new WaitForSeconds(0.5f);

        m_FlibTopRight.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.5f);
        
        m_FlibuitarSplorbImage.renderer.material = m_FlibuitarSplorbTextures[1];
        m_FlibTopRight.animation.Play("FlibutarTopRight");
        yield return new WaitForSeconds(0.5f);

        m_FlibBottomRight.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.5f);
        
        m_FlibuitarSplorbImage.renderer.material = m_FlibuitarSplorbTextures[2];
        m_FlibBottomRight.animation.Play("FlibutarBottomRight");
        yield return new WaitForSeconds(0.5f);

        m_FlibBottomLeft.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.5f);
        
        m_FlibuitarSplorbImage.renderer.material = m_FlibuitarSplorbTextures[3];
        m_FlibBottomLeft.animation.Play("FlibutarBottomLeft");
        yield return new WaitForSeconds(1f);

        m_FlibuitarSplorbImage.renderer.material = m_FlibuitarSplorbTextures[4];
        m_FlibSplorbParticles.particleEmitter.emit = true;
        yield return new WaitForSeconds(0.5f);
        
        m_FlibSplorbParticles.particleEmitter.emit = false;

        // About 6 seconds have passed since clip 3 started: 0.5 + 1 + 0.5 + 0.5 + 0.5 + 0.5 + 0.5
        // + 0.5 + 0.5 + 1 + 0.5. Subtracting that lets the next line begin half a second after
        // clip 3 ends. Example: a 10 s clip gives a 4.5 s wait here.
        yield return new WaitForSeconds(m_RacuAudioClips[3].length + 0.5f - 6.0f); // wait for current audio to finish playing

        m_PlayerAudioSource.clip = m_RacuAudioClips[4];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("You can see how full your Splorbs are by looking at your Splorb Gallery in Viewer.");

        m_FlibuitarSplorbImage.SetActiveRecursively(false);
        m_FlibTopLeft.SetActiveRecursively(false);
        m_FlibTopRight.SetActiveRecursively(false);
        m_FlibBottomRight.SetActiveRecursively(false);
        m_FlibBottomLeft.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.5f);

        m_SplorbPanel.SetActiveRecursively(true);
        yield return new WaitForSeconds(m_RacuAudioClips[4].length + 0.5f); // wait for current audio to finish playing 

        m_PlayerAudioSource.clip = m_RacuAudioClips[5];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("Before you can make copies of your discovery for use in your mission, you will have to answer a question to power up the splorb.");

        m_SplorbPanel.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.5f);
        
        m_ScannerGuy.SetActiveRecursively(true);
        yield return new WaitForSeconds(1f);
        m_ScannerGuy.animation["scan"].speed = 1;
        m_ScannerGuy.animation.Play("scan");
        yield return new WaitForSeconds(m_ScannerGuy.animation.clip.length);
        m_CreatorParticles.particleEmitter.emit = true;
        yield return new WaitForSeconds(1f);

        m_Flibutar1.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.7f);
        m_Flibutar2.SetActiveRecursively(true);
        m_ScannerGuy.animation["scan"].speed = -1;
        yield return new WaitForSeconds(0.7f);
        m_Flibutar3.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.7f);

        m_CreatorParticles.particleEmitter.emit = false;

        // The 2.5 seconds count the fixed waits since clip 5 started: 0.5 + 1 + 0.7 + 0.7 + 0.7 ≈
        // 3.1, plus the 1 s after the scan animation. The scan clip length is subtracted because
        // the wait above already covered it. If those waits change, this figure has to change with
        // them, or the next line starts early or late.
        yield return new WaitForSeconds(m_RacuAudioClips[5].length + 0.5f - 2.5f - m_ScannerGuy.animation.clip.length); // wait till current audio is done playing


        m_PlayerAudioSource.clip = m_RacuAudioClips[6];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("To use your powered splorbs and make copies of the ideas of you've discovered, click the Splorb buttons at the top of your screen.");
        yield return new WaitForSeconds(0.5f);

        m_SplorbsGui.enabled = true;
        m_Flibutar1.SetActiveRecursively(false);
        m_Flibutar2.SetActiveRecursively(false);
        m_Flibutar3.SetActiveRecursively(false);
        m_ScannerGuy.SetActiveRecursively(false);

        m_Hologram.active = true;
        yield return new WaitForSeconds(m_RacuAudioClips[6].length + 0.5f); // wait till dialogue is done playing         
        
        // Clip 7 tells the player to use the tool button. The general splorb buttons are hidden
        // while FlibSplorbGui is shown.
        m_SplorbsGui.SetDisplayButtons(false);
        m_PlayerAudioSource.clip = m_RacuAudioClips[7];
        m_PlayerAudioSource.Play();
        m_DialogBox.DisplayDialog("For training purposes, I'm giving you a full space guitar Splorb. Click on the Splorb button at the top of your screen to make a space guitar.", m_PlayerAudioSource);

        // Show the Splorb Creation GUI.
        m_FlibSplorbGui.enabled = true;
        m_IsExitable = true; // the last instruction is given, so the player may leave

        // The tutorial coroutine ends half a second before clip 7 finishes, and the player's press
        // of the tool button or the exit drives what comes next.
        yield return new WaitForSeconds(m_RacuAudioClips[7].length - 0.5f); // deduct .5 seconds to ensure screen doesn't flash back to white before audio is done playing
    }

    void RemoveAllListeners()
    {
        // Removing every listener on scene unload stops Messenger from calling into this destroyed
        // object in the next scene.
        Messenger.RemoveListener("P429SceneUnload", RemoveAllListeners);
        Messenger.RemoveListener(FLIB_BUTTON_PRESSED, FlibButtonPressed);
        Messenger<int>.RemoveListener("CyronStationExit", OnStationExit);
    }

    /// <summary>
    /// Grab the references to the commonly used game objects and components.
    /// </summary>
    void SetReferences()
    {
        // Grab the reference to the waypoint path manager component.
        m_WaypointManager = GameObject.Find("/WaypointManager").GetComponent<CyronWaypointManager>();
        // When a required reference is missing, the script disables itself and returns. References
        // assigned later in the method are then left null. The GetComponent above would throw
        // first if the object itself were absent.
        if (m_WaypointManager == null)
        {
            Debug.LogError("Could not locate the 'WaypointManager' game object");
            enabled = false;
            return;
        }

        m_HologramCards = GameObject.Find("/Tutorial/Terminal4/Terminal/CyronTerminalFourHologram");
        m_HelpCards = GameObject.Find("/Tutorial/Terminal4/Terminal/HelpCards");
        m_RewardCards = GameObject.Find("/Tutorial/Terminal4/Terminal/RewardCards");
        m_SplorbCards = GameObject.Find("/Tutorial/Terminal4/Terminal/SplorbCards");
        m_CardSwipeObject = GameObject.Find("/Tutorial/Terminal4/Terminal/Card_Swipe_animation");

        // Grab the 'Cyron Text Panel GUI' component.
        m_DialogBox = GameObject.Find("/Tutorial/TextPanelGUI").GetComponent<CyronTextPanelGUI>();
        if (m_DialogBox == null)
        {
            Debug.LogError("Could not locate the 'Cyron Text Panel GUI' component");
            enabled = false;
            return;
        }
        m_TapTexture = GameObject.Find("/Challenge/CardTap/TapExample").GetComponent<GUITexture>();

        m_SplorbsGui = GameObject.Find("/Main GUI").GetComponent<SplorbsGui>();
        m_FlibSplorbGui = GameObject.Find("/Main GUI").GetComponent<FlibSplorbGui>();

        // This is checked only after both lookups, and m_FlibSplorbGui is never checked. A missing
        // FlibSplorbGui then fails in Awake when its enabled flag is set.
        if (m_SplorbsGui == null)
        {
            Debug.LogError("Cannot locate the SplorbsGui component!");
            enabled = false;
            return;
        }
    }
    void FlibButtonPressed()
    {
        // Only one spawned tool exists at a time. Any earlier "FlibuitarAppear" is destroyed
        // first, and each new instance is given that name.
        Destroy(GameObject.Find("FlibuitarAppear"));
        if (m_StationActive)
        {
            // Inside the station, the tool appears at a fixed point by the terminal and the
            // station's exit sequence starts. Outside it, the tool appears 3 units ahead of the
            // player and 1 unit up, turned to face them.
            m_Flibuitar = Instantiate(Resources.Load("Cyron/FlibuitarAppear"),
                                        new Vector3(-17.2023f, 0.9832852f, 21.19271f),
                                        new Quaternion(0.0f, 90.0f, 0.0f, 1.0f)) as GameObject;
            m_Flibuitar.transform.Rotate(new Vector3(0, -90, 0));
            m_Flibuitar.name = "FlibuitarAppear";
            // Only the first press starts ExitStation: OnExitButtonClicked clears m_IsExitable,
            // while m_StationActive stays true until OnStationExit clears it.
            if (m_IsExitable)
            {
                OnExitButtonClicked();
            }

        }
        else
        {
            Transform playerTransform = m_Player.transform;
            m_Flibuitar = Instantiate(Resources.Load("Cyron/FlibuitarAppear"), playerTransform.position + new Vector3(0,1,0), playerTransform.rotation) as GameObject;
            m_Flibuitar.transform.Translate(new Vector3(0, 0, 3));
            m_Flibuitar.transform.Rotate(new Vector3(0, 180, 0));
            m_Flibuitar.name = "FlibuitarAppear";
        }


    }
    /// <summary>
    /// Grab the references to the player game object and its components.
    /// </summary>
    void SetPlayerReferences()
    {
        // Grab the player in the scene.
        m_Player = GameObject.Find("/Player");
        if (m_Player != null)
        {
            
            // Grab the reference to an audio source. This object does not have one so it must be created first.
            GameObject headBox = GameObject.Find("/Player/HeadBox");
            // A new AudioSource is added every time this runs, so the narration always has its own
            // source on the head object.
            m_PlayerAudioSource = headBox.AddComponent<AudioSource>();

            // Grab the controller.
            m_Controller = m_Player.GetComponent<ThirdPersonController>();

            m_RewardCardComponent = m_Player.GetComponent<RewardCards>();

            // Grab the reference to the player's avatar camera.
            m_MainCamera = GameObject.Find("/Main Camera");
            m_AvatarCamera = m_MainCamera.GetComponent<AvatarCamera>();

            m_ScannerGuy = GameObject.Find("/Tutorial/Terminal4/Terminal/Worldsplorer Scan/Male_Scan");
            // Demonstration props start hidden and are switched on only at their step in
            // BeginTutorial. They must be found while still active, because GameObject.Find skips
            // inactive objects.
            m_ScannerGuy.SetActiveRecursively(false);
            m_FlibScan = GameObject.Find("/Tutorial/Terminal4/Terminal/Worldsplorer Scan/Flibutar");
            m_FlibScan.SetActiveRecursively(false);
            m_Hologram = GameObject.Find("/Tutorial/Terminal4/Terminal/CyronTerminalFourHologram");

            m_Particles1 = GameObject.Find("/Tutorial/Terminal4/Terminal/Worldsplorer Scan/1");
            m_Particles2 = GameObject.Find("/Tutorial/Terminal4/Terminal/Worldsplorer Scan/2");
            m_Particles3 = GameObject.Find("/Tutorial/Terminal4/Terminal/Worldsplorer Scan/3");
            m_Particles4 = GameObject.Find("/Tutorial/Terminal4/Terminal/Worldsplorer Scan/4");
            m_Particles5 = GameObject.Find("/Tutorial/Terminal4/Terminal/Worldsplorer Scan/5");
            m_FlibSplorbParticles = GameObject.Find("/Tutorial/Terminal4/Terminal/FillFlibuitarSplorb/SplorbParticle");
            m_CreatorParticles = GameObject.Find("/Tutorial/Terminal4/Terminal/Worldsplorer Splorb/CreatorParticles");
            m_TerminalParticles = GameObject.Find("/Tutorial/Terminal4/Terminal/Terminal Particles");
            m_HoloGlow = GameObject.Find("/Tutorial/Terminal4/Terminal/polySurface617");
            
            m_FlibuitarSplorbImage = GameObject.Find("/Tutorial/Terminal4/Terminal/FillFlibuitarSplorb/FlibuitarSplorb");
            m_FlibuitarSplorbImage.SetActiveRecursively(false);
            m_SplorbPanel = GameObject.Find("/Tutorial/Terminal4/Terminal/SplorbPanel");
            m_SplorbPanel.SetActiveRecursively(false);
            m_Flibutar1 = GameObject.Find("/Tutorial/Terminal4/Terminal/Worldsplorer Splorb/Flibutar1");
            m_Flibutar1.SetActiveRecursively(false);
            m_Flibutar2 = GameObject.Find("/Tutorial/Terminal4/Terminal/Worldsplorer Splorb/Flibutar2");
            m_Flibutar2.SetActiveRecursively(false);
            m_Flibutar3 = GameObject.Find("/Tutorial/Terminal4/Terminal/Worldsplorer Splorb/Flibutar3");
            m_Flibutar3.SetActiveRecursively(false);

            m_FlibTopLeft = GameObject.Find("/Tutorial/Terminal4/Terminal/FillFlibuitarSplorb/FlibutarTopLeft");
            m_FlibTopLeft.SetActiveRecursively(false);

            m_FlibBottomLeft = GameObject.Find("/Tutorial/Terminal4/Terminal/FillFlibuitarSplorb/FlibutarBottomLeft");
            m_FlibBottomLeft.SetActiveRecursively(false);

            m_FlibTopRight = GameObject.Find("/Tutorial/Terminal4/Terminal/FillFlibuitarSplorb/FlibutarTopRight");
            m_FlibTopRight.SetActiveRecursively(false);

            m_FlibBottomRight = GameObject.Find("/Tutorial/Terminal4/Terminal/FillFlibuitarSplorb/FlibutarBottomRight");
            m_FlibBottomRight.SetActiveRecursively(false);
            

        }
        else
        {
            // On a missing player, the rest of the references stay null. Start then throws when it
            // reads the player's components.
            Debug.LogError("Count not locate the 'Player' game object!");
            return;
        }
    }
    #endregion
}
