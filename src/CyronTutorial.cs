using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SmartFoxClientAPI;

public class CyronTutorial : MonoBehaviour
{
	private AudioSource m_PlayerAudioSource;
	private Camera m_Camera;
	
	public AudioClip[] m_RacuAudioClips;
	public AudioClip[] m_NarratorAudioClips;
	public AudioClip[] m_LyriaAudioClips;
	public AudioClip[] m_XempraAudioClips;
	
	public Texture m_ButtonIdentifierArrow;
	private bool m_DisplayLookArrow;
	private Vector2 m_DisplayArrowPos;

	//objective status
	private bool m_Objective2Complete;
	private bool m_Objective3InProgress;
	private bool m_Objective4InProgress;
	private bool m_Objective5InProgress;
	private bool m_LookEnabled;
	
	//Keyboard cheats for testing on a machine without nukontroller
	private bool m_KeyboardSplorbCheat;
	
	//Lyria Variables
	private GameObject m_LyriaCamera;
	private GameObject m_MainCamera;
	private GameObject m_Lyria;
	private String m_EvtToCall;
	private String m_Parameters;
	private GameObject m_Player;
	private ThirdPersonController m_Controller;
	
	//Nukontroller
	private bool isNukontrollerConnected;
	
	//vutron
	private bool m_IsInVutron;
	
	//card swipe
	private bool m_KeyboardCharCardCheat;
	private bool m_CharacterCardSwiped;

	//color chooser
	private ColorChooser m_ColorChooser;
	
	/// <summary>
	/// Initializes variables and adds event handlers/listeners.
	/// </summary>
	private void Awake()
	{
		isNukontrollerConnected = false;
		m_Objective2Complete = false;
		m_Objective3InProgress = false;
		m_Objective4InProgress = false;
		m_Objective5InProgress = false;
		m_LookEnabled = false;
		m_DisplayLookArrow = false;
		m_KeyboardSplorbCheat = false;
		m_KeyboardCharCardCheat = false;
		
		AddListeners();
		
		//Color chooser reference
		m_ColorChooser = gameObject.GetComponent<ColorChooser>();
	}
	
	/// <summary>
	/// Adds all of the assorted event listeners used in the script.
	/// </summary>
	private void AddListeners()
	{
		Messenger.AddListener("P429SceneUnload", RemoveAllListeners);
		Messenger<Nukontroller>.AddListener("NUKONTROLLER_CONNECTED", OnNukontrollerConnected);
		Messenger<Nukontroller>.AddListener("NUKONTROLLER_DISCONNECTED", OnNukontrollerDisconnected);
	}
	
	/// <summary>
	/// Quits if main camera/player is null. Disables player character's ability to scan.
	/// </summary>
	private void Start()
	{
		// Start stops at the first missing object. In that case the tutorial coroutine is never
		// started.
		GameObject mainCamera = GameObject.Find("/Main Camera");
		m_Camera = mainCamera == null ? null : mainCamera.camera;
		
		if (m_Camera == null)
		{
			Debug.LogError("Could not find the main camera. Quitting.");
			return;
		}
		
		m_Player = GameObject.Find("/Player");
		
		if (m_Player == null)
		{
			Debug.LogError("ERROR: Could not find the player game object");
			return;
		}
		//disable player character's ability to scan until ready
		m_Player.GetComponent<SplorbItemInstantiator>().enabled = false;
		
		GameObject playerHead = GameObject.Find("/Player/HeadBox");
		
		if (playerHead == null)
		{
			Debug.LogError("Could not find the player's head! Quitting.");
			return;
		}
		//disable Lyria hologram
		m_Lyria = GameObject.Find("/Lira_holo_pad/Hallogram");
		m_Lyria.active = false;
		
		// Every voice line goes through this one source on the head. Assigning a new clip and
		// calling Play replaces whatever was speaking.
		m_PlayerAudioSource = playerHead.AddComponent<AudioSource>();
		
		StartCoroutine(BeginTutorial());
	}
	
	/// <summary>
	/// Checks objective 3/4/5 status for each corresponding objective
	/// </summary>
	private void Update()
	{
		// The raycast runs every frame, but only while one of the look objectives is active.
		// Update stays cheap outside those stages.
		if (m_Objective3InProgress || m_Objective4InProgress || m_Objective5InProgress)
		{
			ExamineObject();	
		}
	}
	
