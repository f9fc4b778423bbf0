/*
 * Runs the sprayer-height minigame as an overlay that lives only while this component is enabled.
 * Enabling it hides the main GUI, progress display, wrench and player skins, stops the controller,
 * shows the ratchet animation and swaps cameras. Disabling it undoes all this and broadcasts
 * MINI_GAME_END. OnGUI's up and down buttons, also reachable by messages, step a target height
 * within bounds and start a coroutine that eases the sprayer there. Awake caches the scene objects
 * before any enable.
 */
using UnityEngine;
using System.Collections;

public partial class RedVerticalScrewGui : MonoBehaviour
{
    
    #region Constants
    
    // Constants
    private const float BG_WIDTH = 258.0f;
    private const float BG_HEIGHT = 613.0f;
    
    private const float UP_BUTTON_WIDTH = 98.0f;
    private const float UP_BUTTON_HEIGHT = 98.0f;
    
    private const float DOWN_BUTTON_WIDTH = 98.0f;
    private const float DOWN_BUTTON_HEIGHT = 98.0f;

    private const float EXIT_BUTTON_WIDTH = 92.0f;
    private const float EXIT_BUTTON_HEIGHT = 93.0f;
    
    /// <summary>
    /// Each click moves the target by 0.05 local units, and the strict checks keep it inside -2.72
    /// to -2.18. For example, from -2.25 an up click reaches -2.20, but the next one (-2.15) is
    /// refused.
    /// </summary>
    private const float SCREW_MOVE_DISTANCE = 0.05f;
    private const float SCREW_MIN = -2.72f;
    private const float SCREW_MAX = -2.18f;
    #endregion
    
    #region Member Variables
    
    // GUI images and postitions
    public Texture    m_BackgroundTexture;    
    private Vector2 m_BackgroundPos;
    public GUIStyle   m_UpStyle;    
    private Vector2 m_UpButtonPos;    
    
    public GUIStyle   m_DownStyle;
    private Vector2 m_DownButtonPos;
    public GUIStyle   m_ExitStyle;
    
    private Vector2 m_ExitButtonPos;
    
    // Cached components
    private MainGui m_MainGui;
    private Zone2SplorbProgress m_SplorbProgress;
    private GameObject m_ScrewCamera;
    private GameObject m_MainCamera;
    private SkinnedMeshRenderer m_PlayersSkin1;
    private SkinnedMeshRenderer m_PlayersSkin2;
    private ThirdPersonController m_Controller;
    private SplorbItemInstantiator m_SplorbInstantiator;
    private GameObject m_Wrench;
    
    // Turn screw animation
    private GameObject m_MaleTurnScrewAnimation;
    
    // Display?
    private bool m_DisplayGui;
    
    // operational stuff
    private Transform m_CannonTransform;
    /// <summary>
    /// Target local y of the sprayer, shared by the click handlers and every running MoveSprayer
    /// coroutine; it is reseeded from the sprayer's actual position on each enable.
    /// </summary>
    private float m_CannonYPos;
    private float m_ScrewPosition;
    
    #endregion
    
    #region Initialization
    
    /**
     * Initializes this component.
     */
    private void Awake()
    {
        SetReferences();
        
        SetButtonPositions();
    }

    private void OnEnable()
    {
        SetPlayerReferences();
        // Listeners are added on every enable and removed on every disable; the pair must stay
        // balanced, or button messages would be handled twice or after exit.
        AddControllerListeners();
        
        m_MainGui.enabled = false;
        m_SplorbProgress.enabled = false;
        m_DisplayGui = true;
        m_Controller.SetSpeed( 0.0f );
        m_Controller.enabled = false;
        m_SplorbInstantiator.enabled = false;
        m_Wrench.SetActiveRecursively( false );
        m_PlayersSkin1.enabled = false;
        m_PlayersSkin2.enabled = false;
        m_MaleTurnScrewAnimation.SetActiveRecursively( true );
        // Captured so that height steps start from wherever the sprayer currently is.
        m_CannonYPos = m_CannonTransform.localPosition.y;
        
        // The main camera's whole object is deactivated, while only the Camera component of the
        // screw camera is toggled; OnDisable reverses both.
        m_MainCamera.active = false;
        m_ScrewCamera.camera.enabled = true;
    }

