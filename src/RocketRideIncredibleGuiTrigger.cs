/*
 * Runs the rocket activator station. While the player is inside the trigger, it shows either an
 * activate button or a locked notice, depending on whether five machine-part messages have all
 * reported true and the wheel-and-axle parts are held. Part flags arrive over Messenger through
 * listeners registered in Awake and dropped on scene unload, and each update recomputes the
 * combined flag. Activating starts the machine and dolly-camera animations and a timed coroutine
 * that freezes the player, switches cameras, spawns the ball and then restores normal play and
 * disables this object.
 */
using System.Collections;
using UnityEngine;

public class RocketRideIncredibleGuiTrigger : MonoBehaviour
{
    private const float LOCK_WIDTH = 128f;
    private const float LOCK_HEIGHT = 128f;

    public Texture m_LockTexture;
    private Vector2 m_LockPos;
    public bool m_GuiActive;

    private Animation m_IncredibleAnimation;
    private Camera m_MainCamera;
    private Camera m_ChallengeCamera;
    private Camera m_ColumnCamera;
    private SplorbItemInstantiator m_SplorbInstantiator;
    private ThirdPersonController m_Controller;
    private Animation m_DollyCam;
    private MainGui m_MainGui;
    private SplorbsGui m_SplorbsGui;

    //GUI Elements to be unlocked
    private bool m_SplorbLeverCreated;
    private bool m_SplorbPulleyCreated;
    private bool m_SplorbRampCreated;
    private bool m_SplorbScrewCreated;
    private bool m_SplorbWheelAxleCreated;

    private GameObject m_Gear1;
    private GameObject m_Gear2;
    private GameObject m_Gear3;
    private GameObject m_Gear4;
    private GameObject m_Gear5;
    private GameObject m_Gear6;
    private GameObject m_Gear7;
    private GameObject m_Gear8;
    /// <summary>
    /// Set from PlayerPrefs in Awake or by the cheat, and required by the combined flag alongside
    /// the five part flags.
    /// </summary>
    private bool m_PartsPickedUp;

    private AudioSource m_FeedbackAudioSource;

    public AudioClip m_LoseAudio1;
    public AudioClip m_LoseAudio2;

    /// <summary>
    /// True only when all five part flags and m_PartsPickedUp are true; CheckAllSplorbs recomputes
    /// it after every flag change, and the trigger, Exit and OnGUI read it.
    /// </summary>
    private bool m_AllSplorbsCreated;

    void Awake()
    {
        m_GuiActive = false;
        m_SplorbLeverCreated = false;
        m_SplorbPulleyCreated = false;
        m_SplorbRampCreated = false;
        m_SplorbScrewCreated = false;
        m_SplorbWheelAxleCreated = false;
        m_AllSplorbsCreated = false;
        m_Gear1 = GameObject.Find("/IncredibleMachine_Faster/polySurface454");
        m_Gear2 = GameObject.Find("/IncredibleMachine_Faster/Pick_up_items/Hevy_gear2");
        m_Gear3 = GameObject.Find("/IncredibleMachine_Faster/polySurface400");
        m_Gear4 = GameObject.Find("/IncredibleMachine_Faster/inside_rocket_ride/polySurface238");
        m_Gear5 = GameObject.Find("/IncredibleMachine_Faster/inside_rocket_ride/polySurface216");
        m_Gear6 = GameObject.Find("/TIMPipe");
        m_Gear7 = GameObject.Find("/IncredibleMachine_Faster/inside_rocket_ride/group1");
        m_Gear8 = GameObject.Find("/IncredibleMachine_Faster/inside_rocket_ride/polySurface384");

        // Must follow the gear lookups above, since hiding the gears uses those references.
        ReadPlayerPrefs();

        //Set all the member references
        m_IncredibleAnimation = GameObject.Find("/IncredibleMachine_Faster").animation;
        m_DollyCam = GameObject.Find("/Camera").animation;
        m_MainCamera = GameObject.Find("/Main Camera").camera;
        m_ChallengeCamera = GameObject.Find("/Camera").camera;
        m_ColumnCamera = GameObject.Find("/ColumnCamera").camera;

        if (m_IncredibleAnimation == null)
        {
            Debug.LogError("IncredibleAnimation is null!");
        }

        if (m_MainCamera == null)
        {
            Debug.Log("MainCamera is null!");
        }

        if (m_ChallengeCamera == null)
        {
            Debug.LogError("ChallengeCamera is null!");
        }

        GameObject mainGUI = GameObject.Find("/Main GUI");
        m_MainGui = mainGUI.GetComponent<MainGui>();
        if (m_MainGui == null)
        {
            Debug.LogError("Main GUI not found!");
        }

        m_SplorbsGui = mainGUI.GetComponent<SplorbsGui>();

        // Listeners stay registered until the P429SceneUnload message arrives and RemoveListeners
        // runs.
        AddListeners();
    }