	/// <summary>
	/// Cheat sheet for keyboard controls to swipes cards and test.
	/// </summary>
	private void OnGUI()
	{
		Event e = Event.current;
		
		// Shift plus a number key stands in for a card swipe. Each key set is live only while its
		// stage waits for that kind of card, and the handlers turn the flags off again.
		if (m_KeyboardSplorbCheat)
		{
			switch (e.keyCode)
			{
			case KeyCode.Alpha1:
				if (e.shift)
				{
					OnSplorbCardTestSwipe("Splorb 1", "");
				}
				break;
			case KeyCode.Alpha2:
				if (e.shift)
				{
					OnSplorbCardTestSwipe("Splorb 2", "");
				}
				break;
			case KeyCode.Alpha3:
				if (e.shift)
				{
					OnSplorbCardTestSwipe("Splorb 3", "");
				}
				break;
			case KeyCode.Alpha4:
				if (e.shift)
				{
					OnSplorbCardTestSwipe("Splorb 4", "");
				}
				break;
			case KeyCode.Alpha5:
				if (e.shift)
				{
					OnSplorbCardTestSwipe("Splorb 5", "");
				}
				break;
			}
		}
		
		if (m_KeyboardCharCardCheat)
		{
			switch (e.keyCode)
			{
				case KeyCode.Alpha6:
					if (e.shift)
					{
						OnCharCardTestSwipe("Gylnert", "");
					}
					break;
				case KeyCode.Alpha7:
					if (e.shift)
					{
						OnCharCardTestSwipe("Lyria", "");
					}
					break;
				case KeyCode.Alpha8:
					if (e.shift)
					{
						OnCharCardTestSwipe("Sir Racu", "");
					}
					break;
				case KeyCode.Alpha9:
					if (e.shift)
					{
						OnCharCardTestSwipe("Xempra", "");
					}
					break;
				case KeyCode.Alpha0:
					if (e.shift)
					{
						OnCharCardTestSwipe("Zornat", "");
					}
					break;
			}
		}
		
		// The on-screen arrow is drawn only for keyboard play. When a Nukontroller is connected it
		// is hidden.
		if (m_DisplayLookArrow && !isNukontrollerConnected)
		{
			// The arrow is drawn at a fixed size of 49 by 74 pixels at m_DisplayArrowPos, measured
			// in GUI coordinates from the top left.
			Rect arrowPos = new Rect(m_DisplayArrowPos.x, m_DisplayArrowPos.y, 49 , 74);
			GUI.DrawTexture(arrowPos, m_ButtonIdentifierArrow);
		}
	}
	
	// Experiment gives Racu his dialog
	private IEnumerator BeginTutorial()
	{
		// Progress value 1 is written when the tutorial begins. SendLyriaReminder writes 2 at the
		// end.
		AchievementSaver saver = AchievementSaver.Initialize();
		saver.Write(0, 1);
		yield return new WaitForSeconds(1);
		
		//Listener set here because this needs to be continuously active throughout the tutorial.
		Messenger.AddListener("CyronObjectivePointFourComplete", OnObjectivePointFourComplete);
		Messenger.AddListener("CyronObjectivePointFiveComplete", OnObjectivePointFiveComplete);
	}
	
	// Input is enabled here
	private void OnObjectivePointFourComplete()
	{	
		m_PlayerAudioSource.Stop();
		// The handler unsubscribes itself, so the trigger reacts only once.
		Messenger.RemoveListener("CyronObjectivePointFourComplete", OnObjectivePointFourComplete);
		
		// Destroy the 0.4 trigger
		Destroy( GameObject.Find("/Challenge/Objectives/Objective 0.4"));
		
		// Play Racu Audio.
		Debug.Log("Playing racu clip 0");
		m_PlayerAudioSource.clip = m_RacuAudioClips[0];
		m_PlayerAudioSource.Play();
	}
	
	private void OnObjectivePointFiveComplete()
	{
		m_PlayerAudioSource.Stop();
		
		Messenger.RemoveListener("CyronObjectivePointFiveComplete", OnObjectivePointFiveComplete);
		
		// Destroy the 0.5 trigger
		Destroy( GameObject.Find("/Challenge/Objectives/Objective 0.5"));
		
		// Objective 1 only listens after objective 0.5 has finished, which keeps the triggers in
		// order.
		Messenger.AddListener("CyronObjective01Complete", OnObjective1Complete);
		
		// play racu moving forward audio.
		m_PlayerAudioSource.clip = m_RacuAudioClips[22];
		m_PlayerAudioSource.Play();
		
	}
	
	/* Begins objective 2 "BLORAF!"  notifies when a splorb item has been scanned.
	 * After speech completes it checks to see if Cyron has scanned a splorb.  If he has not scanned
	 * after a set amount of time it plays a nag audio.
	 */
	 
