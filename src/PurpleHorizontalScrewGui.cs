/*
 * Runs the purple horizontal-screw minigame: enabling hides the main GUIs, player skins and
 * controls, switches to the screw camera and shows the wrench animation. OnGUI then draws up, down
 * and exit buttons that step the cannon's local X and animate it there. Disabling restores
 * everything and sends MINI_GAME_END. Awake resolves scene objects once, while player objects are
 * resolved on the first enable. Up and down can also arrive as messages, and exit as MINI_GAME_END
 * carrying this game's id.
 */
using UnityEngine;
using System.Collections;

public partial class PurpleHorizontalScrewGui : MonoBehaviour {

	private const float 					BG_WIDTH					= 258;
	private const float 					BG_HEIGHT					= 613;
	
	private const float 					UP_BUTTON_WIDTH				= 98;
	private const float 					UP_BUTTON_HEIGHT			= 98;
	
	private const float 					DOWN_BUTTON_WIDTH			= 98;
	private const float 					DOWN_BUTTON_HEIGHT			= 98;
		
	private const float 					EXIT_BUTTON_WIDTH			= 92;
	private const float 					EXIT_BUTTON_HEIGHT			= 93;
	
	/// <summary>
	/// Local X distance the cannon moves per click.
	/// </summary>
	private const float 					SCREW_MOVE_DISTANCE			= 0.002f;
	
	/// <summary>
	/// The bounds are tested strictly against the next step. Starting from X = 0, up reaches 0.008,
	/// and the next step to 0.010 would pass 0.0095964, so it is refused. Down stops at -0.008 the
	/// same way.
	/// </summary>
	private const float 					SCREW_MIN					= -0.0096008510f;
	private const float				 		SCREW_MAX					= 0.0095964160f;
	
		
	/* 
		pass the reference in the Inspector
	*/
	public Texture 							m_BackgroundTexture						= null;
	/// <summary>
	/// Screen positions for the drawn elements, filled by SetButtonPositions in Awake.
	/// </summary>
	private Vector2 							m_BackgroundPos							= Vector2.zero;
	public GUIStyle 						m_UpStyle								= null;
	private Vector2 						m_UpButtonPos 						 	= Vector2.zero;
	public GUIStyle 						m_DownStyle								= null;
	private Vector2 						m_DownButtonPos 						= Vector2.zero;
	public GUIStyle 						m_ExitStyle								= null;
	private Vector2 						m_ExitButtonPos 						= Vector2.zero;
	
	
	private MainGui 						m_MainGui 								= null;
	private SplorbsGui 						m_SplorbsGui							= null;
	private Zone2SplorbProgress 			m_SplorbProgress						= null;
	
	
	
	
	private GameObject 						m_ScrewCamera							= null;
	private GameObject						m_MainCamera							= null;
		
	//Model of the player
	private SkinnedMeshRenderer 			m_PlayersSkin1							= null;
	private SkinnedMeshRenderer 			m_PlayersSkin2							= null;
	//The controller of the player for stopping him
	private ThirdPersonController			m_Controller							= null;
	private SplorbItemInstantiator			m_SplorbInstantiator					= null;
	
	private GameObject						m_Wrench								= null;
	private GameObject						m_Screw									= null;
	
	//male animation (wrench) for turning the screw in order to move the sprayer
	private GameObject 						m_MaleTurnScrewAnimation				= null;
		
	/// <summary>
	/// Gates all drawing in OnGUI; it is set when the component is enabled.
	/// </summary>
	private bool							m_DisplayGui							= false;
		
	private Transform						m_CannonTransform						= null;
	
	/// <summary>
	/// Target X of the cannon. It is read from the transform on each enable and changed at once on
	/// click, so rapid clicks accumulate before the movement finishes.
	/// </summary>
	private float							m_CannonXPos							= 0;	
	
	private float							m_ScrewPosition							= 0;
	
