/*
 * Runs the shooting panel of the red water challenge, where the player fires the sprayer's cannon
 * and a shot aimed at the target expands the clown's balloon. Enabling the component hides the
 * main GUI, freezes the player, replaces the push button object with a button-pressing animation
 * and switches to the shoot camera. Disabling restores all of it. A fire press, from the play
 * button or the WaterShootFire message, casts a ray from the cannon and starts a coroutine that
 * plays the spray and hides the panel until it ends. On close, a lose sound plays only if no
 * RED_CANNON_MOVED message has arrived since Awake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class RedShootGui : MonoBehaviour 
{
	private const float BG_WIDTH		= 258.0f;
	private const float BG_HEIGHT		= 613.0f;

	private const float EXIT_BUTTON_WIDTH	= 92.0f;
	private const float EXIT_BUTTON_HEIGHT	= 93.0f;

	private const float PLAY_BUTTON_WIDTH	= 158.0f;
	private const float PLAY_BUTTON_HEIGHT	= 71.0f;

	public	Texture			m_BackgroundTexture;			// Assigned in inspector
	private	Vector2			m_BackgroundPos;
	public	GUIStyle		m_ExitStyle;					// Assigned in inspector
	private	Vector2			m_ExitButtonPos;
	public	GUIStyle		m_PlayStyle;					// Assigned in inspector
	private	Vector2			m_PlayButtonPos;

	private	MainGui					m_MainGui					= null;		// Assigned in SetReferences()
	private	Zone2SplorbProgress		m_SplorbProgress			= null;		// Assigned in SetReferences()
	private	GameObject				m_SquirtCamera				= null;		// Assigned in SetReferences()
	private	GameObject				m_MainCamera				= null;		// Assigned in SetReferences()
	private	SkinnedMeshRenderer		m_PlayersSkin1				= null;		// Assigned in SetPlayerReferences()
	private	SkinnedMeshRenderer		m_PlayersSkin2				= null;		// Assigned in SetPlayerReferences()
	private	ThirdPersonController	m_Controller				= null;		// Assigned in SetPlayerReferences()
	private	SplorbItemInstantiator	m_SplorbInstantiator		= null;		// Assigned in SetPlayerReferences()

	private	RedBalloon				m_Balloon					= null;		// Assigned in SetReferences()
	/// <summary>
	/// Set by a press whose ray hits TargetCollider and consumed by SprayWater, which clears it
	/// after expanding the balloon; OnEnable also clears it.
	/// </summary>
	private	bool					m_PopBalloon				= false;
	/// <summary>
	/// Holds the spray instance while one exists; a new shot is refused until it has been
	/// destroyed.
	/// </summary>
	private	GameObject				m_WaterSpray				= null;

	private bool					m_DisplayGui				= false;

	private	GameObject				m_RedPushButton				= null;		// Assigned in SetReferences()
	private	GameObject				m_MalePushButtonAnimation	= null;		// Assigned in SetReferences()
	
	private	AudioSource				m_FeedbackAudioSource;
	public	AudioClip				m_LoseAudio1;							// Assigned in inspector
	public	AudioClip				m_LoseAudio2;							// Assigned in inspector
	/// <summary>
	/// Becomes true on the first RED_CANNON_MOVED after Awake and then stays true, since the
	/// listener removes itself and only SetReferences sets it false.
	/// </summary>
	private	bool					m_CannonMoved;

	/// <summary>
	/// AddListeners runs here rather than in OnEnable, so cannon moves made while this panel is
	/// closed are still recorded.
	/// </summary>
	void Awake ()
	{
		SetReferences();
		AddListeners();
		SetButtonPositions();
	}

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

		m_PlayersSkin1.enabled = false;
		m_PlayersSkin2.enabled = false;
		// The push button object is deactivated while the pressing animation plays in its place.
		m_RedPushButton.active = false;
		m_MalePushButtonAnimation.SetActiveRecursively(true);

		// Change cameras
		m_MainCamera.camera.enabled = false;
		m_SquirtCamera.camera.enabled = true;

		m_PopBalloon = false;
	}
	
	void OnDisable ()
	{
		// Listeners come off before the broadcast, so this component's own exit handler does not
		// react to the MINI_GAME_END it is sending.
		RemoveControllerListeners();
		Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_WATER_SHOOT_CANNON");
		
		// Play lose sound.
		if (!m_CannonMoved)
		{
			// The clip depends on whether the WaterShootNoteScanned PlayerPrefs key exists:
			// m_LoseAudio1 when it is absent, m_LoseAudio2 when it is present.
			if (!PlayerPrefs.HasKey("WaterShootNoteScanned"))
			{
				m_FeedbackAudioSource.clip	= m_LoseAudio1;
			}
			else
			{
				m_FeedbackAudioSource.clip	= m_LoseAudio2;
			}
			
			m_FeedbackAudioSource.Play();	
		}
			
		// Resume playing
		m_MainGui.enabled = true;
		m_SplorbProgress.enabled = true;
		m_Controller.enabled = true;
		m_SplorbInstantiator.enabled = true;
		m_MalePushButtonAnimation.SetActiveRecursively(false);
		m_RedPushButton.active = true;
		m_PlayersSkin1.enabled = true;
		m_PlayersSkin2.enabled = true;

		// Change cameras
		m_SquirtCamera.camera.enabled = false;
		m_MainCamera.camera.enabled = true;
	}

	void OnGUI ()
	{
		if (m_DisplayGui)
		{
			Rect bgRect = new Rect(m_BackgroundPos.x, m_BackgroundPos.y, BG_WIDTH, BG_HEIGHT);
			GUI.DrawTexture(bgRect, m_BackgroundTexture);

			Rect playRect = new Rect(m_PlayButtonPos.x, m_PlayButtonPos.y, PLAY_BUTTON_WIDTH, PLAY_BUTTON_HEIGHT);
			if (GUI.Button(playRect, "", m_PlayStyle))
			{
				OnPlayButtonClicked();
			}

			Rect exitRect = new Rect(m_ExitButtonPos.x, m_ExitButtonPos.y, EXIT_BUTTON_WIDTH, EXIT_BUTTON_HEIGHT);
			if (GUI.Button(exitRect, "", m_ExitStyle))
			{
				OnExitButtonClicked();
			}
		}
	}

	/// <summary>
	/// Also registered as the WaterShootFire handler, so external fire presses go through the same
	/// checks as the on-screen button.
	/// </summary>
	private void OnPlayButtonClicked ()
	{
		// Check if ball was collided with
		Transform raycastStart = GameObject.Find("/Challenges/RedChallenge/Sprayer/CannonMover/Cannon/RaycastBegins").transform;
		Ray ray = new Ray(raycastStart.position, raycastStart.forward);
		RaycastHit hit;

		// A shot starts only when the ray hits something within 100 units and no spray is running:
		// the panel stays hidden from the press until the spray object is destroyed, which Unity
		// then reports as null, so the next shot is allowed once the spray is gone.
		if (Physics.Raycast(ray, out hit, 100.0f) && m_WaterSpray == null && m_DisplayGui)
		{
			// Only a hit on an object named TargetCollider pops the balloon; any other hit within
			// range still fires the spray.
			if (hit.collider.name == "TargetCollider")
			{
				m_PopBalloon = true;
			}

			StartCoroutine(SprayWater(raycastStart));
		}
	}

	/// <summary>
	/// Timing: 0.5 s for the press animation, then the spray. With a pending pop it waits 1 s more
	/// before expanding the balloon, then 2.3 s before cleanup. A hit therefore keeps the panel
	/// hidden about 3.8 s and a miss about 2.8 s.
	/// </summary>
	private IEnumerator SprayWater (Transform pTransform)
	{
		m_DisplayGui = false;
		m_MalePushButtonAnimation.animation.Play("Take 001");

		// Wait for animation to play before spraying
		yield return new WaitForSeconds(0.5f);

		m_WaterSpray = Instantiate(Resources.Load("ClownSquirtGame/Clown Water Jet"), pTransform.position, Quaternion.Euler(pTransform.eulerAngles)) as GameObject;
		// The rename lets the absolute path on the next line find the spray's Main Spray child,
		// which works because Instantiate with no parent places the copy at the root of the
		// hierarchy.
		m_WaterSpray.name = "RedCannonSpray";
		ParticleAnimator sprayAnimator = GameObject.Find("/RedCannonSpray/Main Spray").GetComponent<ParticleAnimator>();
		// Applies a constant downward force of 6 on the y axis to the spray's particles.
		sprayAnimator.force = new Vector3(0.0f, -6.0f, 0.0f);

		if (m_PopBalloon)
		{
			// Wait for one second into spray before popping the balloon
			yield return new WaitForSeconds(1.0f);
		
			m_Balloon.Expand(true);
			m_PopBalloon = false;
		}

		yield return new WaitForSeconds(2.3f);

		// Destroy takes effect at the end of the frame, so the spray is deactivated first to hide
		// it at once; after destruction m_WaterSpray compares equal to null.
		m_WaterSpray.SetActiveRecursively(false);
		Destroy(m_WaterSpray);

		m_MalePushButtonAnimation.animation.Stop();
		// Showing the panel again also lets OnPlayButtonClicked accept presses, since it requires
		// m_DisplayGui.
		m_DisplayGui = true;
	}

	private void OnExitButtonClicked ()
	{
		enabled = false;// (fires OnDisable event)
	}

	/// <summary>
	/// Each check returns at the first missing object, so the button animation is hidden only if
	/// every object was found. m_CannonMoved is set false here, once per Awake.
	/// </summary>
	private void SetReferences ()
	{
		GameObject mainGui 	= GameObject.Find("/Main GUI");
		m_MainCamera 		= GameObject.Find("/Main Camera");
		m_SquirtCamera 		= GameObject.Find("/Challenges/RedChallenge/Cameras/ShootCamera");
		m_Balloon 			= GameObject.Find("/Challenges/RedChallenge/Clown/Balloon").GetComponent<RedBalloon>();
		m_RedPushButton 	= GameObject.Find("/Environment/clown_water_game/Go_bt_3");
		m_MalePushButtonAnimation = GameObject.Find("/Challenges/RedChallenge/Animations/Male_HitButton");
		m_CannonMoved		= false;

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

		if (m_SquirtCamera == null)
		{
			Debug.Log("The '/Challenges/RedChallenge/Camera' game object could not be located.");
			return;
		}

		if (m_Balloon == null)
		{
			Debug.Log("The 'RedBalloon' component could not be located within '/Challenges/RedChallenge/Clown/Balloon'.");
			return;
		}

		if (m_RedPushButton == null)
		{
			Debug.Log("The '/Environment/clown_water_game/Go_bt_3' game object could not be located.");
			return;
		}

		if (m_MalePushButtonAnimation == null)
		{
			Debug.Log("The '/Challenges/RedChallenge/Animations/Male_HitButton' game object could not be located.");
			return;
		}

		m_MalePushButtonAnimation.SetActiveRecursively(false);
	}

	private void SetPlayerReferences ()
	{
		// The guard makes the whole lookup, including adding the AudioSource, run only until one
		// search succeeds.
		if (m_PlayersSkin1 != null)
			return;

		GameObject player = GameObject.Find("/Player");

		if (player != null)
		{
			
			// The feedback AudioSource is added to the player object for the lose sound in
			// OnDisable; with playOnAwake off it stays silent until a clip is set and played.
			m_FeedbackAudioSource 					= player.AddComponent<AudioSource>();
			m_FeedbackAudioSource.playOnAwake 		= false;
			
			m_PlayersSkin1 							= player.transform.Find("Skin1").GetComponent<SkinnedMeshRenderer>();
			m_PlayersSkin2 							= player.transform.Find("Skin2").GetComponent<SkinnedMeshRenderer>();
			m_Controller 							= player.GetComponent<ThirdPersonController>();
			m_SplorbInstantiator 					= player.GetComponent<SplorbItemInstantiator>();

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
	/// Active only between OnEnable and OnDisable, so fire and exit messages are ignored while the
	/// panel is closed.
	/// </summary>
	private void AddControllerListeners()
	{
		Messenger.AddListener("WaterShootFire", 			OnPlayButtonClicked);
		Messenger<string>.AddListener("MINI_GAME_END", 		ExitReceivedFromExternal);
	}

	private void RemoveControllerListeners()
	{
		Messenger.RemoveListener("WaterShootFire", 		OnPlayButtonClicked);
		Messenger<string>.RemoveListener("MINI_GAME_END", 	ExitReceivedFromExternal);
	}
	
	private void ExitReceivedFromExternal (string pGameName)
	{
		if (pGameName.Equals("MINI_GAME_ID_WATER_SHOOT_CANNON"))
		{
			OnExitButtonClicked();
		}
	}
	
	/// <summary>
	/// Unlike the controller listeners, these stay registered across enable and disable until the
	/// P429SceneUnload message arrives; RemoveListeners then unhooks itself as well.
	/// </summary>
	private void AddListeners()
	{
		Messenger.AddListener("P429SceneUnload", 	RemoveListeners);
		Messenger.AddListener("RED_CANNON_MOVED", 	OnCannonMoved);
	}
	
	private void RemoveListeners()
	{
		Messenger.RemoveListener("P429SceneUnload", 	RemoveListeners);
		Messenger.RemoveListener("RED_CANNON_MOVED", 	OnCannonMoved);
	}
	
	/// <summary>
	/// One-shot handler: it unregisters itself on the first call, which RedHorizontalScrewGui sends
	/// after each accepted up or down step.
	/// </summary>
	private void OnCannonMoved()
	{
		Messenger.RemoveListener("RED_CANNON_MOVED", 	OnCannonMoved);
		m_CannonMoved = true;
	}
}