	private void OnObjective1Complete()
	{
		m_PlayerAudioSource.Stop();
		
		Messenger.RemoveListener("CyronObjective01Complete", OnObjective1Complete);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[1]; // audio for BLOORRRRAAAAAAF
		m_PlayerAudioSource.Play();
		StartCoroutine(BeginObjective2());
		
	}
	
	private IEnumerator BeginObjective2()
	{
		// Waits for the length of clip 1, which OnObjective1Complete has just started. The
		// follow-up line therefore plays after it instead of cutting it off.
		yield return new WaitForSeconds(m_RacuAudioClips[1].length);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[2]; // audio for later
		m_PlayerAudioSource.Play();
	
		GameObject.Find("/Challenge/Objectives/Objective2/CyronTutorialLight").GetComponent<MeshRenderer>().enabled = true;
		
		Messenger.AddListener("CyronObjective02Complete", OnObjective2Complete);
		
		//nag the player if they haven't scanned by the time the audio is finished
		yield return new WaitForSeconds(3); // give them a few seconds to see the lightning
		Messenger.Invoke("CyronRacuPoints");
		yield return new WaitForSeconds(m_RacuAudioClips[2].length + 10);
		// This is set by OnObjective2Complete. If the scan happens first, this check stops the nag
		// from playing over the completion dialogue.
		if (!m_Objective2Complete)
		{
			Messenger.Invoke("CyronRacuPoints");
			m_PlayerAudioSource.clip = m_RacuAudioClips[3];
			m_PlayerAudioSource.Play();
		}
	}
	
	private void OnObjective2Complete()
	{
		//make sure dialogue isn't cut off
		m_Objective2Complete = true;
		Messenger.RemoveListener("CyronObjective02Complete", OnObjective2Complete);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[4]; // audio for Choosing
		m_PlayerAudioSource.Play();
		
		StartCoroutine(WaitForObjective2CompletionAudioToFinish(m_RacuAudioClips[4].length));
	}
	
	private IEnumerator WaitForObjective2CompletionAudioToFinish(float pWaitTime)
	{
		yield return new WaitForSeconds (pWaitTime);
		
		OnLookButtonObjectiveClick();
	}
	
	/** 
	 * Display the look button icon and wait for the player to look at one of the totems.
	 * 
	 */
	private void OnLookObj3Capture() {
		m_LookEnabled = true;
	}
	
	private void OnWalkObj3Capture() {
		m_LookEnabled = false;
	}
	
	private void OnLookButtonObjectiveClick()
	{
		m_DisplayLookArrow = false;
		
		// Removing this is harmless even when it was never added, because it is reached from the
		// audio timer as well as from a click.
		Messenger.RemoveListener("MainGuiLookClicked", OnLookButtonObjectiveClick);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[5]; // audio for Choosing
		m_PlayerAudioSource.Play();
		
		m_Objective3InProgress = true;
		
		Messenger.AddListener("MainGuiLookClicked", OnLookObj3Click);
		Messenger.AddListener("MainGuiWalkClicked", OnWalkObj3Click);
		
		//Since nobody clicked a looker, play the animation
		Vector3 position = new Vector3(54.3609f, 0, -17.70923f);
		GameObject glowGO;
		glowGO = Instantiate(Resources.Load("Cyron/Cyron Glow"), position, Quaternion.Euler(Vector3.zero)) as GameObject;

		glowGO.name = "GlowParticles";
		glowGO.transform.parent = GameObject.Find("/Challenge/Portraits/Bloraf").transform;
	}
	
	/// <summary>
	/// If looking at totem, begin objective
	/// </summary>
	private void OnLookObj3Click()
	{
		m_Objective3InProgress = true;
	}
	
	/// <summary>
	/// If walking, reset objective
	/// </summary>
	private void OnWalkObj3Click()
	{
		m_Objective3InProgress = false;
	}
	
