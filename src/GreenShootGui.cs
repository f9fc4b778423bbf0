/*
 * Runs the water-cannon shooting panel. Enabling it hides the main GUI parts, freezes and hides
 * the player, pauses splorb spawning and activity monitoring, and swaps to the shoot camera;
 * disabling undoes each step, plays a lose clip depending on achievements and raises MINI_GAME_END
 * with this game's ID. The Play button or a WaterShootFire event casts a ray from the cannon and,
 * on a hit, starts the SprayWater coroutine, which hides the panel for the shot and, if
 * TargetCollider was hit, starts the balloon growing. Exit, or a MINI_GAME_END naming this game,
 * disables the component.
 */
using UnityEngine;
using System.Collections;

public partial class GreenShootGui : MonoBehaviour {

    // popup background
    private const float BG_WIDTH  = 258f;
    private const float BG_HEIGHT = 613f;

    // exit
    private const float EXIT_BUTTON_WIDTH  = 92;
    private const float EXIT_BUTTON_HEIGHT = 93;

    // play
    private const float PLAY_BUTTON_WIDTH  = 158;
    private const float PLAY_BUTTON_HEIGHT = 71;

    /// <summary>
    /// Background and button art are assigned in the inspector; each m_*Pos field is the top-left
    /// corner OnGUI uses for the matching rectangle, with sizes taken from the constants above.
    /// </summary>
    public Texture m_BackgroundTexture;
    private Vector2 m_BackgroundPos;
    public GUIStyle m_ExitStyle;
    private Vector2 m_ExitButtonPos;
    public GUIStyle m_PlayStyle;
    private Vector2 m_PlayButtonPos;

    /// <summary>
    /// Components of '/Main GUI' found in SetReferences; OnEnable turns all three off and OnDisable
    /// turns them back on.
    /// </summary>
    private MainGui m_MainGui;
    private SplorbsGui m_SplorbsGui;
    private Zone2SplorbProgress m_SplorbProgress;
    
    private GameObject m_SquirtCamera;
    private GameObject m_MainCamera;

    /// <summary>
    /// Player renderers and scripts are found by SetPlayerReferences on the first enable rather
    /// than in Awake.
    /// </summary>
    private SkinnedMeshRenderer m_PlayersSkin1;
    private SkinnedMeshRenderer m_PlayersSkin2;

    private ThirdPersonController m_Controller;
    private SplorbItemInstantiator m_SplorbInstantiator;

    private GreenBalloon m_Balloon;
    /// <summary>
    /// Set when the shot's ray hits TargetCollider; SprayWater reads it to decide whether to grow
    /// the balloon and clears it afterwards.
    /// </summary>
    private bool m_PopBalloon;
    
    /// <summary>
    /// Holds the spawned water jet during a shot; while it is non-null OnPlayButtonClicked refuses
    /// another shot.
    /// </summary>
    private GameObject m_WaterSpray;

    /// <summary>
    /// True while the panel is shown; SprayWater clears it for the length of a shot, which both
    /// hides the buttons and blocks a WaterShootFire shot.
    /// </summary>
    private bool m_DisplayGui;

    private GameObject m_RedPushButton;
    private GameObject m_MalePushButtonAnimation;


    /// <summary>
    /// Created on the player in SetPlayerReferences and used only by OnDisable for the lose clips.
    /// </summary>
    private AudioSource m_FeedbackAudioSource;
    public AudioClip m_LoseAudio1;
    public AudioClip m_LoseAudio2;

    private MinigameActivityMonitor m_ActivityMonitor;

	// Use this for initialization
    private void Awake()
    {
        // Awake runs before the first OnEnable, so the scene lookups are in place before OnEnable
        // uses them.
        SetReferences();
        SetButtonPositions();
    }
	
    private void OnEnable()
    {
        // set references
        SetPlayerReferences();

        // set external indicator
        AddControllerListeners();
        
        // disble components
        m_MainGui.enabled = false;
        m_SplorbProgress.enabled = false;
        m_SplorbsGui.enabled = false;

        // gui variable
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

        // The red button object is hidden while the Male_HitButton animation object is active;
        // OnDisable swaps them back.
        m_RedPushButton.active = false;

        m_MalePushButtonAnimation.SetActiveRecursively(true);

        // disable the main camera
        m_MainCamera.camera.enabled = false;
        m_SquirtCamera.camera.enabled = true;

        // Starts each session with no balloon pop pending.
        m_PopBalloon = false;
    }