	private MinigameActivityMonitor 		m_ActivityMonitor						= null;
	
	
	public PurpleHorizontalScrewGui()
	{}
	
	
	
	private void Awake() {
		
		SetReferences();
		SetButtonPositions();
		
	}

		

	/// <summary>
	/// SetPlayerReferences must run first, because the controller, instantiator and skins used
	/// below come from it.
	/// </summary>
	private void OnEnable() {
		
		SetPlayerReferences();
		AddControllerListeners();
		
		m_MainGui.enabled 				= false;
		m_SplorbsGui.enabled 			= false;
		m_SplorbProgress.enabled		= false;	
		
		m_DisplayGui					= true;
		
		
		// The speed is zeroed before the controller is disabled.
		m_Controller.SetSpeed(0);
		m_Controller.enabled			= false;
		
		m_SplorbInstantiator.enabled	= false;	
		
		m_ActivityMonitor.enabled 		= false;
		
		m_Wrench.SetActiveRecursively(false);
		m_Screw.SetActiveRecursively(false);
		
		m_PlayersSkin1.enabled 			= false;
		m_PlayersSkin2.enabled 			= false;
		
		
		m_MaleTurnScrewAnimation.SetActiveRecursively(true);
		
		// The current cannon X becomes the base for the clamped steps.
		m_CannonXPos					= m_CannonTransform.localPosition.x;
				
		m_MainCamera.camera.enabled 	= false;
		m_ScrewCamera.camera.enabled 	= true;
		
	}

	/// <summary>
	/// Listeners are removed before MINI_GAME_END is sent, so this component does not receive its
	/// own end message through ExitReceivedFromExternal.
	/// </summary>
	private void OnDisable() {
						
		RemoveControllerListeners();
		
		Messenger<string>.Invoke( "MINI_GAME_END", "MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR" );
		
		m_MainGui.enabled 				= true;
		m_SplorbsGui.enabled 			= true;
		m_SplorbProgress.enabled		= true;

		m_Controller.enabled 			= true;	
		
		m_SplorbInstantiator.enabled	= true;
		
		m_ActivityMonitor.enabled 		= true;
		
		m_MaleTurnScrewAnimation.SetActiveRecursively(false);
		
		m_Wrench.SetActiveRecursively(true);
		m_Screw.SetActiveRecursively(true);
		
		m_PlayersSkin1.enabled 			= true;
		m_PlayersSkin2.enabled 			= true;
				
		m_ScrewCamera.camera.enabled 	= false;
		m_MainCamera.camera.enabled 	= true;
		
	}


	/// <summary>
	/// GUI.Button returns true only for the click event, so each press triggers its handler once
	/// even though OnGUI runs several times per frame.
	/// </summary>
	private void OnGUI() {

		if( m_DisplayGui == true ){
			
			//background
			Rect backgroundRect = new Rect(m_BackgroundPos.x, m_BackgroundPos.y, BG_WIDTH, BG_HEIGHT );
			GUI.DrawTexture(backgroundRect, m_BackgroundTexture );
			
			//up button
			Rect up = new Rect( m_UpButtonPos.x, m_UpButtonPos.y, UP_BUTTON_WIDTH, UP_BUTTON_HEIGHT );
			
			if ( GUI.Button(up, "",m_UpStyle) ) OnUpButtonClicked();		

			//down button
			Rect down = new Rect( m_DownButtonPos.x, m_DownButtonPos.y, DOWN_BUTTON_WIDTH, DOWN_BUTTON_HEIGHT );
			
			if ( GUI.Button(down, "",m_DownStyle) ) OnDownButtonClicked();
						
			
			//exit button
			Rect exit = new Rect( m_ExitButtonPos.x, m_ExitButtonPos.y, EXIT_BUTTON_WIDTH, EXIT_BUTTON_HEIGHT );
			
			if ( GUI.Button(exit, "",m_ExitStyle) ) OnExitButtonClicked();
		
		}

	}
	
	
	
	
	