	/// <summary>
	/// Player looks at the totem and dispatches OnDetailsDoubleTouch
	/// </summary>
	private void ExamineObject()
	{
		// Casts from the centre of the screen, so whatever sits under the crosshair is what the
		// player is "looking at". For example, a 1024x768 view casts from (512, 384). Hits further
		// than 100 units away are ignored.
		Vector3 screenPosition = new Vector3(m_Camera.pixelWidth / 2, m_Camera.pixelHeight / 2, 0);
		
		Ray ray = m_Camera.ScreenPointToRay(screenPosition);
		RaycastHit hit;
		
		if (!Physics.Raycast(ray, out hit, 100F))
		{
			return;
		}
		
		// Each target only counts while its own objective flag is set, so looking at Bloraf after
		// objective 3 has finished does nothing. Each branch clears its flag and removes its
		// look/walk listeners before starting the next stage, so the stage runs once.
		if (hit.collider.name == "Bloraf" && m_Objective3InProgress)
		{
			
			// Relies on the glow created in OnLookButtonObjectiveClick, found through its name and
			// parent.
			ParticleEmitter glowParticleEmitter = GameObject.Find("/Challenge/Portraits/Bloraf/GlowParticles").GetComponent<ParticleEmitter>();
			
			glowParticleEmitter.emit = false;
			
			m_Objective3InProgress = false;
			
			Messenger.RemoveListener("MainGuiLookClicked", OnLookObj3Click);
			Messenger.RemoveListener("MainGuiWalkClicked", OnWalkObj3Click);
			
			m_PlayerAudioSource.clip = m_RacuAudioClips[6]; // Great Audio
			m_PlayerAudioSource.Play();
			
			StartCoroutine(BeginObjective4());
		}
		else if (hit.collider.name == "Minox" && m_Objective4InProgress)
		{
			ParticleEmitter glowParticleEmitter = GameObject.Find("/Challenge/Portraits/Minox/GlowParticles").GetComponent<ParticleEmitter>();
			
			glowParticleEmitter.emit = false;
			
			m_Objective4InProgress = false;
			
			Messenger.RemoveListener("MainGuiLookClicked", OnLookObj4Click);
			Messenger.RemoveListener("MainGuiWalkClicked", OnWalkObj4Click);
			
			m_PlayerAudioSource.clip = m_RacuAudioClips[7]; // Great Audio
			m_PlayerAudioSource.Play();
					
			StartCoroutine(BeginObjective5());
			
		}
		else if (hit.collider.name == "Objective5" && m_Objective5InProgress)
		{
			
			m_Objective5InProgress = false;
			
			Messenger.RemoveListener("MainGuiLookClicked", OnLookObj5Click);
			Messenger.RemoveListener("MainGuiWalkClicked", OnWalkObj5Click);
			
			m_PlayerAudioSource.clip = m_RacuAudioClips[8]; // audio for door sign is the person
			m_PlayerAudioSource.Play();
			
			StartCoroutine(BeginToolObjective1(m_RacuAudioClips[8].length));
						
		}
	}
	
	//objective 4
	private IEnumerator BeginObjective4()
	{
		yield return new WaitForSeconds(m_RacuAudioClips[6].length);
		
		Messenger.AddListener("MainGuiLookClicked", OnLookObj4Click);
		Messenger.AddListener("MainGuiWalkClicked", OnWalkObj4Click);
		
		//Since nobody clicked a looker, play the animation
		Vector3 position = new Vector3(23.42007f, 0, -21.31281f);
		GameObject glowGO;
		glowGO = Instantiate(Resources.Load("Cyron/Cyron Glow"), position, Quaternion.Euler(Vector3.zero)) as GameObject;

		glowGO.name = "GlowParticles";
		glowGO.transform.parent = GameObject.Find("/Challenge/Portraits/Minox").transform;
		
		// Set last, so the Minox check starts only once the glow and listeners are in place.
		m_Objective4InProgress = true;
		/* Look for Minox */		
	}
	
	private void OnLookObj4Click() {
		m_Objective4InProgress = true;
	}
	
	private void OnWalkObj4Click() {
		m_Objective4InProgress = false;
	}
	
	/* Begins objective 5 "The Sign" and waits for the player to look at it.
	 * Once it's found it goes into the tool tutorial.
	 * 
	 */
	private IEnumerator BeginObjective5()
	{
		yield return new WaitForSeconds(m_RacuAudioClips[7].length);
		
		Messenger.AddListener("MainGuiLookClicked", OnLookObj5Click);
		Messenger.AddListener("MainGuiWalkClicked", OnWalkObj5Click);
		
		m_Objective5InProgress = true;
	}
	
	private void OnLookObj5Click()
	{
		m_Objective5InProgress = true;
	}
	
	private void OnWalkObj5Click()
	{
		m_Objective5InProgress = false;
	}

	/* Starts Tool Objective 1 "Sign" which waits for the Cyron to scan the STANDING SIGN
	 * Waits slightly and then has the RACU give his Buffamoj dialog Party Bus.
	 * Transitions back into Objective 6, "Back to Street" which has the player look for Octron again.
	 * 
	 */
	