    private void OnDisable()
    {
        // remove external indicator
        RemoveControllerListeners();
        // Raised after this component's listeners are removed, so its own ExitReceivedFromExternal
        // does not receive the event it sends.
        Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_WATER_SHOOT_CANNON");

        // Neither (5, 1) nor (5, 2) held plays m_LoseAudio1; (5, 1) held without (5, 2) plays
        // m_LoseAudio2; once (5, 2) is held no clip plays.
        if(!PlayerData.HasAchievement(5, 1) && !PlayerData.HasAchievement(5, 2))
        {
            m_FeedbackAudioSource.clip = m_LoseAudio1;
            m_FeedbackAudioSource.Play();
        }
        else if(!PlayerData.HasAchievement(5, 2))
        {
            m_FeedbackAudioSource.clip = m_LoseAudio2;
            m_FeedbackAudioSource.Play();
        }

        // re-enable components
        m_MainGui.enabled = true;
        m_SplorbsGui.enabled = true;
        m_SplorbProgress.enabled = true;      

        // enable controller movement
        m_Controller.enabled = true;

        // enable splorb instantiation
        m_SplorbInstantiator.enabled = true;
        m_ActivityMonitor.enabled = true;

        m_MalePushButtonAnimation.SetActiveRecursively(false);

        m_RedPushButton.active = true;

        // enable player skins
        m_PlayersSkin1.enabled = true;
        m_PlayersSkin2.enabled = true;

        m_SquirtCamera.camera.enabled = false;
        m_MainCamera.camera.enabled = true;
    }
	
    /// <summary>
    /// Unity may call OnGUI several times a frame; GUI.Button returns true only in the event pass
    /// where the click completes, so each click calls its handler once.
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

            Rect playButton = new Rect(m_PlayButtonPos.x,
                                       m_PlayButtonPos.y,
										   PLAY_BUTTON_WIDTH,
										   PLAY_BUTTON_HEIGHT);

