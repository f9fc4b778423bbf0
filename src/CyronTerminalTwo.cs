/*
 * Runs the scanning lesson at the second Cyron terminal. A trigger freezes the player at a fixed
 * pose, and chained coroutines then play numbered voice clips with matching dialog text.
 * BeginStationTutorial waits for the look button. AfterLookBtnClick shows the book and flibutar
 * and demonstrates the crosshair, and Update then raycasts from screen centre until the flibutar
 * is aimed at. A FLIBUTAR_SCANNED message starts the closing lines and the walk-button step.
 * Progress lives in flags shared by OnGUI, Update and the coroutines, and the station-active state
 * is mirrored into the waypoint manager that gates the trigger.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
// DESCRIPTION: Script that controls the second terminal in the Cyron tutorial.
//-----------------------------------------------------------------------------

public partial class CyronTerminalTwo : MonoBehaviour
{
	/// <summary>
	/// Message name for the scan event. FlibutarScanned is only registered once the aiming step
	/// begins, so the message has no effect here before then.
	/// </summary>
	public const string FLIBUTAR_SCANNED = "FLIBUTAR_SCANNED";

	//
	// VARIABLES
	//
	
	// Whether to display the keyboard controller
	public bool m_DisplayController;
	// Racu audio clips
	public AudioClip[] m_RacuAudioClips;
	// Controller textures
	public Texture[] m_ControllerTextures;
	
	// The player
	private GameObject m_Player;
	// The player audio source
	private AudioSource m_PlayerAudioSource;
	// Third person controller
	private ThirdPersonController m_Controller;
	// Avatar camera
	private AvatarCamera m_AvatarCamera;
	// Main camera
	private Camera m_Camera;
	
	// A texture that marks a button to click
	public Texture m_ButtonIdentifierArrow;
	// True if arrow should be displayed over the look button
	private bool m_DisplayLookArrow;
	// True if arrow should be displayed over a star object
	private bool m_DisplayStarArrow;
	// True if arrow should be displayed over the walk button
	private bool m_DisplayWalkArrow;
	// Look arrow
	private Vector2 m_LookArrowPos;
	// Star arrow position on screen
	private Vector2 m_StarArrowPos;
	// Walk arrow
	private Vector2 m_WalkArrowPos;

	// The book
	private GameObject m_Book;
	// The hologram
	private GameObject m_Hologram;
	// The hologram's glow
	private GameObject m_HoloGlow;
	// The Cyron Flibutar
	private GameObject m_Flibutar;
	// The flibutar audio source
	private AudioSource m_FlibutarAudioSource;
	// The music note objects
	private GameObject m_MusicNote1;
	/// <summary>
	/// Three emitters under each of the two note groups; PlayFlibutarAudio switches all six on and
	/// off together.
	/// </summary>
	private GameObject m_MusicNote2;
	private GameObject m_MusicNote3;
	private GameObject m_MusicNote4;
	private GameObject m_MusicNote5;
	private GameObject m_MusicNote6;
	// The flibutar's glow
	private GameObject m_FlibutarGlow;
	// True when the player to examine the Flibutar
	private bool m_ExamineFlibutarInProgress;
		
	/// <summary>
	/// Its StationActive flag is what OnTriggerEnter checks before starting; this script sets it on
	/// entry and clears it in OnStationExit.
	/// </summary>
	private CyronWaypointManager m_WaypointManager;
	private CyronTextPanelGUI m_DialogBox;

	// Has the look button been pressed
	private bool m_LookEnabled;
	// Is the station active
	private bool m_StationActive;

	/// <summary>
	/// SetReferences runs before the listeners are added, and these listeners stay registered until
	/// a P429SceneUnload message reaches RemoveListeners.
	/// </summary>
	void Awake()
	{
		SetReferences();
		
		Messenger<int>.AddListener("CyronStationExit", OnStationExit);	
		Messenger.AddListener("P429SceneUnload", RemoveListeners);
		
		m_DisplayStarArrow = false;
		m_DisplayLookArrow = false;
		m_DisplayWalkArrow = false;
		m_StationActive = false;
	}
	
	/// <summary>
	/// The player audio source, controller and dialog box are assigned only here, so the trigger
	/// and every coroutine depend on Start having run.
	/// </summary>
	void Start()
	{		
		SetPlayerReferences();
	}
	
	/// <summary>
	/// The look and walk arrows share one slot: the look arrow wins if both flags are set. The star
	/// arrow is drawn independently. Each arrow is 49 by 74 pixels with its top-left at the stored
	/// position.
	/// </summary>
	void OnGUI()
	{
		if (m_DisplayLookArrow)
		{
			Rect rect = new Rect(m_LookArrowPos.x, m_LookArrowPos.y, 49, 74);

			GUI.DrawTexture(rect, m_ButtonIdentifierArrow);
		}
		else if (m_DisplayWalkArrow)
		{
			Rect rect = new Rect(m_WalkArrowPos.x, m_WalkArrowPos.y, 49, 74);

			GUI.DrawTexture(rect, m_ButtonIdentifierArrow);
		}
		
		if (m_DisplayStarArrow)
		{
			Rect rect = new Rect(m_StarArrowPos.x, m_StarArrowPos.y, 49, 74);

			GUI.DrawTexture(rect, m_ButtonIdentifierArrow);
		}
	}

	/// <summary>
	/// Fires for any collider, but only while the waypoint manager reports no active station. The
	/// entering object is moved to a fixed spot with a 270 degree yaw, and its controller is
	/// stopped.
	/// </summary>
	public void OnTriggerEnter(Collider pCollider)
	{
		if(!m_WaypointManager.StationActive)
		{
			m_WaypointManager.StationActive = true;
			m_StationActive = true;
			Messenger.Invoke("MainGuiDisableButtons");
			
			// Turn off the player controller
			m_Controller.SetSpeed(0);
			m_Controller.enabled = false;
			pCollider.transform.position = new Vector3(30.27599f, 0, 0.1319368f);
			pCollider.transform.eulerAngles = new Vector3(0, 270, 0);
			SetButtonPositions();
			
			StartCoroutine(BeginStationTutorial());
		}
	}
	
	/// <summary>
	/// Each of the first two lines holds for its clip length plus 0.5 s, so a 4 s clip keeps the
	/// next step waiting 4.5 s. The third line is shown with the audio source and is not waited on.
	/// </summary>
	private System.Collections.IEnumerator BeginStationTutorial()
	{
		m_PlayerAudioSource.clip = m_RacuAudioClips[0];
		m_PlayerAudioSource.Play();
		m_DialogBox.DisplayDialog("At this station we'll discover how to SCAN. Scanning is a very important Worldsplorer Skill. It lets you collect information.");
		yield return new WaitForSeconds(m_RacuAudioClips[0].length + 0.5f);
	
		m_PlayerAudioSource.clip = m_RacuAudioClips[1];
		m_PlayerAudioSource.Play();
		m_DialogBox.DisplayDialog("First, you have to get your scanner ready.");
		yield return new WaitForSeconds(m_RacuAudioClips[1].length + 0.5f);
		
		m_DisplayLookArrow = true;
		m_PlayerAudioSource.clip = m_RacuAudioClips[2];
		m_PlayerAudioSource.Play();
		m_DialogBox.DisplayDialog("To get your scanner ready, click the button at the bottom of your computer screen with the picture of a magnifying glass.", m_PlayerAudioSource);
		
		// The flag is reset before the capture listener and button are set up. If OnLookObjCapture
		// has already seen a click by the check, the step continues at once; otherwise
		// OnLookBtnClick is registered to wait for it.
		m_LookEnabled = false;
		Messenger.AddListener("MainGuiLookClicked", OnLookObjCapture);
		Messenger<string, bool>.Invoke("MainGuiEnableButton", "MainGuiLookButton", true);
		
		if(m_LookEnabled)
			OnLookBtnClick();
		else
			Messenger.AddListener("MainGuiLookClicked", OnLookBtnClick);
	}

	/// <summary>
	/// Records that the look click already happened and unregisters itself, so it runs at most
	/// once.
	/// </summary>
	private void OnLookObjCapture()
	{
		Messenger.RemoveListener("MainGuiLookClicked", OnLookObjCapture);
		m_LookEnabled = true;
	}

	/// <summary>
	/// Removes both look listeners; removing OnLookObjCapture again covers the case where it never
	/// fired. Then it hides the mouse card and moves on to the demonstration.
	/// </summary>
	private void OnLookBtnClick()
	{
		GUITexture scanCroshair = GameObject.Find("/Challenge/Cards/TutorialMouse").GetComponent<GUITexture>();
		scanCroshair.enabled = false;
		
		Messenger.RemoveListener("MainGuiLookClicked", OnLookObjCapture);
		Messenger.RemoveListener("MainGuiLookClicked", OnLookBtnClick);
		m_DisplayLookArrow = false;
		
		StartCoroutine(AfterLookBtnClick());
	}

	/// <summary>
	/// Forces the camera to fixed look angles, then swaps the hologram for the book and the book
	/// for the flibutar with its glow emitter on.
	/// </summary>
	private System.Collections.IEnumerator AfterLookBtnClick()
	{
		m_AvatarCamera.ForceLookView(new Vector3(351.735f, 268.5746f, 0));
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[3];
		m_PlayerAudioSource.Play();
		m_DialogBox.DisplayDialog("When your scanner is ready, you can scan things that are either glowing...");
		// The book appears 1.5 s into clip 3 and stays for the clip length plus 1.5 s.
		yield return new WaitForSeconds(1.5f);
		
		m_Hologram.active = false;
		m_HoloGlow.active = false;
		m_Book.SetActiveRecursively(true);
		yield return new WaitForSeconds(m_RacuAudioClips[3].length + 1.5f);
		
		m_Book.SetActiveRecursively(false);
		m_Flibutar.SetActiveRecursively(true);
		m_FlibutarGlow.particleEmitter.emit = true;
		m_PlayerAudioSource.clip = m_RacuAudioClips[4];
		m_PlayerAudioSource.Play();
		m_DialogBox.DisplayDialog("... or sparkling.");
		yield return new WaitForSeconds(m_RacuAudioClips[4].length + 1.5f);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[5];
		m_PlayerAudioSource.Play();
		m_DialogBox.DisplayDialog("To scan something that's glowing or sparkling, use your computer mouse to make it so that the thing you want to scan is in the middle of the circle on your screen");
		// Four seconds into clip 5, the crosshair card flips through eight half-second frames,
		// alternating texture 0 with 1 or 2.
		yield return new WaitForSeconds(4);

		GUITexture scanCroshair = GameObject.Find("/Challenge/Cards/TutorialMouse").GetComponent<GUITexture>();
		scanCroshair.texture = m_ControllerTextures[0];
		scanCroshair.enabled = true;
		yield return new WaitForSeconds(0.5f);
		scanCroshair.texture = m_ControllerTextures[1];
		yield return new WaitForSeconds(0.5f);
		scanCroshair.texture = m_ControllerTextures[0];
		yield return new WaitForSeconds(0.5f);
		scanCroshair.texture = m_ControllerTextures[2];
		yield return new WaitForSeconds(0.5f);
		scanCroshair.texture = m_ControllerTextures[0];
		yield return new WaitForSeconds(0.5f);
		scanCroshair.texture = m_ControllerTextures[1];
		yield return new WaitForSeconds(0.5f);
		scanCroshair.texture = m_ControllerTextures[0];
		yield return new WaitForSeconds(0.5f);
		scanCroshair.texture = m_ControllerTextures[2];
		yield return new WaitForSeconds(0.5f);
		scanCroshair.texture = m_ControllerTextures[0];
		// The earlier 4 s wait plus the eight 0.5 s frames total 8 s, so subtracting 8 lets the
		// rest of clip 5 finish before clip 7 starts.
		yield return new WaitForSeconds(m_RacuAudioClips[5].length - 8);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[7];
		m_PlayerAudioSource.Play();
		m_DialogBox.DisplayDialog("Use your computer mouse to make it so that the circle in the middle of your screen is pointed at the sparkling object.", m_PlayerAudioSource);
		
		// Re-enables camera control so the player can aim; polling for the flibutar starts only
		// after clip 7 has played.
		m_AvatarCamera.enabled = true;
		yield return new WaitForSeconds(m_RacuAudioClips[7].length);
		
		m_ExamineFlibutarInProgress = true;
		Messenger.AddListener(FLIBUTAR_SCANNED, FlibutarScanned);
	}

	/// <summary>
	/// Unregisters this script's handlers, including itself, when the scene-unload message arrives.
	/// </summary>
	private void RemoveListeners()
	{
		Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
		Messenger.RemoveListener(FLIBUTAR_SCANNED, FlibutarScanned);
		Messenger.RemoveListener("MainGuiLookClicked", OnLookBtnClick);
		Messenger.RemoveListener("MainGuiWalkClicked", OnWalkBtnClick);
		Messenger<int>.RemoveListener("CyronStationExit", OnStationExit);
	}
	
	/// <summary>
	/// Waits 3 s, hides the hologram and its glow, then plays the flibutar's raise animation.
	/// </summary>
	private System.Collections.IEnumerator ScanFlibutar()
	{
		yield return new WaitForSeconds(3);
		
		m_Hologram.active = false;
		m_HoloGlow.active = false;
		
		m_Flibutar.animation.Play("CyronFlibutarRaise");
	}
	
	/// <summary>
	/// Unregisters first so a repeated scan message cannot restart the audio. Clearing
	/// m_DisplayController stops LoopAnimation after its current wait, and hiding the card here is
	/// enough because that loop only re-enables the card at the top of an iteration.
	/// </summary>
	private void FlibutarScanned()
	{
		Messenger.RemoveListener(FLIBUTAR_SCANNED, FlibutarScanned);
		
		StartCoroutine(PlayFlibutarAudio());
		
		m_DisplayController = false;		
		GUITexture controllerCard = GameObject.Find("/Challenge/Cards/TutorialController").GetComponent<GUITexture>();
		controllerCard.enabled = false;
	}

	/// <summary>
	/// Polls every frame, but only during the aiming step.
	/// </summary>
	void Update()
	{		
		if (m_ExamineFlibutarInProgress)
		{
			ExamineObject();
		}
	}
	
	/// <summary>
	/// Casts a ray up to 100 units through the screen centre; for example, a 1024 by 768 view aims
	/// at pixel (512, 384). The first hit on a collider named exactly Flibutar clears the polling
	/// flag, so the prompt and the controller animation start only once.
	/// </summary>
	private void ExamineObject()
	{
		RaycastHit hit;
		Vector3 point = new Vector3(m_Camera.pixelWidth/2, m_Camera.pixelHeight/2,0);
		Ray ray = m_Camera.ScreenPointToRay(point);
		
		if (!Physics.Raycast(ray, out hit, 100f))
			return;
		
		string objectName = hit.collider.name;
		Debug.Log(objectName);
		
		if (objectName == "Flibutar")
		{
			GUITexture scanCroshair = GameObject.Find("/Challenge/Cards/TutorialMouse").GetComponent<GUITexture>();
			scanCroshair.enabled = false;
			
			m_ExamineFlibutarInProgress = false;
			
			m_PlayerAudioSource.clip = m_RacuAudioClips[8];
			m_PlayerAudioSource.Play();
			m_DialogBox.DisplayDialog("Now press the space bar on your computer keyboard to scan the sparkling object and find out more about it.");
			
			m_DisplayController = true;
			StartCoroutine(LoopAnimation());
		}
	}
	
	/// <summary>
	/// Alternates controller textures 3 and 4 every half second, one full cycle per second, for as
	/// long as m_DisplayController stays true.
	/// </summary>
	private System.Collections.IEnumerator LoopAnimation()
	{
		GUITexture controllerCard = GameObject.Find("/Challenge/Cards/TutorialController").GetComponent<GUITexture>();
		while(m_DisplayController)
		{
			controllerCard.texture = m_ControllerTextures[3];
			controllerCard.enabled = true;
			
			yield return new WaitForSeconds(0.5f);
			
			controllerCard.texture = m_ControllerTextures[4];
			
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// The flibutar's own audio and all note emitters run for a fixed 8 s. Clips 9, 10 and 11 then
	/// play in turn, each held for its length plus 0.5 s, before the walk arrow and button appear.
	/// </summary>
	private System.Collections.IEnumerator PlayFlibutarAudio()
	{
		m_DisplayStarArrow = false;
		m_Flibutar.audio.Play();
		m_MusicNote1.particleEmitter.emit = true;
		m_MusicNote2.particleEmitter.emit = true;
		m_MusicNote3.particleEmitter.emit = true;
		m_MusicNote4.particleEmitter.emit = true;
		m_MusicNote5.particleEmitter.emit = true;
		m_MusicNote6.particleEmitter.emit = true;
		yield return new WaitForSeconds(8);	
		
		m_MusicNote1.particleEmitter.emit = false;
		m_MusicNote2.particleEmitter.emit = false;
		m_MusicNote3.particleEmitter.emit = false;
		m_MusicNote4.particleEmitter.emit = false;
		m_MusicNote5.particleEmitter.emit = false;
		m_MusicNote6.particleEmitter.emit = false;	
	
		m_PlayerAudioSource.clip = m_RacuAudioClips[9];
		m_PlayerAudioSource.Play();
		m_DialogBox.DisplayDialog("That is a space guitar -- a musical instrument that we play here on Cyron!");
		yield return new WaitForSeconds(m_RacuAudioClips[9].length + 0.5f);
		
		// Puts the hologram back in place of the flibutar once its description has played.
		m_Flibutar.SetActiveRecursively(false);
		m_Hologram.active = true;
		m_HoloGlow.active = true;
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[10];
		m_PlayerAudioSource.Play();
		m_DialogBox.DisplayDialog("You now know how to scan! To continue your training, you'll need to keep exploring.");
		yield return new WaitForSeconds(m_RacuAudioClips[10].length + 0.5f);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[11];
		m_PlayerAudioSource.Play();
		m_DialogBox.DisplayDialog("Click the button at the bottom of your screen with the picture of a person walking.", m_PlayerAudioSource);
		yield return new WaitForSeconds(m_RacuAudioClips[11].length + 0.5f);
		
		m_DisplayWalkArrow = true;
		Messenger<string, bool>.Invoke("MainGuiEnableButton", "MainGuiWalkButton", true);
		Messenger.AddListener("MainGuiWalkClicked", OnWalkBtnClick);
	}
	
	/// <summary>
	/// Ends the station by hiding the dialog, re-enabling all main GUI buttons, reporting waypoint
	/// two complete and writing 0, 4 through the achievement saver.
	/// </summary>
	private void OnWalkBtnClick()
	{
		m_DialogBox.enabled = false;
		
		m_DisplayWalkArrow = false;
		Messenger.RemoveListener("MainGuiWalkClicked", OnWalkBtnClick);
		Messenger.Invoke("MainGuiEnableButtons");
		Messenger<int>.Invoke("CyronWaypointComplete", eWaypoint.CYRON_WAYPOINT_TWO);
		
		AchievementSaver saver = AchievementSaver.Initialize();
		saver.Write(0, 4);
	}
	
	/// <summary>
	/// Only exit id 2 applies, and only if this terminal started the station. Clearing the shared
	/// flag lets the trigger start the lesson again.
	/// </summary>
	private void OnStationExit(int pStationId)
	{
		if(m_StationActive && pStationId == 2)
		{
			m_StationActive = false;
			m_WaypointManager.StationActive = false;
		}
	}

	/// <summary>
	/// Looks up scene objects by absolute path. The book and flibutar are hidden up front so they
	/// appear only during the lesson. A failed lookup returns early and leaves the later fields
	/// unset.
	/// </summary>
	private void SetReferences()
	{
		m_Flibutar = GameObject.Find("/Tutorial/Terminal2/Flibutar");
		m_Hologram = GameObject.Find("/Tutorial/Terminal2/Terminal/CyronTerminalTwoHologram");
		m_HoloGlow = GameObject.Find("/Tutorial/Terminal2/Terminal/HoloGlow");
		m_MusicNote1 = GameObject.Find("/Tutorial/Terminal2/Flibutar/MusicNotes1/MusicNote1");
		m_MusicNote2 = GameObject.Find("/Tutorial/Terminal2/Flibutar/MusicNotes1/MusicNote2");
		m_MusicNote3 = GameObject.Find("/Tutorial/Terminal2/Flibutar/MusicNotes1/MusicNote3");
		m_MusicNote4 = GameObject.Find("/Tutorial/Terminal2/Flibutar/MusicNotes2/MusicNote1");
		m_MusicNote5 = GameObject.Find("/Tutorial/Terminal2/Flibutar/MusicNotes2/MusicNote2");
		m_MusicNote6 = GameObject.Find("/Tutorial/Terminal2/Flibutar/MusicNotes2/MusicNote3");
		m_FlibutarGlow = GameObject.Find("/Tutorial/Terminal2/Flibutar/Glow");
		m_Book = GameObject.Find("/Tutorial/Terminal2/Book");
		m_Book.SetActiveRecursively(false);
		
		// Get a reference to the Cyron Waypoint manager
		m_WaypointManager = GameObject.Find("/WaypointManager").GetComponent<CyronWaypointManager>();
		
		if(m_WaypointManager == null)
		{
			Debug.LogError("Could not locate the 'WaypointManager' game object");
			return;
		}
	
		// Disable Flibutar
		m_FlibutarAudioSource = m_Flibutar.GetComponent<AudioSource>();
		// The flibutar's audio source is cached before the object is deactivated.
		m_Flibutar.SetActiveRecursively(false);
		
		// Cacthe a reference the camera
		m_Camera = GameObject.Find("/Main Camera").camera;
		
		if (m_Camera == null)
		{
			Debug.LogError("Could not find the main camera.");
			return;
		}
		
		m_AvatarCamera = m_Camera.GetComponent<AvatarCamera>();
		
		m_ExamineFlibutarInProgress = false;
	}
	
	/// <summary>
	/// Adds a new AudioSource to the player's HeadBox for the voice clips rather than reusing an
	/// existing one, so each call adds another source.
	/// </summary>
	private void SetPlayerReferences()
	{
		// Cache playerref
		m_Player = GameObject.Find("/Player");
		
		if(m_Player != null)
		{
			// Cache rhe player's audio source
			GameObject head = GameObject.Find("/Player/HeadBox");
			m_PlayerAudioSource = head.AddComponent<AudioSource>();
			
			// Get reference to the player controller
			m_Controller = m_Player.GetComponent<ThirdPersonController>();
		}
		else
		{
			Debug.LogError("Count not locate the 'Player' game object!");
			return;
		}
		
		// Cache a reference to the text panel gui
		m_DialogBox = GameObject.Find("/Tutorial/TextPanelGUI").GetComponent<CyronTextPanelGUI>();
	
		if(m_DialogBox == null)
		{
			Debug.LogError("Could not locate the 'Cyron Text Panel GUI' component");
			return;
		}
	}
}