    private void OnDisable()
    {
        // Listeners are removed before MINI_GAME_END is sent, so this component's own
        // ExitReceivedFromExternal does not react to its own broadcast while it is already
        // shutting down.
        RemoveControllerListeners();
        
        Messenger<string>.Invoke( "MINI_GAME_END", "MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR" );
        m_MainGui.enabled = true;
        m_SplorbProgress.enabled = true;
        m_Controller.enabled = true;
        m_SplorbInstantiator.enabled = true;
        m_Wrench.SetActiveRecursively( true );
        m_MaleTurnScrewAnimation.SetActiveRecursively( false );
        m_PlayersSkin1.enabled = true;
        m_PlayersSkin2.enabled = true;
            
        m_ScrewCamera.camera.enabled = false;        
        m_MainCamera.active = true;
    }
    
    #endregion
    
    #region OnGUI handling
    
    private void OnGUI()
    {
        // GUI should only be drawn while it is displayed
        if( m_DisplayGui == true )
        {
            // Draw the background and buttons
            Rect bgRect = new Rect( m_BackgroundPos.x, 
                m_BackgroundPos.y,
                BG_WIDTH, 
                BG_HEIGHT );
            GUI.DrawTexture( bgRect, m_BackgroundTexture );
                
            Rect upRect = new Rect( m_UpButtonPos.x, 
                m_UpButtonPos.y,
                UP_BUTTON_WIDTH, 
                UP_BUTTON_HEIGHT );
            // GUI.Button returns true only on the OnGUI pass that completes a click, so each
            // handler runs once per click.
            if( GUI.Button( upRect, "", m_UpStyle ) )
            {
                OnUpButtonClicked();
            }
            
            Rect downRect = new Rect( m_DownButtonPos.x, 
                m_DownButtonPos.y,
                DOWN_BUTTON_WIDTH, 
                DOWN_BUTTON_HEIGHT );
            if( GUI.Button( downRect, "", m_DownStyle ) )
            {
                OnDownButtonClicked();
            }

            Rect exitRect = new Rect( m_ExitButtonPos.x,
                m_ExitButtonPos.y,
                EXIT_BUTTON_WIDTH,
                EXIT_BUTTON_HEIGHT );

            if( GUI.Button( exitRect, "", m_ExitStyle ) )
            {
                OnExitButtonClicked();
            }
        }
    }
    
    #endregion
    
    #region Clicking Event Methods
    
    /**
     * Fired when up button is clicked
     */
    private void OnUpButtonClicked()
    {
        Debug.Log( "up " + ( m_CannonYPos + SCREW_MOVE_DISTANCE ) + " " + SCREW_MAX );
        
        // The next target must stay strictly below SCREW_MAX. A refused click plays no animation,
        // sends no message and starts no movement.
        if( m_CannonYPos + SCREW_MOVE_DISTANCE < SCREW_MAX )
        {
            m_CannonYPos += SCREW_MOVE_DISTANCE;
            m_MaleTurnScrewAnimation.animation.Play( "RatchetCW" );
            Messenger.Invoke( "RED_CANNON_MOVED" );
            StartCoroutine( MoveSprayer() );
        }
    }
    
    /**
     * Fired when down button is clicked
     */
    private void OnDownButtonClicked()
    {
        Debug.Log( "down " + (m_CannonYPos - SCREW_MOVE_DISTANCE) + " " + SCREW_MIN);
        
        if( m_CannonYPos - SCREW_MOVE_DISTANCE > SCREW_MIN )
        {
            m_CannonYPos -= SCREW_MOVE_DISTANCE;
            m_MaleTurnScrewAnimation.animation.Play( "RatchetCCW" );
            Messenger.Invoke( "RED_CANNON_MOVED" );
            StartCoroutine( MoveSprayer() );
        }
    }
    
