/*
 * Runs a water-cannon minigame screen. While enabled, it hides the main HUD, freezes and hides the
 * player, switches to a dedicated camera and draws a panel with Play and Exit buttons. Play, or a
 * "WaterShootFire" message, casts a ray from the cannon nozzle; a coroutine then spawns a water
 * jet, and if the ray hit the target it starts the balloon expanding. Disabling the component,
 * through Exit or a matching "MINI_GAME_END" message, announces the game's end, plays a feedback
 * clip chosen by achievements and re-enables what OnEnable turned off. Scene objects are looked up
 * once in Awake, the player on the first enable.
 */
using UnityEngine;
using System.Collections;

public partial class PurpleShootGui : MonoBehaviour
{
  //---------------------------------------
  // Constants
  //---------------------------------------
  private const float BG_WIDTH = 258.0f;
  /// <summary>
  /// Screen-pixel sizes that OnGUI pairs with the stored positions to build each Rect.
  /// </summary>
  private const float BG_HEIGHT = 613.0f;
  private const float EXIT_BUTTON_WIDTH = 92.0f;
  private const float EXIT_BUTTON_HEIGHT = 93.0f;
  private const float PLAY_BUTTON_WIDTH = 158.0f;
  private const float PLAY_BUTTON_HEIGHT = 71.0f;
  
  //---------------------------------------
  // Unity Editor Properties
  //---------------------------------------
  public  Texture m_BackgroundTexture;
  private Vector2 m_BackgroundPos;
  public  GUIStyle  m_ExitStyle;
  private Vector2 m_ExitButtonPos;
	public  GUIStyle  m_PlayStyle;
  private Vector2 m_PlayButtonPos;
  
  //---------------------------------------
  // Logic Members
  //---------------------------------------
  private MainGui m_MainGui;
  private SplorbsGui m_SplorbsGui;
  private Zone2SplorbProgress m_SplorbProgress;
  private GameObject m_SquirtCamera;
  private GameObject m_MainCamera;
  
  private SkinnedMeshRenderer m_PlayersSkin1;
  private SkinnedMeshRenderer m_PlayersSkin2;
  private ThirdPersonController m_Controller;
  private SplorbItemInstantiator m_SplorbInstantiator;
  
  private PurpleBalloon m_Balloon;
  /// <summary>
  /// Set when the last shot's ray hit "TargetCollider"; SprayWater consumes and clears it.
  /// </summary>
  private bool m_PopBalloon;
  
  /// <summary>
  /// The jet currently on screen, or null when none exists; firing is refused while it is set.
  /// </summary>
  private GameObject m_WaterSpray;
  
  /// <summary>
  /// Cleared for the whole run of SprayWater, which both hides the panel and blocks further shots.
  /// </summary>
  private bool m_DisplayGui;
  private GameObject m_RedPushButton;
  private GameObject m_MalePushButtonAnimation;

  private AudioSource m_FeedbackAudioSource;
  public AudioClip m_LoseAudio1;
  public AudioClip m_LoseAudio2;
  private MinigameActivityMonitor m_ActivityMonitor;

  //---------------------------------------
  // MonoBehaviour Functions
  //---------------------------------------
  private void Awake()
  {
    // Only scene objects are found here; player components are looked up later, in OnEnable.
    SetReferences();
    SetButtonPositions();
  }
  
  private void OnEnable()
  {
    // Must run before the player's skins and controller are used below; after a successful first
    // lookup it returns at once.
    SetPlayerReferences();
    AddControllerListeners();
    
    m_MainGui.enabled = false;
    m_SplorbsGui.enabled = false;
    m_SplorbProgress.enabled = false;
    m_DisplayGui = true;
    m_Controller.SetSpeed(0);
    m_Controller.enabled = false;
    m_SplorbInstantiator.enabled = false;
    m_ActivityMonitor.enabled = false;
    
    m_PlayersSkin1.enabled = false;
    m_PlayersSkin2.enabled = false;
    
    m_RedPushButton.active = false;
    m_MalePushButtonAnimation.SetActiveRecursively(true);
    
    // The cannon's own camera takes over until OnDisable switches back.
    m_MainCamera.camera.enabled = false;
    m_SquirtCamera.camera.enabled = true;
    m_PopBalloon = false;
  }
  
