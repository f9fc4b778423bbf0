/*
 * Runs the final Cyron training station: a hologram, its light and a trigger that stay inert until
 * the waypoint manager calls ActivateStation, followed by a scripted exchange of voice clips,
 * Flash panels and achievements. Awake caches scene objects and hides the station. Enabling the
 * component shows the hologram and light, and OnDisable restores player control and buttons.
 * StartLyriaDialog plays the first clip, sends openOsit to Flash and listens for the walk or look
 * buttons. Either button runs OnExitVutron, which stops listening and starts AfterExitingVutron;
 * that coroutine plays the last two clips, reports CYRON_WAYPOINT_FIVE to the manager through
 * Messenger and disables the script.
 */
using UnityEngine;
using System.Collections;

//==========================================
// CyronWaypointFive
//==========================================
public partial class CyronWaypointFive : MonoBehaviour 
{
	// CONSTANTS
	private const float TEXTURE_WIDTH  = 512.0f;
	/// <summary>
	/// Size in pixels of the card texture drawn by OnGUI, paired with TEXTURE_WIDTH above.
	/// </summary>
	private const float TEXTURE_HEIGHT = 512.0f;
	
	// PUBLIC
	public AudioClip[]	m_LyriaAudioClips;
	
	// PRIVATE
	private GameObject 				m_Player;
	/// <summary>
	/// AudioSource that SetPlayerReferences adds to the player's HeadBox; Lyria's clips play
	/// through it. It is a separate component from the one the waypoint manager adds, since each
	/// AddComponent call creates a new one.
	/// </summary>
	private AudioSource 			m_PlayerAudioSource;
	private ThirdPersonController 	m_Controller;
	private Camera 					m_Camera;
	private Camera 					m_LyriaCamera;
	private Billboard 				m_LyriaBillboard;
	private MeshRenderer			m_LyriaRenderer;
	private MeshRenderer			m_WaypointLight;
	public Texture					m_SplorbCardsTexture;
	
	/// <summary>
	/// Screen position of the card texture's top-left corner in OnGUI.
	/// </summary>
	private Vector2 				m_TexturePos;
	private	bool 					m_DisplayCards;
	
	private CyronWaypointManager 	m_WaypointManager;
	private CyronTextPanelGUI 		m_DialogBox;
	private AvatarCamera 			m_AvatarCamera;
	/// <summary>
	/// False after Awake and set true only by ActivateStation; the trigger handlers ignore the
	/// player until it is true.
	/// </summary>
	bool 							m_StationActive;
	
	private SplorbsGui				m_SplorbsGui;
	private FlibSplorbGui			m_FlibSplorbGui;
	
	//===========================================
	// Awake
	//===========================================
	void Awake()
	{
		// SetReferences must come first, because the next lines use the camera, renderer and light
		// it looks up.
		SetReferences();
		
		m_StationActive 			= false;
		m_DisplayCards 				= false;
		// The station starts hidden and inert; OnEnable turns the renderer and light back on.
		m_LyriaCamera.enabled 		= false;
		m_LyriaRenderer.enabled 	= false;
		m_WaypointLight.enabled 	= false;
	}
	
	//===========================================
	// Start
	//===========================================
	void Start()
	{
		// The method returns at once if m_Player is already set, so the HeadBox AudioSource is
		// added only on the first successful lookup.
		SetPlayerReferences();
	}
	
	//===========================================
	// OnEnable
	//===========================================
	void OnEnable()
	{
		m_LyriaRenderer.enabled 		= true;
		// Points the hologram's Billboard at the main camera's transform.
		m_LyriaBillboard.m_Target 		= m_Camera.transform;
		m_WaypointLight.enabled 	= true;
	}
	
	//===========================================
	// OnGUI
	//===========================================
	void OnGUI()
	{
		// m_DisplayCards is false after Awake, so nothing is drawn until it is set.
		if ( m_DisplayCards )
		{
			Rect textureRect = new Rect(m_TexturePos.x, m_TexturePos.y, TEXTURE_WIDTH, TEXTURE_HEIGHT);
			GUI.DrawTexture(textureRect, m_SplorbCardsTexture);
		}
	}
	
	//===========================================
	// OnTriggerStay
	//===========================================
	public void OnTriggerStay(Collider pCollider)
	{
		// Fires only while the script is enabled, the manager reports no station busy and this
		// station has been activated. Stay repeats the check while the collider remains inside, so
		// a player already standing in the trigger when ActivateStation runs is still picked up.
		if ( this.enabled && !m_WaypointManager.StationActive && m_StationActive )
		{
			TriggerActivated();
		}
	}
	
	//===========================================
	// OnTriggerEnter
	//===========================================
	public void OnTriggerEnter(Collider pCollider)
	{
		// Same gate as OnTriggerStay, for the step when the collider enters.
		if ( this.enabled && !m_WaypointManager.StationActive && m_StationActive )
		{
			TriggerActivated();
		}
	}