            // The empty label leaves the button's look entirely to m_PlayStyle.
            if (GUI.Button(playButton, "", m_PlayStyle))
            {
                OnPlayButtonClicked();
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

    private void OnPlayButtonClicked()
    {
        // declare a new thing within a function to reference       
        RaycastHit hitInfo;

        // set references for raycast
        Transform rayCastTrans = GameObject.Find("/Challenges/GreenChallenge/Sprayer/Cannon/RaycastBegins").transform;
        Ray      ray           = new Ray(rayCastTrans.position, rayCastTrans.forward);

        // A shot fires only when the ray hits something within 100 units and no spray is running
        // (the panel is hidden until it ends); a miss with nothing in range fires no water at all.
        if (Physics.Raycast(ray, out hitInfo, 100f) && m_WaterSpray == null && m_DisplayGui)
        {
            // Only a hit on a collider named TargetCollider pops the balloon; any other hit still
            // sprays water without growing it.
            if (hitInfo.collider.name == "TargetCollider")
            {
                m_PopBalloon = true;
            }

			StartCoroutine(SprayWater(rayCastTrans));
        }
    }

    /// <summary>
    /// Shot timeline: the panel is hidden at once, the jet is spawned at 0.5 s and removed at 2.8
    /// s; on a target hit the balloon starts growing at 1.5 s and removal moves to 3.8 s.
    /// </summary>
    private IEnumerator SprayWater(Transform pTransform)
    {
        m_DisplayGui = false;

        m_MalePushButtonAnimation.animation.Play("Take 001");

        yield return new WaitForSeconds(0.5f);

        m_WaterSpray = Instantiate(Resources.Load("ClownSquirtGame/Clown Water Jet"), 
                                   pTransform.position, 
                                   Quaternion.Euler(pTransform.eulerAngles)) as GameObject;

        m_WaterSpray.name = "GreenCannonSpray";

        // The jet was spawned with no parent, so it sits at the hierarchy root; this path matches
        // only because the rename above has already run.
        ParticleAnimator particleAnimator =
        GameObject.Find("/GreenCannonSpray/Main Spray").GetComponent(typeof(ParticleAnimator)) as ParticleAnimator;

        // A force of -6 on y pulls the jet's particles downward.
        particleAnimator.force = new Vector3(0, -6, 0);

        if (m_PopBalloon)
        {
            yield return new WaitForSeconds(1f);
            m_Balloon.Expand(true);
            m_PopBalloon = false;
        }

        yield return new WaitForSeconds(2.3f);

        // Destroy takes effect at the end of the frame, so deactivating first hides the jet
        // immediately.
        m_WaterSpray.SetActiveRecursively(false);
        Destroy(m_WaterSpray);

        m_MalePushButtonAnimation.animation.Stop();

        // After Destroy the field compares equal to null, and with the panel shown again the next
        // shot is allowed.
        m_DisplayGui = true;
    }

    /// <summary>
    /// Disabling triggers OnDisable, which restores the scene.
    /// </summary>
    private void OnExitButtonClicked()
    {
        // disable / destroy this script
        this.enabled = false;
    }

    /// <summary>
    /// Finds objects by absolute hierarchy path; on the first failed check it logs and returns,
    /// skipping later checks and the deactivation of the button animation at the end.
    /// </summary>
    private void SetReferences()
    {
        GameObject mainGui = GameObject.Find("/Main GUI");
        m_MainCamera = GameObject.Find("/Main Camera");
        m_SquirtCamera = GameObject.Find("/Challenges/GreenChallenge/Cameras/ShootCamera");
        m_Balloon = GameObject.Find("/Challenges/GreenChallenge/Clown/Balloon").GetComponent(typeof(GreenBalloon)) as GreenBalloon;
        m_RedPushButton = GameObject.Find("/Environment/clown_water_game/Go_bt_3");
        m_MalePushButtonAnimation = GameObject.Find("/Challenges/GreenChallenge/Animations/Male_HitButton");
        m_ActivityMonitor = GameObject.Find("/ActivityMonitor").GetComponent(typeof(MinigameActivityMonitor)) as MinigameActivityMonitor;
        
        if (mainGui != null)
        {
            m_MainGui       = mainGui.GetComponent(typeof(MainGui)) as MainGui;
            m_SplorbsGui    = mainGui.GetComponent(typeof(SplorbsGui)) as SplorbsGui;
            m_SplorbProgress = mainGui.GetComponent(typeof(Zone2SplorbProgress)) as Zone2SplorbProgress;

            if (m_MainGui == null)
            {
                Debug.LogError("The MainGui component of '/Main GUI' could not be located.");
                return;
            }
            else if (m_SplorbProgress == null)
            {
                Debug.LogError("The Zone2SplorbProgress component of '/Main GUI' could not be located.");
                return;
            }
            else if (m_SplorbsGui == null)
            {
                Debug.LogError("The SplorbsGui component of '/Main GUI' could not be located.");
                return;
            }


        }
        else
        {
            Debug.LogError("The '/Main GUI' game object could not be located. This component should be NOT be enabled during Awake().  Enabled == " + enabled);
            return;
        }

        if (m_MainCamera == null)
        { 
            Debug.Log("The '/Main Camera' game object could not be located.");
            return;  
        }

        if (m_SquirtCamera == null)
        {
            Debug.Log("The '/Challenges/GreenChallenge/Camera' game object could not be located.");
            return;
        }

        if (m_Balloon == null)
        {
            Debug.Log("The 'GreenBalloon' component could not be located within '/Challenges/GreenChallenge/Clown/Balloon'.");
            return;
        }

        if (m_RedPushButton == null)
        {
            Debug.Log("The '/Environment/clown_water_game/Go_bt_3' game object could not be located.");
            return;
        }

        if (m_MalePushButtonAnimation == null)
        {
            Debug.Log("The '/Challenges/GreenChallenge/Animations/Male_HitButton' game object could not be located.");
            return;
        }

        // The animation object starts inactive; OnEnable activates it for each session.
        m_MalePushButtonAnimation.SetActiveRecursively(false);
    }

    private void SetPlayerReferences()
    {
        // Once Skin1 has been found, later enables skip the lookup; if it was not found, the
        // lookup runs again on the next enable.
        if (m_PlayersSkin1 != null) { return; }

        GameObject player = GameObject.Find("/Player");

        if (player != null)
        {
            // create audio source for end game feedback
            m_FeedbackAudioSource = player.AddComponent<AudioSource>();
            // Keeps the clip from sounding until OnDisable calls Play.
            m_FeedbackAudioSource.playOnAwake = false;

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
        // Registered in OnEnable and removed in OnDisable, so WaterShootFire acts like the Play
        // button only while the panel is active.
        Messenger.AddListener("WaterShootFire", OnPlayButtonClicked);
		Messenger<string>.AddListener("MINI_GAME_END", ExitReceivedFromExternal);
    }

    private void RemoveControllerListeners()
    {
        Messenger.RemoveListener("WaterShootFire", OnPlayButtonClicked);
		Messenger<string>.RemoveListener("MINI_GAME_END", ExitReceivedFromExternal);
    }
    
    private void ExitReceivedFromExternal(string pGameName)
    {
        // Ends of other mini-games are ignored.
        if (pGameName.Equals("MINI_GAME_ID_WATER_SHOOT_CANNON")) { OnExitButtonClicked(); }
    }
}
