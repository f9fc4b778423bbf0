/*
 * Runs the panel for raising and lowering the water cannon. Enabling it hides the main GUI parts,
 * freezes and hides the player, pauses splorb spawning and activity monitoring, swaps the wrench
 * and screw scenery for the ratchet animation and switches to the animation camera; disabling
 * reverses this and raises MINI_GAME_END with this panel's ID. Up and Down, from the buttons or
 * the WaterShootTopBtnClick and WaterShootBottomBtnClick events, move a target height one step
 * within fixed bounds, play a ratchet clip and start MoveSprayer, which tweens the sprayer there.
 * The target is re-read from the sprayer's local y on every enable.
 */
using UnityEngine;
using System.Collections;

public partial class GreenVerticalScrewGui : MonoBehaviour {

    // popup background
    private const float BG_WIDTH = 258f;
    private const float BG_HEIGHT = 613f;

    // up
    private const float UP_BUTTON_WIDTH = 98f;
    private const float UP_BUTTON_HEIGHT = 98f;

    // down
    private const float DOWN_BUTTON_WIDTH = 98f;
    private const float DOWN_BUTTON_HEIGHT = 98f;

    // exit
    private const float EXIT_BUTTON_WIDTH = 92;
    private const float EXIT_BUTTON_HEIGHT = 93;

    // other
    private const float SCREW_MOVE_DISTANCE = 0.05f;
    private const float SCREW_MIN = -3.28f;
    private const float SCREW_MAX = -2.78f;   

    // popup background
    public Texture m_BackgroundTexture;
    /// <summary>
    /// Each m_*Pos field is the top-left corner OnGUI uses for the matching button or background,
    /// sized by the constants above.
    /// </summary>
    private Vector2 m_BackgroundPos;
    public GUIStyle m_UpStyle;
    private Vector2 m_UpButtonPos;
    public GUIStyle m_DownStyle;
    private Vector2 m_DownButtonPos;
    public GUIStyle m_ExitStyle;
    private Vector2 m_ExitButtonPos;

    // stored references
    private MainGui m_MainGui;
    private SplorbsGui m_SplorbsGui;
    private Zone2SplorbProgress m_SplorbProgress;

    // cameras
    private GameObject m_ScrewCamera;
    /// <summary>
    /// The main camera is kept as its Camera component, while the screw camera is kept as a
    /// GameObject and reached through .camera.
    /// </summary>
    private Camera m_MainCamera;

    // player skins
    private SkinnedMeshRenderer m_PlayersSkin1;
    private SkinnedMeshRenderer m_PlayersSkin2;

    // player scripts
    private ThirdPersonController m_Controller;
    private SplorbItemInstantiator m_SplorbInstantiator;

    /// <summary>
    /// Scenery hidden during a session while m_MaleTurnScrewAnimation is shown, and restored in
    /// OnDisable.
    /// </summary>
    private GameObject m_Wrench;
    private GameObject m_VerticalScrew;
    private GameObject m_MaleTurnScrewAnimation;

    private bool m_DisplayGui;

    private Transform m_CannonTransform;
    /// <summary>
    /// Target local y of the sprayer. It changes as soon as a step is accepted, before the tween
    /// finishes, so the bounds are checked against where the sprayer is heading, not where it is.
    /// </summary>
    private float m_CannonYPos;

    private float m_ScrewPosition;

    private MinigameActivityMonitor m_ActivityMonitor;

    private void Awake()
    {
        // Awake precedes the first OnEnable, so all lookups are in place when OnEnable uses them.
        SetReferences();
        SetButtonPositions();
        
    }

    // Use this for initialization
    private void OnEnable()
    {
        // set references
        SetPlayerReferences();
               
        // set external indicator
        AddControllerListeners();

        // disble components
        m_MainGui.enabled = false;
        m_SplorbsGui.enabled = false;
        m_SplorbProgress.enabled = false;

        // Stays true for the whole session; nothing here hides the buttons mid-session.
        m_DisplayGui = true;

        // stop controller movement
        m_Controller.SetSpeed(0f);
        m_Controller.enabled = false;

        // stop splorb instantiation
        m_SplorbInstantiator.enabled = false;
        m_ActivityMonitor.enabled = false;

        // disable player skins
        m_PlayersSkin1.enabled = false;
        m_PlayersSkin2.enabled = false;

        m_Wrench.SetActiveRecursively(false);

        m_VerticalScrew.SetActiveRecursively(false);
        m_MaleTurnScrewAnimation.SetActiveRecursively(true);

        // Resynchronises the target with the sprayer's actual height, so steps start from where it
        // was left.
        m_CannonYPos = m_CannonTransform.localPosition.y;

        m_MainCamera.enabled = false;
        m_ScrewCamera.camera.enabled = true;


    }