	//===========================================
	// StartLyriaDialog
	//===========================================
	IEnumerator StartLyriaDialog()
	{
		// set Lyria voice file
		m_PlayerAudioSource.clip = m_LyriaAudioClips[0];
		
		// play the audio
		m_PlayerAudioSource.Play();
		
		// wait for clip to finish playing before starting
		yield return new WaitForSeconds( m_LyriaAudioClips[0].length + 0.5f );
		
		// ACTIVATE THE HUB AND OSIT PODS HERE
		FlashCommUtil.showSwfHideUnity();
		// Re-enables the main GUI buttons and raises the Osit button event before the briefing
		// request is sent to Flash.
		Messenger.Invoke("MainGuiEnableButtons");
		Messenger.Invoke("MainGuiOsitClicked");
		FlashCommUtil.SendToFlash("openOsit", "missionBriefing");
		
		// CREATE/SET THIS CYRON ACHIEVEMENT
		AchievementSaver milestone = AchievementSaver.Initialize();
		// Records an achievement pair through AchievementSaver; AfterExitingVutron writes a second
		// pair when the sequence ends.
		milestone.Write( 0, 8 );
		
		// SET LISTENER FOR EXIT VUTRON HERE
		Messenger.AddListener("MainGuiWalkClicked", new Callback(OnExitVutron));
		// Either button leads to OnExitVutron. Both listeners are removed there, and again in
		// OnDisable.
		Messenger.AddListener("MainGuiLookClicked", new Callback(OnExitVutron));
	}
	
	//===========================================
	// OnExitVutron
	//===========================================
	void OnExitVutron()
	{
		// PAUSE THE APP HERE, DISABLE THE BUTTONS, and VARIOUS SLOTS
		Messenger.Invoke("MainGuiDisableButtons");
	
		// REMOVE 'WHAT TO DO' LISTENERS
		Messenger.RemoveListener("MainGuiWalkClicked", new Callback(OnExitVutron));
		// A new Callback to the same instance method compares equal to the one that was added, so
		// these calls detach the listeners set in StartLyriaDialog. Pressing walk or look again
		// therefore does not restart the cleanup.
		Messenger.RemoveListener("MainGuiLookClicked", new Callback(OnExitVutron));
		
		// BEGIN CLEAN UP
		StartCoroutine( AfterExitingVutron() );
	}
	
	//===========================================
	// AfterExitingVutron
	//===========================================
	IEnumerator AfterExitingVutron()
	{
		// RAISE THE SHIP AND PLAY LYRIA VOICE
		GameObject.Find ("/Ship").animation.Play("Ship Raise");
		// The ship and hatch are found by absolute hierarchy path, and their animations play
		// alongside clip 1.
		GameObject.Find ("/Ship Hatch").animation.Play("Ship Hatch");
		
		// Clip 1 starts here. The 5-second wait below and the later wait of its length minus 4.5
		// add up to its length plus 0.5 seconds; for example, a 12-second clip gives 5 + 7.5 =
		// 12.5 seconds before clip 2.
		m_PlayerAudioSource.clip = m_LyriaAudioClips[1];
		m_PlayerAudioSource.Play();
		
		// WAIT FOR HATCH TO FINISH PLAYING
		yield return new WaitForSeconds(5.0f);
		
		// ENABLE SPLORB GUI NOW
		m_SplorbsGui.enabled = true;
		// Turns on SplorbsGui with its buttons and turns off FlibSplorbGui; both are found on the
		// Main GUI object.
		m_SplorbsGui.SetDisplayButtons(true);
		m_FlibSplorbGui.enabled = false;
		
		// WAIT FOR THE CLIP TO FINISH BEFORE CONTINUING
		yield return new WaitForSeconds( m_LyriaAudioClips[1].length - 4.5f );

		m_PlayerAudioSource.clip = m_LyriaAudioClips[2];
		m_PlayerAudioSource.Play();
		
		// WAIT FOR CLIP TO FINISH BEFORE CONTINUING
		yield return new WaitForSeconds( m_LyriaAudioClips[2].length + 0.5f );
		
		// Hands the view back from the Lyria camera to the main camera once clip 2 and its
		// half-second pause are over.
		m_LyriaCamera.enabled 	= false;
		m_Camera.enabled 		= true;
		
		// CONTINUE TO NEXT WAYPOINT
		m_WaypointManager.StationActive = false;
		// Clears the manager's busy flag first, then reports this waypoint. The manager's
		// OnWaypointComplete listener advances its target and redraws the path.
		Messenger<int>.Invoke("CyronWaypointComplete", eWaypoint.CYRON_WAYPOINT_FIVE);
		
		// CREATE THIS CYRON ACHIEVEMENT
		AchievementSaver milestone = AchievementSaver.Initialize();
		// Writes the pair (0, 7), which is the fifth entry in CyronWaypointUtil.GetWaypointOrder.
		// Disabling the script right after this triggers OnDisable.
		milestone.Write( 0, 7 );
		
		// TURN OFF SCRIPT
		this.enabled = false;
	}
	