	private IEnumerator BeginToolObjective1(float pWaitTime)
	{
		yield return new WaitForSeconds(pWaitTime);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[9]; // audio for The Key
		m_PlayerAudioSource.Play();
		
		Messenger<string>.AddListener("SplorbItemScanned", OnRacuScanned);
	}
	
	
	/* When Cyron scans the sign it opens the vutron for the player and then gives the "RACU" dialog
	 * After the dialog it advances to objective 7, "Check Status", when the players steps away from the vutron.
	 * 
	 */
	private void OnRacuScanned(string pItemName)
	{
		Debug.LogError("just played audio, waiting for scan");
		Messenger<string>.RemoveListener("SplorbItemScanned", OnRacuScanned);
		
		// Counts are dispatched before the overlay opens, so it shows current values.
		SplorbData.DispatchSplorbCounts();
		
		FlashCommUtil.SendToFlash("openOsit", pItemName);
		
		// Opening the vutron counts as being inside it. Later walk or look clicks count as
		// leaving, and the vutron button counts as entering again.
		m_IsInVutron = true;
		Messenger.AddListener("MainGuiWalkClicked", OnExitVutron);
		Messenger.AddListener("MainGuiLookClicked", OnExitVutron);
		Messenger.AddListener("MainGuiOsitClicked", OnEnterVutron);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[10]; // audio for Vutron Opens and Racu is the sign
		m_PlayerAudioSource.Play();
		
		StartCoroutine(TellPlayerSecret(m_RacuAudioClips[10].length));
		
	}
	
	private IEnumerator TellPlayerSecret(float pWaitTime)
	{
		yield return new WaitForSeconds(pWaitTime);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[11]; // audio for Vutron Opens and Racu is the sign
		m_PlayerAudioSource.Play();
		
		yield return new WaitForSeconds(m_RacuAudioClips[11].length);
		
		// OnExitVutron and OnEnterVutron keep m_IsInVutron up to date while the dialogue plays. If
		// the player already stepped out, the tutorial moves on at once; otherwise it waits for
		// the next walk or look click.
		if (m_IsInVutron)
		{
			m_PlayerAudioSource.clip = m_NarratorAudioClips[8]; // audio for Vutron Opens and Racu is the sign
			m_PlayerAudioSource.Play();
			
			Messenger.AddListener("MainGuiWalkClicked", PlayerLeftVutron);
			Messenger.AddListener("MainGuiLookClicked", PlayerLeftVutron);
		}
		else
		{
			PlayerLeftVutron();
		}
	}
	
	private void OnExitVutron()
	{
		m_IsInVutron = false;
	}
	
	private void OnEnterVutron()
	{
		m_IsInVutron = true;
	}
	
	/// <summary>
	/// This can be reached either directly from TellPlayerSecret or from a walk/look click. It
	/// removes every vutron-related listener, so it does not fire again on later clicks.
	/// </summary>
	private void PlayerLeftVutron()
	{
		//remove listeners
		Messenger.RemoveListener("MainGuiWalkClicked", OnExitVutron);
		Messenger.RemoveListener("MainGuiLookClicked", OnExitVutron);
		Messenger.RemoveListener("MainGuiOsitClicked", OnEnterVutron);
		Messenger.RemoveListener("MainGuiWalkClicked", PlayerLeftVutron);
		Messenger.RemoveListener("MainGuiLookClicked", PlayerLeftVutron);
		
		//play lyria dialog and then deck tells you how to use
		m_PlayerAudioSource.clip = m_RacuAudioClips[12]; // And so can you Lyria
		m_PlayerAudioSource.Play();
		m_CharacterCardSwiped = false;
		
		while (!m_CharacterCardSwiped)
		{
			m_CharacterCardSwiped = true;
			StartCoroutine(DisplayTutorialCharacterCard(m_RacuAudioClips[12].length));
		}
		
	}
	
	private IEnumerator DisplayTutorialCharacterCard(float pWaitTime)
	{
		yield return new WaitForSeconds(pWaitTime);
		
		GUITexture tutorialCharacterCard = GameObject.Find("/Challenge/Cards/TutorialCharacterCard").GetComponent<GUITexture>();
		
		tutorialCharacterCard.enabled = true;
		m_CharacterCardSwiped = false;
		yield return new WaitForSeconds(3);
		tutorialCharacterCard.enabled = false;
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[13];
		m_PlayerAudioSource.Play();
		
		yield return new WaitForSeconds(m_RacuAudioClips[13].length);
		
		// Real card swipes and the Shift+6..0 keys go through the same handler. Both are enabled
		// only after the card prompt and clip 13 have finished.
		Messenger<string, string>.AddListener("RfidCardSwiped", OnCharCardTestSwipe);
		m_KeyboardCharCardCheat = true;
	}
	