    void Start()
    {
        // Runs in Start, so the player's components are looked up after every object's Awake has
        // run; the trigger and the coroutine both need the controller and the instantiator.
        SetPlayerReferences();
    }

    void OnTriggerEnter(Collider pCollider)
    {
        if (pCollider.name == "Player")
        {
            m_GuiActive = true;
            // Stops part placing while the player is at the machine, and reports active or
            // inactive to the mini game, as Exit undoes.
            m_SplorbInstantiator.enabled = false;

            if (m_AllSplorbsCreated)
            {
                Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_ROCKET_RIDE_ACTIVATOR");
            }
            else
            {
                Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_ROCKET_RIDE_INACTIVE");
            }
        }
    }

    void OnTriggerExit(Collider pCollider)
    {
        if (pCollider.name == "Player")
        {
            m_GuiActive = false;
            Exit();
        }
    }

    /// <summary>
    /// Undoes OnTriggerEnter: it re-enables part placing and ends the mini game id chosen by the
    /// current combined flag, so if that flag changed while the player stood in the trigger, the
    /// end id differs from the start id.
    /// </summary>
    private void Exit()
    {
        m_SplorbInstantiator.enabled = true;

        if (m_AllSplorbsCreated)
        {
            Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_ROCKET_RIDE_ACTIVATOR");
        }
        else
        {
            Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_ROCKET_RIDE_INACTIVE");
        }
    }

    void OnGUI()
    {
        if (m_GuiActive)
        {
            float buttonWidth = 120f;

            if (m_AllSplorbsCreated)
            {
                // Centred horizontally, shifted 10 px right and placed 40 px above the bottom
                // edge; on an 800x600 screen the button sits at x = (800 - 120) / 2 + 10 = 350, y
                // = 560.
                Rect btnPos1 = new Rect((Screen.width - buttonWidth) / 2f + 10, Screen.height - 40, buttonWidth, 20f);

                if (GUI.Button(btnPos1, "Activate Rocket"))
                {
                    OnPlayClick();
                }
            }
            else
            {
                // The lock is drawn at m_LockPos at the fixed 128x128 size, and the label below
                // reuses the button's rectangle.
                Rect lockPos = new Rect(m_LockPos.x, m_LockPos.y, LOCK_WIDTH, LOCK_HEIGHT);

                GUI.DrawTexture(lockPos, m_LockTexture);

                Rect btnPos2 = new Rect((Screen.width - buttonWidth) / 2f + 10, Screen.height - 40, buttonWidth, 20f);

                GUI.Label(btnPos2, "ERROR! Parts needed.");
            }
        }
    }

    private void OnPlayClick()
    {
        Messenger.Invoke("ABORT_REWARD");
        m_IncredibleAnimation.Play("IncredibleMachineTake 001Duplicate");
        m_DollyCam.Play("camera");
        // Also bound to the RocketRideStart message, so the sequence can start without the GUI
        // button and its part check.
        StartCoroutine(ActivateCamera());
    }

    private void ReadPlayerPrefs()
    {
        // Parts count as picked up once the WheelAndAxleParts key exists, whatever its value;
        // otherwise gears 2 to 7 are hidden, while gears 1 and 8 stay as they are.
        m_PartsPickedUp = true;

        //disable game objects until these are collected.
        if (!PlayerPrefs.HasKey("WheelAndAxleParts"))
        {
            m_PartsPickedUp = false;
            m_Gear2.SetActiveRecursively(false);
            m_Gear3.SetActiveRecursively(false);
            m_Gear4.SetActiveRecursively(false);
            m_Gear5.SetActiveRecursively(false);
            m_Gear6.SetActiveRecursively(false);
            m_Gear7.SetActiveRecursively(false);
        }
    }

    private IEnumerator ActivateCamera()
    {
        // Freezes play for the sequence: the mini game ends, both GUIs and the station GUI flag
        // are switched off, and the player's speed is set to zero before its controller is
        // disabled.
        Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_ROCKET_RIDE_ACTIVATOR");
        m_MainGui.enabled = false;
        m_SplorbsGui.enabled = false;
        m_GuiActive = false;
        m_Controller.SetSpeed(0);
        m_Controller.enabled = false;
        m_MainCamera.enabled = false;
        m_ChallengeCamera.enabled = true;

        // The whole sequence lasts 26 + 2 + 3 = 31 seconds before normal play returns.
        yield return new WaitForSeconds(26);

        //Instantiate Ball
        Object ballPrefab = Resources.Load("RocketRide/Ball");
        Vector3 ballPos = new Vector3(-27.79356f, 35.12268f, 381.7613f);
        GameObject ball = Instantiate(ballPrefab, ballPos, Quaternion.Euler(Vector3.zero)) as GameObject;
        // RocketRideColumnTrigger reacts only to a collider with this exact name.
        ball.name = "ball";

        yield return new WaitForSeconds(2);

        m_ChallengeCamera.enabled = false;
        m_ColumnCamera.enabled = true;

        yield return new WaitForSeconds(3);

        PlayerPrefs.SetInt("PlayIntro", 2);
        // Restores the main camera, controller and GUIs, then Exit re-enables part placing and
        // sends MINI_GAME_END a second time.
        OnExitCamera();
        Exit();

        // Deactivating this object stops its trigger callbacks and OnGUI, so the station no longer
        // responds to the player.
        this.gameObject.SetActiveRecursively(false);
    }