	private void OnUpButtonClicked(){
		
		if( m_CannonXPos + SCREW_MOVE_DISTANCE < SCREW_MAX  ){
			
			m_CannonXPos	+=	SCREW_MOVE_DISTANCE;
			
			//swing the wrench clockwise
			m_MaleTurnScrewAnimation.animation.Play("TurnCW");
			
			// Each accepted click starts its own coroutine. Overlapping ones move the transform
			// together, and the one started last ends last, snapping the cannon to the newest
			// target.
			StartCoroutine(MoveSprayer());
			
		}

	}
	
	
	
	private void OnDownButtonClicked(){

		if( m_CannonXPos - SCREW_MOVE_DISTANCE > SCREW_MIN  ){
		
			m_CannonXPos	-= SCREW_MOVE_DISTANCE;
			
			//swing the wrench counter clockwise
			m_MaleTurnScrewAnimation.animation.Play("TurnCCW");
			
			StartCoroutine(MoveSprayer());
			
		}
		
	}
	
	
	/// <summary>
	/// Y and Z are fixed, so only X changes. The remaining distance is split into 12 equal
	/// per-frame steps. For example, moving from 0 to 0.002 adds about 0.000167 each frame.
	/// </summary>
	private IEnumerator MoveSprayer() {
					
		Vector3 target	= new Vector3( m_CannonXPos ,2.91f, 0.05f );
		Vector3 vel 	= ( target - m_CannonTransform.localPosition ) / 12;
		
		int frameCount 	= 0;
		while(frameCount < 12) {
						
			m_CannonTransform.localPosition += vel;			
			
			frameCount++;
			
			yield return new WaitForEndOfFrame();
		}
		
		// Snapping to the target removes any floating-point drift from the 12 additions.
		m_CannonTransform.localPosition = target;
		
		
		
	}
	
	
	/// <summary>
	/// Disabling the component triggers OnDisable, which restores the cameras, player and GUIs.
	/// </summary>
	private void OnExitButtonClicked(){
		
		enabled = false;
		
	}
	
	
	