  private void OnDisable()
  {
    // Listeners are removed before MINI_GAME_END is broadcast, so ExitReceivedFromExternal does
    // not receive this component's own end message.
    RemoveControllerListeners();
    
    Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_WATER_SHOOT_CANNON");
    
    // Plays m_LoseAudio1 when neither achievement (5,1) nor (5,2) is held, and m_LoseAudio2 when
    // only (5,1) is held; holding (5,2) plays nothing.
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
    
    m_MainGui.enabled = true;
    m_SplorbsGui.enabled = true;
    m_SplorbProgress.enabled = true;
    m_Controller.enabled = true;
    m_SplorbInstantiator.enabled = true;
    m_ActivityMonitor.enabled = true;
    m_MalePushButtonAnimation.SetActiveRecursively(false);
    m_RedPushButton.active = true;
    
    m_PlayersSkin1.enabled = true;
    m_PlayersSkin2.enabled = true;
    
    m_SquirtCamera.camera.enabled = false;
    m_MainCamera.camera.enabled = true;
  }
  
  private void OnGUI()
  {
    // GUI.Button returns true on the click event, so each press calls its handler once.
    if(m_DisplayGui)
    {
      Rect bgRect = new Rect(m_BackgroundPos.x, m_BackgroundPos.y, BG_WIDTH, BG_HEIGHT);
      GUI.DrawTexture(bgRect, m_BackgroundTexture);
      
      Rect playRect = new Rect(m_PlayButtonPos.x, m_PlayButtonPos.y, PLAY_BUTTON_WIDTH, PLAY_BUTTON_HEIGHT);
      if(GUI.Button(playRect, "", m_PlayStyle))
      {
        OnPlayButtonClicked();
      }
      
      Rect exitRect = new Rect(m_ExitButtonPos.x, m_ExitButtonPos.y, EXIT_BUTTON_WIDTH, EXIT_BUTTON_HEIGHT);
      if(GUI.Button(exitRect, "", m_ExitStyle))
      {
        OnExitButtonClicked();
      }
    }
  }
  
  //---------------------------------------
  // Event Handlers
  //---------------------------------------
  private void OnPlayButtonClicked()
  {
    // The ray starts at the nozzle marker and follows its forward axis; if it hits nothing within
    // 100 units, no spray is fired at all.
    Transform rayBegins = GameObject.Find("/Challenges/PurpleChallenge/Sprayer/Cannon/RaycastBegins").transform;
    Ray ray = new Ray(rayBegins.position, rayBegins.forward);
    RaycastHit hitInfo;
    
    if(Physics.Raycast(ray, out hitInfo, 100.0f))
    {
      // Only one spray may exist at a time. The panel stays hidden from the press until SprayWater
      // has destroyed the jet, which Unity then reports as null, so firing reopens there.
      if(m_WaterSpray == null && m_DisplayGui)
      {
        // Only a hit on an object with this exact name schedules the balloon; other hits still
        // fire a spray.
        if(hitInfo.collider.name == "TargetCollider")
        {
          m_PopBalloon = true;
        }
        StartCoroutine(SprayWater(rayBegins));
      }
    }
  }
  
  private IEnumerator SprayWater(Transform pTransform)
  {
    // Hidden at once because m_WaterSpray stays null during the 0.5 s wait below, so only this
    // flag stops a second press from starting another coroutine.
    m_DisplayGui = false;
    
    m_MalePushButtonAnimation.animation.Play("Take 001");
    
    yield return new WaitForSeconds(0.5f);
    
    m_WaterSpray = (GameObject)Instantiate(Resources.Load("ClownSquirtGame/Clown Water Jet"), pTransform.position, Quaternion.Euler(pTransform.eulerAngles));
    m_WaterSpray.name = "PurpleCannonSpray";
    
    // The jet is found by the name given just above, so the rename must come before this lookup.
    ParticleAnimator animator = GameObject.Find("/PurpleCannonSpray/Main Spray").GetComponent<ParticleAnimator>();
    animator.force = new Vector3(0, -6, 0); // gravity
    
    // Timing from the press: a hit starts the balloon at 1.5 s and the jet ends at 3.8 s, while a
    // miss ends it at 2.8 s.
    if(m_PopBalloon)
    {
      yield return new WaitForSeconds(1.0f);
      m_Balloon.Expand(true);
      // Cleared so the next shot must hit the target again on its own.
      m_PopBalloon = false;
    }
    
    yield return new WaitForSeconds(2.3f);
    
    m_WaterSpray.SetActiveRecursively(false);
    Destroy(m_WaterSpray);
    
    m_MalePushButtonAnimation.animation.Stop();
    
    // The panel returns only after the jet is destroyed, which also lets the next shot through.
    m_DisplayGui = true;
  }
  