	/// <summary>
	/// Any card type that is not listed is ignored, and the listener and card flag stay in place
	/// for another try. A listed type schedules BeginSplorbTutorial, which detaches this handler.
	/// </summary>
	private void OnCharCardTestSwipe(string pType, string pTag)
	{
		m_CharacterCardSwiped = false;
		switch (pType)
		{
		case "Gylnert":
			m_PlayerAudioSource.clip = m_RacuAudioClips[15];
			m_PlayerAudioSource.Play();
			StartCoroutine(BeginSplorbTutorial(m_RacuAudioClips[15].length));
			m_CharacterCardSwiped = true;
			break;
		case "Lyria":
			m_PlayerAudioSource.clip = m_LyriaAudioClips[0];
			m_PlayerAudioSource.Play();
			StartCoroutine(BeginSplorbTutorial(m_LyriaAudioClips[0].length));
			m_CharacterCardSwiped = true;
			break;
		case "Sir Racu":
			m_PlayerAudioSource.clip = m_RacuAudioClips[14];
			m_PlayerAudioSource.Play();
			StartCoroutine(BeginSplorbTutorial(m_RacuAudioClips[14].length));
			m_CharacterCardSwiped = true;
			break;
		case "Xempra":
			m_PlayerAudioSource.clip = m_XempraAudioClips[0];
			m_PlayerAudioSource.Play();
			StartCoroutine(BeginSplorbTutorial(m_XempraAudioClips[0].length));
			m_CharacterCardSwiped = true;
			break;
		case "Zornat":
			m_PlayerAudioSource.clip = m_RacuAudioClips[16];
			m_PlayerAudioSource.Play();
			StartCoroutine(BeginSplorbTutorial(m_RacuAudioClips[16].length));
			m_CharacterCardSwiped = true;
			break;	
		default:
			break;
		}
	}
	