    /// <summary>
    /// Eases the sprayer's local y from its position at start toward m_CannonYPos over the length
    /// of the RatchetCW clip, which is used for both directions. The target is re-read every step,
    /// so a second click during a move sends both coroutines to the newest target. With a 1 s clip,
    /// after 0.5 s the sprayer sits halfway between its start and the target.
    /// </summary>
    private IEnumerator MoveSprayer()
    {
        float currentTime = 0.0f;
        float startingYPos = m_CannonTransform.localPosition.y;
        while( currentTime <= m_MaleTurnScrewAnimation.animation["RatchetCW"].length )
        {
            Vector3 newPos = m_CannonTransform.localPosition;
            newPos.y = Mathf.Lerp( startingYPos, m_CannonYPos, 
                currentTime / m_MaleTurnScrewAnimation.animation["RatchetCW"].length );
            m_CannonTransform.localPosition = newPos;
            
            yield return new WaitForFixedUpdate();
            
            currentTime += Time.deltaTime;
        }
        // The loop ends once elapsed time passes the clip length, which can happen before the lerp
        // fraction reaches 1, so the final height is set exactly here.
        Vector3 screwPos = m_CannonTransform.localPosition;
        screwPos.y = m_CannonYPos;
        m_CannonTransform.localPosition = screwPos;
        
    }
    
    /**
     * Fired when exit button is clicked
     */
    private void OnExitButtonClicked()
    {
        // Disabling the component is the whole exit path: OnDisable restores the scene and
        // announces the end.
        this.enabled = false;
    }
    
    #endregion
    
    #region Refactor This
    
    /**
     * Sets up the references that this class needs
     */
    private void SetReferences()
    {
        // Paths beginning with '/' match only root objects with these exact names and hierarchies,
        // so renaming or moving them in the scene breaks these lookups.
        GameObject mainGuiGo = GameObject.Find( "/Main GUI" );
        m_MainCamera = GameObject.Find( "/Main Camera" );
        m_ScrewCamera = GameObject.Find( "/Challenges/RedChallenge/Cameras/AnimationCamera" );
        m_Wrench = GameObject.Find( "/Environment/clown_water_game/Socket_1" );
        m_MaleTurnScrewAnimation = GameObject.Find( "/Challenges/RedChallenge/Animations/Male_Ratchet" );
        m_CannonTransform = GameObject.Find( "/Challenges/RedChallenge/Sprayer" ).transform;
        
        if( mainGuiGo != null )
        {
            m_MainGui = mainGuiGo.GetComponent<MainGui>();
            m_SplorbProgress = mainGuiGo.GetComponent<Zone2SplorbProgress>();
            
            if( m_MainGui == null )
            {
                Debug.Log( "The MainGui component of '/Main GUI' could not be located." );
                return;
            }
            
            if( m_SplorbProgress == null )
            {
                Debug.Log( "The Zone2SplorbProgress component of '/Main GUI' could not be located." );
                return;
            }
        }
        else
        {
            Debug.Log( "The '/Main GUI' game object could not be located. This component should be " +
                "NOT be enabled during Awake().  Enabled == " + enabled );
            return;
        }
        
        if( m_MainCamera == null )
        {
            Debug.Log( "The '/Main Camera' game object could not be located." );
            return;
        }
        
        if( m_ScrewCamera == null )
        {
            Debug.Log( "The '/Challenges/RedChallenge/Cameras/AnimationCamera'" +
                " game object could not be located." );
            return;
        }
        
        if( m_Wrench == null )
        {
            Debug.Log( "The '/Environment/clown_water_game/Wrench_2' game object could not be located." );
            return;
        }
        
        if( m_CannonTransform == null )
        {
            Debug.Log( "The '/Challenges/RedChallenge/Sprayer' game object could not be located." );
            return;
        }
        
        if( m_MaleTurnScrewAnimation == null )
        {
            Debug.Log( "The '/Challenges/RedChallenge/Animations/Male_Ratchet' game object" +
                " could not be located." );
            return;
        }
        
        // Reached only when every lookup above succeeded, since each failed check logs and returns
        // early. The ratchet animation stays hidden until OnEnable shows it.
        m_MaleTurnScrewAnimation.SetActiveRecursively( false );
    }
    