  private void OnExitButtonClicked()
  {
    // Disabling triggers OnDisable, which does all the teardown.
    this.enabled = false;
  }
  
  //---------------------------------------
  // Private Methods
  //---------------------------------------
  private void SetReferences()
  {
    // A leading "/" makes Find match only objects at the root of the hierarchy.
    GameObject gui = GameObject.Find("/Main GUI");
    m_MainCamera = GameObject.Find("/Main Camera");
    m_SquirtCamera = GameObject.Find("/Challenges/PurpleChallenge/Cameras/ShootCamera");
    m_Balloon = GameObject.Find("/Challenges/PurpleChallenge/Clown/Balloon").GetComponent<PurpleBalloon>();
    m_RedPushButton = GameObject.Find("/Environment/clown_water_game/Go_bt_3");
    m_MalePushButtonAnimation = GameObject.Find("/Challenges/PurpleChallenge/Animations/Male_HitButton");
    m_ActivityMonitor = GameObject.Find("/ActivityMonitor").GetComponent<MinigameActivityMonitor>();
    
    // Each failed check logs and returns, which skips every later check and the final animation
    // deactivation.
    if(gui != null)
    {
      m_MainGui = gui.GetComponent<MainGui>();
      m_SplorbsGui = gui.GetComponent<SplorbsGui>();
      m_SplorbProgress = gui.GetComponent<Zone2SplorbProgress>();
      
      if(m_MainGui == null)
      {
        Debug.Log("The MainGui component of '/Main GUI' could not be located.");
        return;
      }
      
      if(m_SplorbProgress == null)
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
    
    if(m_MainCamera == null)
    {
      Debug.Log("The '/Main Camera' game object could not be located.");
      return;
    }
    
    if(m_SquirtCamera == null)
    {
      Debug.Log("The '/Challenges/PurpleChallenge/Camera' game object could not be located.");
      return;
    }
    
    if(m_Balloon == null)
    {
      Debug.Log("The 'PurpleBalloon' component could not be located within '/Challenges/PurpleChallenge/Clown/Balloon'.");
      return;
    }
      
    if(m_RedPushButton == null)
    {
      Debug.Log("The '/Environment/clown_water_game/Go_bt_3' game object could not be located.");
      return;
    }
  
    if(m_MalePushButtonAnimation == null)
    {
      Debug.Log("The '/Challenges/PurpleChallenge/Animations/Male_HitButton' game object could not be located.");
      return;
    }
    
    // The button-press animation starts inactive; OnEnable activates it and OnDisable deactivates
    // it again.
    m_MalePushButtonAnimation.SetActiveRecursively(false);
  }
  
  private void SetPlayerReferences()
  {
    // A set Skin1 marks an earlier successful lookup, so later enables skip the search and add no
    // second AudioSource.
    if(m_PlayersSkin1 != null)
    {
      return;
    }
    
    GameObject player = GameObject.Find("/Player");
    
    if(player != null)
    {
      // The clip plays from the player's own object; playOnAwake is off, so it stays silent until
      // OnDisable plays it.
      m_FeedbackAudioSource = player.AddComponent<AudioSource>();
      m_FeedbackAudioSource.playOnAwake = false;
      m_PlayersSkin1 = player.transform.Find("Skin1").GetComponent<SkinnedMeshRenderer>();
      m_PlayersSkin2 = player.transform.Find("Skin2").GetComponent<SkinnedMeshRenderer>();
      m_Controller = player.GetComponent<ThirdPersonController>();
      m_SplorbInstantiator = player.GetComponent<SplorbItemInstantiator>();
      
      if(m_Controller == null)
      {
        Debug.Log("The 'ThirdPersonController' component could not be found on the '/Player' game object.");
        return;
      }
      
      if(m_PlayersSkin1 == null)
      {
        Debug.Log("The 'SkinnedMeshRenderer' component could not be found on the '/Player/Skin1' game object.");
        return;
      }
      
      if(m_PlayersSkin2 == null)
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
    // Lets an outside input source fire the cannon through the same path as the Play button.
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
    // End messages for other minigames, such as the horizontal adjustor id, are ignored.
    if(pGameName.Equals("MINI_GAME_ID_WATER_SHOOT_CANNON"))
    {
      OnExitButtonClicked();
    }
  }
}