	private IEnumerator BeginSplorbTutorial(float pWaitTime)
	{	
		// The handler is removed before the wait. Swipes made during the reply dialogue therefore
		// cannot start a second splorb tutorial.
		Messenger<string, string>.RemoveListener("RfidCardSwiped", OnCharCardTestSwipe);
		m_KeyboardCharCardCheat = false;
		
		yield return new WaitForSeconds(pWaitTime);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[17]; // Now you have your own Splorb - Toss Golf
		m_PlayerAudioSource.Play();
		
		yield return new WaitForSeconds(m_RacuAudioClips[17].length);
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[18];
		m_PlayerAudioSource.Play();
		yield return new WaitForSeconds(m_RacuAudioClips[18].length);
		
		// Splorb tutorial begins
		Messenger<string, string>.AddListener("RfidCardSwiped", OnSplorbCardTestSwipe); 
		m_KeyboardSplorbCheat = true;
		
		m_PlayerAudioSource.clip = m_RacuAudioClips[19];
		m_PlayerAudioSource.Play();
		
		GUITexture tutorialSplorbCard = GameObject.Find("/Challenge/Cards/TutorialSplorbCard").GetComponent<GUITexture>();
		
		tutorialSplorbCard.enabled = true;
		yield return new WaitForSeconds(m_RacuAudioClips[19].length);
		
		tutorialSplorbCard.enabled = false;
	}
	
	
	private void OnSplorbCardTestSwipe(string pType, string pTag)
	{
		Debug.Log("pType: " + pType);
		//Assign this to one of the splorb types.
		if (pType.Contains("Splorb"))
		{
			m_KeyboardSplorbCheat = false;
			
			Transform playerTransform = m_Player.transform;
			const string GUM_BALL_PATH = "RocketRide/Ball";
			
			//the 'ball'
			GameObject ball = Instantiate(Resources.Load(GUM_BALL_PATH), playerTransform.position, playerTransform.rotation) as GameObject;
			// Moves the ball 3 units along the player's own forward axis, so it appears in front
			// of the player instead of inside them.
			ball.transform.Translate(new Vector3(0, 0, 3));
			ball.name = "SplorbBall";
			
			GameObject splorbParticle = Instantiate(Resources.Load("RollWheel/SplorbParticle"), ball.transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
			
			// Detached after the first valid swipe, so only one ball is spawned.
			Messenger<string, string>.RemoveListener("RfidCardSwiped", OnSplorbCardTestSwipe);
			PostSuitSelection();
		}
	}

	private void OnSplorbKeyDownTest(string pKey)
	{
	}

	private void PostSuitSelection()
	{
		m_PlayerAudioSource.clip = m_RacuAudioClips[21];
		
		m_PlayerAudioSource.Play();
		StartCoroutine(AddArrowToVutronButton(m_RacuAudioClips[21].length));
		
	}
	
	private IEnumerator AddArrowToVutronButton(float pWaitTime)
	{
		yield return new WaitForSeconds(pWaitTime);
		
		//No movement will be enabled for the tutorial, so proceed into Lyria's Lecture
		Messenger.AddListener("MainGuiLookClicked", OnBeginLyriaSpeech);
		Messenger.AddListener("MainGuiWalkClicked", OnBeginLyriaSpeech);
		
	}

	private void OnBeginLyriaSpeech()
	{
		Debug.Log("Starting Lyria Speech");
		Messenger.RemoveListener("MainGuiLookClicked", OnBeginLyriaSpeech);
		Messenger.RemoveListener("MainGuiWalkClicked", OnBeginLyriaSpeech);
		
		StartCoroutine(Lyria());
	}
	
	private IEnumerator Lyria()
	{
		Debug.Log("disabling controllers");
		m_MainCamera = GameObject.Find("/Main Camera");
		m_LyriaCamera = GameObject.Find("/Lira_holo_pad/LyriaCamera");
		m_Controller = m_Player.GetComponent<ThirdPersonController>();
		// Speed is zeroed before the controller is disabled, so the player does not keep drifting
		// while the hologram camera is active.
		m_Controller.SetSpeed(0);
		m_Controller.enabled = false;
		
		Debug.Log("Switching Cameras");
		// The main camera object is turned off and the hologram camera turned on, so only one
		// renders. EndLyriaSpeech reverses both in the opposite order.
		m_MainCamera.active = false;
		m_LyriaCamera.camera.enabled = true;
		
		// The short pause lets the camera switch settle before the hologram appears and speaks.
		yield return new WaitForSeconds(0.5f);
		m_Lyria.active = true;
		Debug.Log("PlayAudio");
		m_PlayerAudioSource.clip = m_LyriaAudioClips[1];
		m_PlayerAudioSource.Play();
		yield return new WaitForSeconds(m_LyriaAudioClips[1].length);
		
		//Journal Sent 
		SendDossier();
		// The dossier overlay takes over the page. A walk click is what returns to the rest of
		// Lyria's speech.
		FlashCommUtil.showSwfHideUnity();
		
		Messenger.AddListener("MainGuiWalkClicked", ContinueLyria);
	}
	
	private void ContinueLyria()
	{
		Messenger.RemoveListener("MainGuiLookClicked", ContinueLyria);
		Messenger.RemoveListener("MainGuiWalkClicked", ContinueLyria);	
		
		StartCoroutine(EndLyriaSpeech());
		
	}
	
	private IEnumerator EndLyriaSpeech()
	{
		m_PlayerAudioSource.clip = m_LyriaAudioClips[2];
		m_PlayerAudioSource.Play();
		yield return new WaitForSeconds(m_LyriaAudioClips[2].length);
		
		//Lyria Reminder Listeners
		Debug.Log("Set Lyria Reminder Listeners");
		// After the ship animations, the next walk or look click opens the Lyria reminder message
		// once.
		Messenger.AddListener("MainGuiWalkClicked", LyriaReminder);
		Messenger.AddListener("MainGuiLookClicked", LyriaReminder);
		
		//minox explanation
		GameObject.Find("/Ship").animation.Play("Ship Raise");
		GameObject.Find("/Ship Hatch").animation.Play("Ship Hatch");
		
		m_LyriaCamera.camera.enabled = false;
		m_MainCamera.active = true;
		// Reactivates the player hierarchy before the controller is re-enabled.
		m_Player.SetActiveRecursively(true);
		m_Controller.enabled = true;
	}
	
	private void LyriaReminder()
	{
		Messenger.RemoveListener("MainGuiLookClicked", LyriaReminder);
		Messenger.RemoveListener("MainGuiWalkClicked", LyriaReminder);
		
		SendLyriaReminder();
	}
	
	//Journal for pre-story and post-deck pop-up
	private void SendJournal()
	{
		m_EvtToCall = "openOsit";
		m_Parameters = "journalRacu";
		
		// The parameter string is split on commas into event arguments. A single value becomes a
		// one-element array.
		ExternalInterface.DispatchFlashEvent(m_EvtToCall, m_Parameters.Split(','));
		
		Debug.Log("JournalSent");
	}
	
	//Showdown Dossier for post Lyria
	private void SendDossier()
	{
		m_EvtToCall = "openOsit";
		m_Parameters = "dossier";
		
		ExternalInterface.DispatchFlashEvent(m_EvtToCall, m_Parameters.Split(','));
		
		Debug.Log("DossierSent");
	}
	
	//Lyria Reminder Dossier
	private void SendLyriaReminder()
	{
		AchievementSaver saver = AchievementSaver.Initialize();
		saver.Write(0, 2);
		Messenger.AddListener("MainGuiLookClicked", OnExitLyriaReminder);
		Messenger.AddListener("MainGuiWalkClicked", OnExitLyriaReminder);
		
		m_EvtToCall = "openOsit";
		m_Parameters = "lyriaMessage";
		
		ExternalInterface.DispatchFlashEvent(m_EvtToCall, m_Parameters.Split(','));
		
		Debug.Log("lyriaMessage");
	}
	
	//Kill when exiting this reminder
	private void OnExitLyriaReminder()
	{
		Messenger.RemoveListener("MainGuiLookClicked", OnExitLyriaReminder);
		Messenger.RemoveListener("MainGuiWalkClicked", OnExitLyriaReminder);
	}
	
	/// <summary>
	/// Very important. Removes the listeners.
	/// </summary>
	private void RemoveAllListeners()
	{
		Messenger.RemoveListener("CyronObjectivePointFourComplete", OnObjectivePointFourComplete);
		Messenger.RemoveListener("CyronObjectivePointFiveComplete", OnObjectivePointFiveComplete);
		Messenger.RemoveListener("CyronObjective01Complete", OnObjective1Complete);
		Messenger.RemoveListener("CyronObjective02Complete", OnObjective2Complete);

		Messenger<string>.RemoveListener("SplorbItemScanned", OnRacuScanned);		
		Messenger.RemoveListener("MainGuiLookClicked", OnLookObj3Capture);
		Messenger.RemoveListener("MainGuiWalkClicked", OnWalkObj3Capture);
		Messenger.RemoveListener("MainGuiLookClicked", OnLookButtonObjectiveClick);
		Messenger.RemoveListener("MainGuiLookClicked", OnLookObj3Click);
		Messenger.RemoveListener("MainGuiWalkClicked", OnWalkObj3Click);
		Messenger.RemoveListener("MainGuiLookClicked", OnLookObj4Click);
		Messenger.RemoveListener("MainGuiWalkClicked", OnWalkObj4Click);
		Messenger.RemoveListener("MainGuiLookClicked", OnLookObj5Click);
		Messenger.RemoveListener("MainGuiWalkClicked", OnWalkObj5Click);
		Messenger.RemoveListener("MainGuiWalkClicked", OnExitVutron);
		Messenger.RemoveListener("MainGuiLookClicked", OnExitVutron);
		Messenger.RemoveListener("MainGuiOsitClicked", OnEnterVutron);
		Messenger.RemoveListener("MainGuiWalkClicked", PlayerLeftVutron);
		Messenger.RemoveListener("MainGuiLookClicked", PlayerLeftVutron);
		Messenger<string, string>.RemoveListener("RfidCardSwiped", OnSplorbCardTestSwipe); 
		Messenger<string, string>.RemoveListener("RfidCardSwiped", OnCharCardTestSwipe); 	
		
		Messenger.RemoveListener("P429SceneUnload", RemoveAllListeners);
		Messenger<Nukontroller>.RemoveListener("NUKONTROLLER_CONNECTED", OnNukontrollerConnected);
		Messenger<Nukontroller>.RemoveListener("NUKONTROLLER_DISCONNECTED", OnNukontrollerDisconnected);
		
		Messenger.RemoveListener("MainGuiLookClicked", OnBeginLyriaSpeech);
		Messenger.RemoveListener("MainGuiWalkClicked", OnBeginLyriaSpeech);
		Messenger.RemoveListener("MainGuiLookClicked", ContinueLyria);
		Messenger.RemoveListener("MainGuiWalkClicked", ContinueLyria);
		Messenger.RemoveListener("MainGuiLookClicked", LyriaReminder);
		Messenger.RemoveListener("MainGuiWalkClicked", LyriaReminder);
		Messenger.RemoveListener("MainGuiLookClicked", OnExitLyriaReminder);
		Messenger.RemoveListener("MainGuiWalkClicked", OnExitLyriaReminder);
		
	}
	
	private void OnNukontrollerConnected(Nukontroller nukontroller) {
		isNukontrollerConnected = true;
	}
	
	private void OnNukontrollerDisconnected(Nukontroller nukontroller) {
		isNukontrollerConnected = false;
	}

}