    /**
     * Sets the player reference. We have to do this in a seperate method from SetReferences() because the
     * MainGui (which controls the playerGo) hides the player during Awake.  This also causes a problem because
     * the component is not allowed to be disabled during Awake.
     */
    private void SetPlayerReferences()
    {
        // Skin1 doubles as the already-resolved flag. The player lookup runs on the first enable
        // and repeats on later enables only while Skin1 is still missing.
        if( m_PlayersSkin1 != null )
        {
            return;
        }
        
        GameObject playerGo = GameObject.Find( "/Player" );
        
        if( playerGo != null )
        {
            // transform.Find looks among the player's direct children, so the skins must be
            // children named Skin1 and Skin2.
            m_PlayersSkin1 = playerGo.transform.Find("Skin1").GetComponent<SkinnedMeshRenderer>();
            m_PlayersSkin2 = playerGo.transform.Find("Skin2").GetComponent<SkinnedMeshRenderer>();
            m_Controller = playerGo.GetComponent<ThirdPersonController>();
            m_SplorbInstantiator = playerGo.GetComponent<SplorbItemInstantiator>();
            
            if( m_Controller == null )
            {
                Debug.Log( "The 'ThirdPersonController' component could not be found on the" +
                    " '/Player' game object." );
                return;
            }
            
            if( m_PlayersSkin1 == null )
            {
                Debug.Log( "The 'SkinnedMeshRenderer' component could not be found on the" +
                    " '/Player/Skin1' game object." );
                return;
            }
            if( m_PlayersSkin2 == null )
            {
                Debug.Log( "The 'SkinnedMeshRenderer' component could not be found on the" +
                    " '/Player/Skin2' game object." );
                return;
            }
        }
        else
        {
            Debug.Log( "The '/Player' game object could not be located." );
            return;
        }
    }
    
    #endregion
    
    #region Event Listeners
    
    /**
     * Adds all listeners for this component.
     */
    private void AddControllerListeners()
    {
        // These message names let external controls drive the same handlers as the on-screen
        // buttons.
        Messenger.AddListener( "WaterShootTopBtnClick", ExternalTopBtnClick );
        Messenger.AddListener( "WaterShootBottomBtnClick", ExternalBottomBtnClick );
        Messenger<string>.AddListener( "MINI_GAME_END", ExitReceivedFromExternal );
    }
    
    /**
     * Removes all listeners for this component.
     */
    private void RemoveControllerListeners()
    {
        Messenger.RemoveListener( "WaterShootTopBtnClick", ExternalTopBtnClick );
        Messenger.RemoveListener( "WaterShootBottomBtnClick", ExternalBottomBtnClick );
        Messenger<string>.RemoveListener( "MINI_GAME_END", ExitReceivedFromExternal );
    }
    
    /**
     * Fires when a message for the top button has been received from an external coding entity.
     */
    public void ExternalTopBtnClick()
    {
        OnUpButtonClicked();
    }
    
    /**
     * Fires when a message for the bottom button has been received from an external coding entity.
     */
    public void ExternalBottomBtnClick()
    {
        OnDownButtonClicked();
    }
    
    /**
     * Fires when a message for the exit button has been received from an external coding entity.
     */
    private void ExitReceivedFromExternal( string pGameName )
    {
        // MINI_GAME_END is shared by all minigames, so only the vertical adjustor id that this
        // component itself announces closes it.
        if( pGameName.Equals( "MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR" ) )
        {
            OnExitButtonClicked();
        }
    }
    
    #endregion
}