	/// <summary>
	/// Each missing object logs and returns early, which also skips hiding the wrench animation at
	/// the end.
	/// </summary>
	private void SetReferences(){
		
		
		GameObject mainGuiGObject = GameObject.Find("/Main GUI");
		m_MainCamera = GameObject.Find("/Main Camera");
		
		m_ScrewCamera = GameObject.Find("/Challenges/PurpleChallenge/Cameras/AnimationCamera");
		m_MaleTurnScrewAnimation = GameObject.Find("/Challenges/PurpleChallenge/Animations/Male_Wrench");
		m_CannonTransform = GameObject.Find("/Challenges/PurpleChallenge/Sprayer/Cannon").transform;
		
		m_Wrench = GameObject.Find("/Environment/clown_water_game/Wrench_2");
		m_Screw  = GameObject.Find("/Challenges/PurpleChallenge/Sprayer/screwGun");
		
		m_ActivityMonitor = GameObject.Find("/ActivityMonitor").GetComponent<MinigameActivityMonitor>();		
		

		if(mainGuiGObject != null){
			
			m_MainGui = mainGuiGObject.GetComponent<MainGui>();
			m_SplorbsGui = mainGuiGObject.GetComponent<SplorbsGui>();			
			m_SplorbProgress = mainGuiGObject.GetComponent<Zone2SplorbProgress>();
						
			if(m_MainGui == null) {
				Debug.Log("The MainGui component of '/Main GUI' could not be located.");
				return;
			}
			
			if(m_SplorbProgress == null) {
				Debug.Log("The Zone2SplorbProgress component of '/Main GUI' could not be located.");
				return;
			}
			
		}
		else
		{
			Debug.Log("The '/Main GUI' game object could not be located. This component should be NOT be enabled during Awake().  Enabled == " + enabled);
			return;
		}
		
		if(m_MainCamera == null) {
			Debug.Log("The '/Main Camera' game object could not be located.");
			return;
		}
			
		if(m_ScrewCamera == null) {
			Debug.Log("The '/Challenges/PurpleChallenge/Cameras/AnimationCamera' game object could not be located.");
			return;
		}
		
		if(m_CannonTransform == null) {
			Debug.Log("The '/Challenges/PurpleChallenge/Sprayer' game object could not be located.");
			return;
		}
		
		if(m_Wrench == null) {
			Debug.Log("The '/Environment/clown_water_game/Wrench_2' game object could not be located.");
			return;
		}
		
		if(m_Screw == null) {
			Debug.Log("The '/Challenges/PurpleChallenge/Sprayer/screwGun' game object could not be located.");
			return;
		}
		
		if(m_MaleTurnScrewAnimation == null) {
			Debug.Log("The '/Challenges/PurpleChallenge/Animations/Male_Wrench' game object could not be located.");
			return;
		}
		
		
		// The wrench animation stays hidden until OnEnable activates it.
		m_MaleTurnScrewAnimation.SetActiveRecursively(false);
		
	}
	
	
	private void SetPlayerReferences(){
		
		// Once the first skin is cached, the player lookup is skipped on later enables.
		if( m_PlayersSkin1 != null)
			return;
		
		
		GameObject player = GameObject.Find("/Player");
		
		
		
		if(player != null){
						
			m_PlayersSkin1 = player.transform.Find("Skin1").GetComponent<SkinnedMeshRenderer>();
     		m_PlayersSkin2 = player.transform.Find("Skin2").GetComponent<SkinnedMeshRenderer>();  				
			m_Controller = player.GetComponent<ThirdPersonController>();
			m_SplorbInstantiator = player.GetComponent<SplorbItemInstantiator>();
			
			if(m_Controller == null) {
				Debug.Log("The 'ThirdPersonController' component could not be found on the '/Player' game object.");
				return;
			}
			
			if(m_PlayersSkin1 == null) {
				Debug.Log("The 'SkinnedMeshRenderer' component could not be found on the '/Player/Skin1' game object.");
				return;
			}
			
			if(m_PlayersSkin2 == null) {
				Debug.Log("The 'SkinnedMeshRenderer' component could not be found on the '/Player/Skin2' game object.");
				return;
			}
			
						
		}
		else{
			Debug.Log("The '/Player' game object could not be located.");
			return;
		}
				
	}
	
	/*
		Listens for events raised externally
	
	*/
    private void AddControllerListeners()
    {
        // These subscriptions exist only while the component is enabled, since OnDisable removes
        // them.
        Messenger.AddListener("WaterShootTopBtnClick", this.ExternalTopBtnClick);
        Messenger.AddListener("WaterShootBottomBtnClick", this.ExternalBottomBtnClick);

        Messenger<string>.AddListener("MINI_GAME_END", this.ExitReceivedFromExternal);
    }

    private void RemoveControllerListeners()
    {
        Messenger.RemoveListener("WaterShootTopBtnClick", this.ExternalTopBtnClick);
        Messenger.RemoveListener("WaterShootBottomBtnClick", this.ExternalBottomBtnClick);

        Messenger<string>.RemoveListener("MINI_GAME_END", this.ExitReceivedFromExternal);
    }

    public void ExternalTopBtnClick()
    {

        OnUpButtonClicked();

    }
    public void ExternalBottomBtnClick()
    {

        OnDownButtonClicked();

    }

    private void ExitReceivedFromExternal(string pGameName)
    {
        // MINI_GAME_END messages carrying other minigame ids are ignored, so only this game's end
        // message closes it.
        if (pGameName.Equals("MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR"))
        {

            OnExitButtonClicked();

        }
    }
	
}