    private void OnExitCamera()
    {
        Debug.Log("StrongManGui.OnExitButtonClicked()");
        m_ColumnCamera.enabled = false;
        m_MainCamera.enabled = true;
        m_Controller.enabled = true;
        m_MainGui.enabled = true;
        m_SplorbsGui.enabled = true;
    }

    private void AddListeners()
    {
        Messenger.AddListener("P429SceneUnload", RemoveListeners);
        Messenger<bool>.AddListener("RocketRideSplorbRamp", OnSplorbIncline);
        Messenger<bool>.AddListener("RocketRideSplorbLeverFulcrum", OnSplorbLever);
        Messenger<bool>.AddListener("RocketRideSplorbPulley", OnSplorbPulley);
        Messenger<bool>.AddListener("RocketRideSplorbScrew", OnSplorbScrew);
        Messenger<bool>.AddListener("RocketRideSplorbWheelAxle", OnSplorbWheelAxle);
        Messenger.AddListener("SplorbAllItemsCheat", OnCheatEnabled);
        Messenger.AddListener("RocketRideStart", OnPlayClick);
    }

    private void RemoveListeners()
    {
        // Also removes its own listener, so a later unload message finds no handler here.
        Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
        Messenger<bool>.RemoveListener("RocketRideSplorbRamp", OnSplorbIncline);
        Messenger<bool>.RemoveListener("RocketRideSplorbLeverFulcrum", OnSplorbLever);
        Messenger<bool>.RemoveListener("RocketRideSplorbPulley", OnSplorbPulley);
        Messenger<bool>.RemoveListener("RocketRideSplorbScrew", OnSplorbScrew);
        Messenger<bool>.RemoveListener("RocketRideSplorbWheelAxle", OnSplorbWheelAxle);
        Messenger.RemoveListener("SplorbAllItemsCheat", OnCheatEnabled);
        Messenger.RemoveListener("RocketRideStart", OnPlayClick);
    }

    private void OnCheatEnabled()
    {
        // Unsubscribes first, so the cheat applies only once; gears 1 to 7 are shown and gear 8 is
        // left as it is.
        Messenger.RemoveListener("SplorbAllItemsCheat", OnCheatEnabled);

        m_Gear1.SetActiveRecursively(true);
        m_Gear2.SetActiveRecursively(true);
        m_Gear3.SetActiveRecursively(true);
        m_Gear4.SetActiveRecursively(true);
        m_Gear5.SetActiveRecursively(true);
        m_Gear6.SetActiveRecursively(true);
        m_Gear7.SetActiveRecursively(true);

        m_PartsPickedUp = true;

        CheckAllSplorbs();
    }

    private void OnSplorbLever(bool pCreated)
    {
        // A false message clears this flag, and with it the combined flag.
        m_SplorbLeverCreated = pCreated;
        CheckAllSplorbs();
    }

    private void OnSplorbPulley(bool pCreated)
    {
        m_SplorbPulleyCreated = pCreated;
        CheckAllSplorbs();
    }

    private void OnSplorbIncline(bool pCreated)
    {
        m_SplorbRampCreated = pCreated;
        CheckAllSplorbs();
    }

    private void OnSplorbScrew(bool pCreated)
    {
        m_SplorbScrewCreated = pCreated;
        CheckAllSplorbs();
    }

    private void OnSplorbWheelAxle(bool pCreated)
    {
        m_SplorbWheelAxleCreated = pCreated;
        CheckAllSplorbs();
    }

    private void CheckAllSplorbs()
    {
        // For example, if all five messages report true but there is no WheelAndAxleParts key and
        // no cheat, m_PartsPickedUp stays false and the rocket stays locked.
        if(m_SplorbLeverCreated && m_SplorbPulleyCreated && 
           m_SplorbRampCreated && m_SplorbScrewCreated && 
           m_SplorbWheelAxleCreated && m_PartsPickedUp)
        {
            m_AllSplorbsCreated = true;
        }
        else
        {
            m_AllSplorbsCreated = false;
        }
    }

    private void SetPlayerReferences()
    {
        GameObject player = GameObject.Find("/Player");
        m_Controller = player.GetComponent<ThirdPersonController>();
        m_SplorbInstantiator = player.GetComponent<SplorbItemInstantiator>();

        if (player == null)
        {
            Debug.LogError("Player is null!");
        }

        m_FeedbackAudioSource = player.AddComponent<AudioSource>();
        m_FeedbackAudioSource.playOnAwake = false;

    }
}
