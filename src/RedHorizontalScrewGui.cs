/*
 * Runs a side panel that lets the player nudge the red sprayer's cannon along its local z axis in
 * fixed steps. Enabling the component takes over from normal play. It hides the main GUI, freezes
 * the player, swaps the screw model for a wrench-turning animation and switches to the screw
 * camera, and disabling it reverses each of those steps. Up and down presses come from the
 * on-screen buttons or from Messenger events. Each one moves a target z within fixed bounds and
 * starts a coroutine that glides the cannon toward it. The panel closes by disabling itself,
 * either from the exit button or from a matching MINI_GAME_END message.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class RedHorizontalScrewGui : MonoBehaviour 
{
	private const float BG_WIDTH	= 258.0f;
	private const float BG_HEIGHT	= 613.0f;

	private const float UP_BUTTON_WIDTH		= 98.0f;
	private const float UP_BUTTON_HEIGHT	= 98.0f;

	private const float DOWN_BUTTON_WIDTH	= 98.0f;
	private const float DOWN_BUTTON_HEIGHT	= 98.0f;

	private const float EXIT_BUTTON_WIDTH	= 92.0f;
	private const float EXIT_BUTTON_HEIGHT	= 93.0f;

	/// <summary>
	/// Each accepted press moves the target by this much, and the limits below are strict. From a
	/// start at 0 the up button reaches 0.002, 0.004, 0.006 and 0.008, then stops, because 0.008 +
	/// 0.002 = 0.010 is not below 0.0096.
	/// </summary>
	private const float SCREW_MOVE_DISTANCE	= 0.002f;
	private const float SCREW_MIN			= -0.0096f;
	private const float SCREW_MAX			= 0.0096f;

	public	Texture			m_BackgroundTexture;				// Assigned in inspector
	private	Vector2			m_BackgroundPos;
	public	GUIStyle		m_UpStyle;							// Assigned in inspector
	private	Vector2			m_UpButtonPos;
	public	GUIStyle		m_DownStyle;						// Assigned in inspector
	private	Vector2			m_DownButtonPos;
	public	GUIStyle		m_ExitStyle;						// Assigned in inspector
	private	Vector2			m_ExitButtonPos;

	private	MainGui					m_MainGui					= null;		// Assigned in SetReferences()
	private	Zone2SplorbProgress		m_SplorbProgress			= null;		// Assigned in SetReferences()
	private	GameObject				m_ScrewCamera				= null;		// Assigned in SetReferences()
	private	GameObject				m_MainCamera				= null;		// Assigned in SetReferences()
	private	SkinnedMeshRenderer		m_PlayersSkin1				= null;		// Assigned in SetPlayerReferences()
	private	SkinnedMeshRenderer		m_PlayersSkin2				= null;		// Assigned in SetPlayerReferences()
	private	ThirdPersonController	m_Controller				= null;		// Assigned in SetPlayerReferences()
	private	SplorbItemInstantiator	m_SplorbInstantiator		= null;		// Assigned in SetPlayerReferences()

	private	GameObject				m_HorizontalScrew			= null;		// Assigned in SetReferences()
	private	GameObject				m_MaleTurnScrewAnimation	= null;		// Assigned in SetReferences()

	/// <summary>
	/// Gates all drawing in OnGUI. It is set true on enable and left true, since Unity only calls
	/// OnGUI on an enabled behaviour.
	/// </summary>
	private bool					m_DisplayGui				= false;

	private Transform				m_CannonTransform			= null;		// Assigned in SetReferences()
	/// <summary>
	/// Target z for the cannon, not its current position. It is seeded from the transform on each
	/// enable, then changed only by the up and down handlers, which check the bounds against it.
	/// </summary>
	private float					m_CannonZPos				= 0.0f;		//AssignedInOnEnableEvent
	private float					m_ScrewPosition				= 0.0f;

	/// <summary>
	/// Scene lookups and button layout happen once here, so the objects they search for must
	/// already exist when this component awakes.
	/// </summary>
	void Awake ()
	{
		SetReferences();
		SetButtonPositions();
	}

	/// <summary>
	/// Player lookups are deferred to enable time and cached. Listeners are attached only while the
	/// panel is open, so external top and bottom presses do nothing while it is closed.
	/// </summary>
	void OnEnable ()
	{
		SetPlayerReferences();
		AddControllerListeners();

		m_MainGui.enabled = false;
		m_SplorbProgress.enabled = false;
		m_DisplayGui = true;

		// Stop player movement
		m_Controller.SetSpeed(0.0f);
		m_Controller.enabled = false;
		m_SplorbInstantiator.enabled = false;

		// The static screw model and the player's two skins are hidden while the wrench animation
		// object stands in for them.
		m_HorizontalScrew.SetActiveRecursively(false);
		m_PlayersSkin1.enabled = false;
		m_PlayersSkin2.enabled = false;
		m_MaleTurnScrewAnimation.SetActiveRecursively(true);

		// Set starting position
		m_CannonZPos = m_CannonTransform.localPosition.z;

		// Change cameras
		m_MainCamera.active = false;
		m_ScrewCamera.camera.enabled = true;
	}

	void OnDisable ()
	{
		// Listeners come off before the MINI_GAME_END broadcast, so this component's own
		// ExitReceivedFromExternal does not receive the message it is sending.
		RemoveControllerListeners();
		Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR");

		// Resume playing
		m_MainGui.enabled = true;
		m_SplorbProgress.enabled = true;
		m_Controller.enabled = true;
		m_SplorbInstantiator.enabled = true;
		m_MaleTurnScrewAnimation.SetActiveRecursively(false);
		m_HorizontalScrew.SetActiveRecursively(true);
		m_PlayersSkin1.enabled = true;
		m_PlayersSkin2.enabled = true;

		// Change cameras
		m_ScrewCamera.camera.enabled = false;
		m_MainCamera.active = true;
	}

	void OnGUI ()
	{
		if (m_DisplayGui)
		{
			Rect bgRect = new Rect(m_BackgroundPos.x, m_BackgroundPos.y, BG_WIDTH, BG_HEIGHT);
			GUI.DrawTexture(bgRect, m_BackgroundTexture);

			Rect upRect= new Rect(m_UpButtonPos.x, m_UpButtonPos.y, UP_BUTTON_WIDTH, UP_BUTTON_HEIGHT);
			if (GUI.Button(upRect, "", m_UpStyle))
			{
				OnUpButtonClicked();
			}

			Rect downRect= new Rect(m_DownButtonPos.x, m_DownButtonPos.y, DOWN_BUTTON_WIDTH, DOWN_BUTTON_HEIGHT);
			if (GUI.Button(downRect, "", m_DownStyle))
			{
				OnDownButtonClicked();
			}

			Rect exitRect = new Rect(m_ExitButtonPos.x, m_ExitButtonPos.y, EXIT_BUTTON_WIDTH, EXIT_BUTTON_HEIGHT);
			if (GUI.Button(exitRect, "", m_ExitStyle))
			{
				OnExitButtonClicked();
			}
		}
	}

	private void OnUpButtonClicked ()
	{
		// The bound is checked against the target rather than the cannon's current position, so
		// rapid presses are limited by where the cannon is heading even while an earlier move is
		// still running.
		if (m_CannonZPos + SCREW_MOVE_DISTANCE < SCREW_MAX)
		{
			m_CannonZPos += SCREW_MOVE_DISTANCE;
			m_MaleTurnScrewAnimation.animation.Play("TurnCW");
			// Sent only when a step is accepted; RedShootGui listens for it to record that the
			// cannon was adjusted.
			Messenger.Invoke("RED_CANNON_MOVED");
			StartCoroutine(MoveSprayer());
		}
	}

	private void OnDownButtonClicked ()
	{
		// Mirror of the up case: from 0 the target goes -0.002, -0.004, -0.006, -0.008 and no
		// further, since -0.010 is not above -0.0096.
		if (m_CannonZPos - SCREW_MOVE_DISTANCE > SCREW_MIN)
		{
			m_CannonZPos -= SCREW_MOVE_DISTANCE;
			m_MaleTurnScrewAnimation.animation.Play("TurnCCW");
			Messenger.Invoke("RED_CANNON_MOVED");
			StartCoroutine(MoveSprayer());
		}
	}

	/// <summary>
	/// Moves 0.005 per frame toward the target and stops on it. Every click starts another
	/// coroutine without stopping earlier ones, so several can run at once.
	/// </summary>
	private IEnumerator MoveSprayer ()
	{
		// Copies the current local position so x and y are kept; the whole vector is written back
		// each frame, so only z changes from what was read here.
		Vector3 newPosition = new Vector3(m_CannonTransform.localPosition.x, m_CannonTransform.localPosition.y, m_CannonTransform.localPosition.z);
		m_ScrewPosition = newPosition.z;

		// Direction is chosen once, from where the cannon is now. The loops reread m_CannonZPos
		// every frame, so a later press in the same direction is followed, while one reversing it
		// ends the loop. Each step is clamped to the target: with z 0.004 and target 0.006,
		// Min(0.009, 0.006) = 0.006 and the loop ends after one frame.
		if (m_ScrewPosition > m_CannonZPos)
		{
			while (newPosition.z > m_CannonZPos)
			{
				newPosition.z = Mathf.Max(newPosition.z - 0.005f, m_CannonZPos);
				m_CannonTransform.localPosition = newPosition;
				yield return null;
			}
		}else{
			while (newPosition.z < m_CannonZPos)
			{
				newPosition.z = Mathf.Min(newPosition.z + 0.005f, m_CannonZPos);
				m_CannonTransform.localPosition = newPosition;
				yield return null;
			}
		}
	}

	private void OnExitButtonClicked ()
	{
		enabled = false;// (fires OnDisable event)
	}

	/// <summary>
	/// Finds scene objects by absolute path. Each check returns at the first missing object, so
	/// later checks and the final hiding of the wrench animation are skipped, and only the first
	/// problem is logged.
	/// </summary>
	private void SetReferences ()
	{

		GameObject mainGui 		= GameObject.Find("/Main GUI");
		m_MainCamera 				= GameObject.Find("/Main Camera");
		m_ScrewCamera 				= GameObject.Find("/Challenges/RedChallenge/Cameras/AnimationCamera");
		m_MaleTurnScrewAnimation	= GameObject.Find("/Challenges/RedChallenge/Sprayer/Male_Wrench");
		m_CannonTransform 			= GameObject.Find("/Challenges/RedChallenge/Sprayer/CannonMover").transform;
		m_HorizontalScrew 			= GameObject.Find("/Challenges/RedChallenge/Sprayer/HorizontalScrew");

		if (mainGui != null)
		{
			m_MainGui 			= mainGui.GetComponent<MainGui>();
			m_SplorbProgress 	= mainGui.GetComponent<Zone2SplorbProgress>();
			
			if (m_MainGui == null)
			{
				Debug.Log("The MainGui component of '/Main GUI' could not be located.");
				return;
			}
			if (m_SplorbProgress == null)
			{
				Debug.Log("The Zone2SplorbProgress component of '/Main GUI' could not be located.");
				return;
			}
		}else {
			Debug.Log("The '/Main GUI' game object could not be located. This component should be NOT be enabled during Awake().  Enabled == " + enabled);
			return;
		}

		if (m_MainCamera == null)
		{
			Debug.Log("The '/Main Camera' game object could not be located.");
			return;
		}
		
		if (m_ScrewCamera == null)
		{
			Debug.Log("The '/Challenges/RedChallenge/Cameras/AnimationCamera' game object could not be located.");
			return;
		}

		if (m_CannonTransform == null)
		{
			Debug.Log("The '/Challenges/RedChallenge/Sprayer' game object could not be located.");
			return;
		}

		if (m_HorizontalScrew == null)
		{
			Debug.Log("The '/Challenges/RedChallenge/Sprayer/HorizontalScrew' game object could not be located.");
			return;
		}

		if (m_MaleTurnScrewAnimation == null)
		{
			Debug.Log("The '/Challenges/RedChallenge/Animations/Male_Wrench' game object could not be located.");
			return;
		}

		// The wrench animation stays hidden until OnEnable shows it.
		m_MaleTurnScrewAnimation.SetActiveRecursively(false);
	}

	private void SetPlayerReferences ()
	{
		// A non-null first skin marks a finished lookup, so the player is searched for once; if
		// the search fails it runs again on the next enable.
		if (m_PlayersSkin1 != null)
			return;

		GameObject player = GameObject.Find("/Player");

		if (player != null)
		{
			// Skin1 and Skin2 are looked up by name as children of the player's transform.
			m_PlayersSkin1 	= player.transform.Find("Skin1").GetComponent<SkinnedMeshRenderer>();
			m_PlayersSkin2 	= player.transform.Find("Skin2").GetComponent<SkinnedMeshRenderer>();
			m_Controller 	= player.GetComponent<ThirdPersonController>();
			m_SplorbInstantiator = player.GetComponent<SplorbItemInstantiator>();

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
		}else{
			Debug.Log("The '/Player' game object could not be located.");
			return;
		}
	}

	/// <summary>
	/// The two button events map onto the same handlers as the on-screen up and down buttons,
	/// bounds checks included.
	/// </summary>
	private void AddControllerListeners()
	{
		Messenger.AddListener("WaterShootTopBtnClick",		ExternalTopBtnClick);
		Messenger.AddListener("WaterShootBottomBtnClick", 	ExternalBottomBtnClick);
		Messenger<string>.AddListener("MINI_GAME_END", 		ExitReceivedFromExternal);
	}

	private void RemoveControllerListeners()
	{
		Messenger.RemoveListener("WaterShootTopBtnClick",	ExternalTopBtnClick);
		Messenger.RemoveListener("WaterShootBottomBtnClick", ExternalBottomBtnClick);
		Messenger<string>.RemoveListener("MINI_GAME_END", 	ExitReceivedFromExternal);
	}

	public void ExternalTopBtnClick()
	{
		OnUpButtonClicked();
	}

	public void ExternalBottomBtnClick()
	{
		OnDownButtonClicked();
	}
	
	/// <summary>
	/// MINI_GAME_END carries a game id, and only this panel's id closes it; other ids are ignored.
	/// </summary>
	private void ExitReceivedFromExternal (string pGameName)
	{
		if (pGameName.Equals("MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR"))
		{
			OnExitButtonClicked();
		}
	}
}