    private void OnDisable()
    {
        // remove external indicator
        RemoveControllerListeners();
        // Raised after removing this panel's listeners, so its own ExitReceivedFromExternal does
        // not react to it.
        Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR");

        // re-enable components
        m_MainGui.enabled = true;
        m_SplorbsGui.enabled = true;
        m_SplorbProgress.enabled = true;

        // enable controller movement
        m_Controller.enabled = true;

        // enable splorb instantiation
        m_SplorbInstantiator.enabled = true;
        m_ActivityMonitor.enabled = true;

        m_MaleTurnScrewAnimation.SetActiveRecursively(false);
        m_Wrench.SetActiveRecursively(true);
        m_VerticalScrew.SetActiveRecursively(true);

        // enable player skins
        m_PlayersSkin1.enabled = true;
        m_PlayersSkin2.enabled = true;

        m_ScrewCamera.camera.enabled = false;
        m_MainCamera.enabled = true;
    }

    /// <summary>
    /// Each button's handler runs when GUI.Button reports a completed click in that OnGUI pass.
    /// </summary>
    private void OnGUI()
    {
        if (m_DisplayGui)
        {
            // draw popup background;
            Rect popupContainer = new Rect(m_BackgroundPos.x,
                                           m_BackgroundPos.y,
                                           BG_WIDTH,
                                           BG_HEIGHT);
            GUI.DrawTexture(popupContainer, m_BackgroundTexture);

            Rect upButton = new Rect(m_UpButtonPos.x,
                                       m_UpButtonPos.y,
                                       UP_BUTTON_WIDTH,
                                       UP_BUTTON_HEIGHT);

            if (GUI.Button(upButton, "", m_UpStyle))
            {
                OnUpButtonClicked();
            }

            Rect downButton = new Rect(m_DownButtonPos.x,
                                       m_DownButtonPos.y,
                                       DOWN_BUTTON_WIDTH,
                                       DOWN_BUTTON_HEIGHT);

            if (GUI.Button(downButton, "", m_DownStyle))
            {
                OnDownButtonClicked();
            }


            Rect exitButton = new Rect(m_ExitButtonPos.x,
                                       m_ExitButtonPos.y,
                                       EXIT_BUTTON_WIDTH,
                                       EXIT_BUTTON_HEIGHT);

            if (GUI.Button(exitButton, "", m_ExitStyle))
            {
                OnExitButtonClicked();
            }
        }
    }

    private void OnUpButtonClicked()
    {
        Debug.Log("up " + (m_CannonYPos + SCREW_MOVE_DISTANCE) + " " + SCREW_MAX);
        if(m_CannonYPos + SCREW_MOVE_DISTANCE < SCREW_MAX)
        {
            m_CannonYPos += SCREW_MOVE_DISTANCE;
            // The clip and tween start only for an accepted step; a refused click does nothing
            // beyond the log line.
            m_MaleTurnScrewAnimation.animation.Play("RatchetCW");
            StartCoroutine(MoveSprayer());
        }
    }

    private void OnDownButtonClicked()
    {
        Debug.Log("down " + (m_CannonYPos - SCREW_MOVE_DISTANCE) + " " + SCREW_MIN);
        if(m_CannonYPos - SCREW_MOVE_DISTANCE > SCREW_MIN)
        {
            m_CannonYPos -= SCREW_MOVE_DISTANCE;
            m_MaleTurnScrewAnimation.animation.Play("RatchetCCW");
            StartCoroutine(MoveSprayer());
        }
    }

    /// <summary>
    /// After 0.1 s it tweens the sprayer to m_CannonYPos over 0.5 s, keeping x and z as they are at
    /// that moment. The target is read after the wait, so two clicks within 0.1 s both tween to the
    /// latest target.
    /// </summary>
    private IEnumerator MoveSprayer()
    {
        yield return new WaitForSeconds(0.1f);
        LeanTween.moveLocal(m_CannonTransform.gameObject, new Vector3(m_CannonTransform.localPosition.x, m_CannonYPos, m_CannonTransform.localPosition.z), 0.5f);

    }

    /// <summary>
    /// Disabling runs OnDisable, which restores the scene and announces the end.
    /// </summary>
    private void OnExitButtonClicked()
    {
        // disable / destroy this script
        this.enabled = false;
    }