	//===========================================
	// OnDisable
	//===========================================
	void OnDisable()
	{
		// Detaches the walk and look listeners before the MainGuiLookClicked invoke below, so that
		// invoke cannot re-enter OnExitVutron.
		RemoveListeners();
		// Leaves the hologram facing the main camera.
		m_LyriaBillboard.m_Target	= m_Camera.transform;
		
		m_WaypointLight.enabled 	= false;
		
		// Restores the avatar-camera and main GUI buttons, undoing the disable sent in
		// OnExitVutron.
		m_AvatarCamera.EnableAllButtons();
		Messenger.Invoke("MainGuiEnableButtons");
		
		// Walking control is handed back only when the avatar camera is not zoomed; otherwise the
		// look mode is selected through the main GUI event instead.
		if ( !m_AvatarCamera.IsZoomed() )
		{
			m_Controller.enabled	= true;
		}
		else
		{
			Messenger.Invoke("MainGuiLookClicked");
		}
	}
	
	//===========================================
	// RemoveListeners
	//===========================================
	private void RemoveListeners()
	{
		// REMOVE LISTENERS HERE
		Messenger.RemoveListener("MainGuiWalkClicked", 	new Callback(OnExitVutron));
		Messenger.RemoveListener("MainGuiLookClicked", 	new Callback(OnExitVutron));
	}

	//===========================================
	// SetReferences
	//===========================================
	private void SetReferences()
	{
		// Both GUI components are read from the same Main GUI object.
		m_SplorbsGui	= GameObject.Find ("/Main GUI").GetComponent<SplorbsGui>();
		m_FlibSplorbGui	= GameObject.Find ("/Main GUI").GetComponent<FlibSplorbGui>();
		
		// SET WAYPOINT MANAGER REFERENCE
		m_WaypointManager = GameObject.Find ("/WaypointManager").GetComponent<CyronWaypointManager>();
		
		// When a component is missing, an error is logged and the rest of the setup is skipped, so
		// fields assigned after that point stay null.
		if (m_WaypointManager == null)
		{
			Debug.LogError ("Could not locate CyronWaypointManager component");
			return;
		}
		
		// SET CAMERA REFERENCE
		m_Camera = GameObject.Find ("/Main Camera").camera;
		if (m_Camera == null)
		{
			Debug.LogError ("Could not find the main camera.");
			return;
		}
		
		// AvatarCamera is read from the main camera object; OnDisable uses it for the buttons and
		// the zoom state.
		m_AvatarCamera	= m_Camera.GetComponent<AvatarCamera>();
		
		// GRAB LYRIA CAMERA REFERENCE
		m_LyriaCamera = GameObject.Find ("/Lira_holo_pad/LyriaCamera").camera;
		
		if ( m_LyriaCamera == null )
		{
			Debug.LogError ("Could not find lyria's camera.");
			return;
		}
		
		// GRAB LYRIA HOLOGRAM REFERENCE
		GameObject lyria = GameObject.Find ("/Lira_holo_pad/Hallogram");
		
		if ( lyria == null )
		{
			Debug.LogError ("Could not find Lyria hologram game object.");
			return;
		}
		
		// Billboard and MeshRenderer both come from the hologram object under the holo pad.
		m_LyriaBillboard = lyria.GetComponent<Billboard>();
		m_LyriaRenderer  = lyria.GetComponent<MeshRenderer>();
		
		// GET REFERENCE TO THE DIALOG BOX (CONTAINS SPEAKER NAME AND MESSAGE)
		m_DialogBox = GameObject.Find ("/Tutorial/TextPanelGUI").GetComponent<CyronTextPanelGUI>();
		
		if (m_DialogBox == null)
		{
			Debug.LogError ("Could not locate the 'Cyron Text Panel GUI' component");
			return;
		}
		
		// GRAB REFERENCE TO WAYPOINT LIGHT
		m_WaypointLight = GameObject.Find ("/CyronTutorialLight").GetComponent<MeshRenderer>();
		
		if ( m_WaypointLight == null )
		{
			Debug.LogError ("Could not find the MeshRenderer component for the waypoint light.");
			return;
		}
	}
	
	//===========================================
	// SetPlayerReferences
	//===========================================
	private void SetPlayerReferences()
	{
		// RETURN IF ALREADY SET
		if ( m_Player != null ) return;
		
		// SET PLAYER REFERENCE
		m_Player = GameObject.Find ("/Player");
		if (m_Player != null)
		{
			// SET PLAYER CONTROLLER
			GameObject headBox 	= GameObject.Find ("/Player/HeadBox");
			
			// Adds a new AudioSource to HeadBox, separate from the waypoint manager's source on
			// the same object.
			m_PlayerAudioSource 	= headBox.AddComponent<AudioSource>();
			m_Controller 			= m_Player.GetComponent<ThirdPersonController>();
		}
		else
		{
			Debug.LogError ("Count not locate the 'Player' game object!");
			return;
		}
	}
	
	//===========================================
	// ActivateStation
	//===========================================
	public void ActivateStation()
	{
		// Called by the manager at the end of PlayWaypointFiveAudio; from then on the trigger
		// handlers can start the station.
		m_StationActive = true;
	}
}