    /// <summary>
    /// Looks objects up by absolute hierarchy path and stops at the first failed check with a log,
    /// in which case the ratchet animation object is not deactivated at the end.
    /// </summary>
    private void SetReferences()
    {
        GameObject mainGui = GameObject.Find("/Main GUI");
        m_MainCamera = GameObject.Find("/Main Camera").camera;
        m_ScrewCamera = GameObject.Find("/Challenges/GreenChallenge/Cameras/AnimationCamera");
        m_MaleTurnScrewAnimation = GameObject.Find("/Challenges/GreenChallenge/Animations/Male_Ratchet");
        m_CannonTransform = GameObject.Find("/Challenges/GreenChallenge/Sprayer").transform;
        m_Wrench = GameObject.Find("/Environment/clown_water_game/Socket_2");
        m_VerticalScrew = GameObject.Find("/Environment/clown_water_game/Screws/Screw_vert_3");
        m_ActivityMonitor = GameObject.Find("/ActivityMonitor").GetComponent(typeof(MinigameActivityMonitor)) as MinigameActivityMonitor;
        
        if (mainGui != null)
        {
            m_MainGui = mainGui.GetComponent(typeof(MainGui)) as MainGui;
            m_SplorbsGui = mainGui.GetComponent(typeof(SplorbsGui)) as SplorbsGui;
            m_SplorbProgress = mainGui.GetComponent(typeof(Zone2SplorbProgress)) as Zone2SplorbProgress;


            if (m_MainGui == null)
            {
                Debug.Log("The MainGui component of '/Main GUI' could not be located.");
                return;
            }
            else if (m_SplorbProgress == null)
            {
                Debug.Log("The Zone2SplorbProgress component of '/Main GUI' could not be located.");
                return;
            }
        }
        else
        {
            Debug.Log("The '/Main GUI' game object could not be located. This component should be NOT be enabled during Awake().  Enabled == " + enabled);
            return;
        }

        if (m_MainCamera == null) 
        {
            Debug.LogError("The '/Main Camera' component could not be located."); 
            return;
        }

        if (m_ScrewCamera == null)
        {
            Debug.Log("The '/Challenges/GreenChallenge/Cameras/AnimationCamera' game object could not be located.");
            return;
        }

        if (m_CannonTransform == null)
        {
            Debug.Log("The '/Challenges/GreenChallenge/Sprayer' game object could not be located.");
            return;
        }

        if (m_MaleTurnScrewAnimation == null)
        {
            Debug.Log("The '/Challenges/GreenChallenge/Animations/Male_Ratchet' game object could not be located.");
            return;
        }

        // The animation object starts inactive; OnEnable turns it on for each session.
        m_MaleTurnScrewAnimation.SetActiveRecursively(false);
    }

    private void SetPlayerReferences()
    {
        // Once Skin1 has been found, later enables skip the lookup; if it was not found, the
        // search runs again next time.
        if (m_PlayersSkin1 != null) { return; }

        GameObject player = GameObject.Find("/Player");

        if (player != null)
        {
            m_PlayersSkin1 = player.transform.Find("Skin1").GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
            m_PlayersSkin2 = player.transform.Find("Skin2").GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
            m_Controller = player.GetComponent(typeof(ThirdPersonController)) as ThirdPersonController;
            m_SplorbInstantiator = player.GetComponent(typeof(SplorbItemInstantiator)) as SplorbItemInstantiator;


            if (m_Controller == null)
            {
                Debug.Log("The 'ThirdPersonController' component could not be found on the '/Player' game object.");
                return;
            }
            if (m_PlayersSkin1 == null)
            {
                Debug.Log("The 'SkinnedMeshRenderer' component could not be found on the '/Player/Skin1' game object.");
                return;
            }
            if (m_PlayersSkin2 == null)
            {
                Debug.Log("The 'SkinnedMeshRenderer' component could not be found on the '/Player/Skin2' game object.");
                return;
            }
        }
        else
        {
            Debug.Log("The '/Player' game object could not be located.");
            return;
        }
    }

    private void AddControllerListeners()
    {
        // Registered only while enabled, so the external top and bottom buttons drive this panel
        // just during a session.
        Messenger.AddListener("WaterShootTopBtnClick", ExternalTopBtnClick);
        Messenger.AddListener("WaterShootBottomBtnClick", ExternalBottomBtnClick);
        Messenger<string>.AddListener("MINI_GAME_END", ExitReceivedFromExternal);
    }

    private void RemoveControllerListeners()
    {
       Messenger.RemoveListener("WaterShootTopBtnClick", ExternalTopBtnClick);
       Messenger.RemoveListener("WaterShootBottomBtnClick", ExternalBottomBtnClick);
       Messenger<string>.RemoveListener("MINI_GAME_END", ExitReceivedFromExternal);
    }

    /// <summary>
    /// Public entry for the external top button; it goes through the same bounds check as the
    /// on-screen Up button.
    /// </summary>
    public void ExternalTopBtnClick()
    {
        Utils.Log("top");
        OnUpButtonClicked();
    }

    /// <summary>
    /// Counterpart for the bottom button, routed to the Down handler.
    /// </summary>
    public void ExternalBottomBtnClick()
    {
        Utils.Log("btm");
        OnDownButtonClicked();
    }

    private void ExitReceivedFromExternal(string pGameName)
    {
        // Ignores MINI_GAME_END for any other game's ID.
        if (pGameName.Equals("MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR")) { OnExitButtonClicked(); }
    }
}
