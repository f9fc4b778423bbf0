/*
 * Runs the RC car ramp minigame's screen and rules. While enabled it takes the camera and input
 * from the player, draws the ramp sliders, the launch and exit buttons and a points box. It moves
 * the ramp from either the sliders or external slider messages. Balloon pops add to the point
 * total, and reaching exactly 1000 saves an achievement and closes the game. Turning the component
 * off ends the game, from the exit button, the win or an external end message. Below 1000 points
 * that plays lose audio and gives control back to the player. OnEnable and OnDisable switch the
 * same components in opposite directions.
 */
using UnityEngine;
using System.Collections;

public partial class RcCarGui : MonoBehaviour
{
	// WIDTHS
	private const float LOCK_WIDTH = 128;
	private const float BG_WIDTH = 258;
	private const float BG_VSLIDER_WIDTH = 149f;
	private const float VERT_SLIDER_WIDTH = 94;
	private const float BG_HSLIDER_WIDTH = 151f;
	private const float HORIZ_SLIDER_WIDTH = 130;
	private const float EXIT_BUTTON_WIDTH = 92;
	private const float PLAY_BUTTON_WIDTH = 158;
	
	// HEIGHTS
	private const float LOCK_HEIGHT = 128f;
	private const float BG_HEIGHT = 613f;
	private const float BG_VSLIDER_HEIGHT = 344f;
	private const float VERT_SLIDER_HEIGHT = 247;
	private const float BG_HSLIDER_HEIGHT = 145f;
	private const float HORIZ_SLIDER_HEIGHT = 37;
	private const float EXIT_BUTTON_HEIGHT = 93;
	private const float PLAY_BUTTON_HEIGHT = 71;
	
	private const float RAMP_ANG_MIN = -90f;
	private const float RAMP_ANG_MAX = -0.3559f;
	private const float RAMP_POS_MIN = 10.82f;
	private const float RAMP_POS_MAX = 15.65f;
	
	/// <summary>
	/// Angle range from the lower to the upper limit: -0.3559 - (-90) = 89.6441 degrees.
	/// </summary>
	private readonly float m_YPosDiff = (RAMP_ANG_MAX - RAMP_ANG_MIN);
	/// <summary>
	/// Position range from the lower to the upper limit: 15.65 - 10.82 = 4.83.
	/// </summary>
	private readonly float m_XPosDiff = (RAMP_POS_MAX - RAMP_POS_MIN);
	
	// ATTRIBUTES
	public Texture m_LockTexture;
	private Vector2 m_LockPos;
	
	public Texture m_BackgroundTexture;
	private Vector2 m_BackgroundPos;
	
	public Texture m_BgVSlider;
	private Vector2 m_BgVSliderPos;
	public GUIStyle m_VertSliderStyleEnabled;
	public GUIStyle m_VertThumbStyleEnabled;
	private Vector2 m_VerticalSliderPos; 
	
	public Texture m_BgHSlider;
	private Vector2 m_BgHSliderPos;
	public GUIStyle m_HSliderStyleEnabled;
	public GUIStyle m_HThumbStyleEnabled;
	private Vector2 m_HSliderPos; 
	
	public GUIStyle m_ExitStyle;
	private Vector2 m_ExitButtonPos;
	
	public GUIStyle m_PlayStyle;
	private Vector2 m_PlayButtonPos;
	
	private GameObject m_MainCamera;
	private GameObject m_RcCamera;
	private GameObject m_Player;
	private GameObject m_RcCar;
	
	private Transform m_RampTransform;
	
	private ThirdPersonController m_Controller;
	private SplorbItemInstantiator m_SplorbInstantiator;
	
	/// <summary>
	/// Off until the RcCarActiveRamp message arrives; while off, slider moves from either source
	/// are ignored and a lock is drawn.
	/// </summary>
	public bool m_SlidersEnabled;
	
	private Vector3 m_SpawnPosition;
	
	private float m_RampAngle;
	private float m_RampPosition;
	
	/// <summary>
	/// Guards FixedUpdate so only one CheckForWin coroutine runs at a time.
	/// </summary>
	private bool m_CheckingWinCondition;
	
	private MainGui m_MainGui;
	private SplorbsGui m_SplorbsGui;
	
	private bool m_SpawningCar;
	
	/// <summary>
	/// Sum of balloon point values; read by OnDisable to choose lose audio and by OnBalloonPop to
	/// detect the win.
	/// </summary>
	private int m_TotalPoints;
	
	private AudioSource m_FeedbackAudioSource;
	public AudioClip m_WinAudio;
	public AudioClip m_LoseAudio1;
	public AudioClip m_LoseAudio2;
	
	private MinigameActivityMonitor m_ActivityMonitor;
	
	public void OnEnable()
	{
		Debug.Log("RcCarGui.OnEnable()");
		
		SetPlayerReferences();
		AddControllerListeners();
		
		SetButtonPositions();

		// The camera, GUI and monitor fields are filled only by SetReferences, so it must have run
		// before this is enabled.
		m_SplorbInstantiator.enabled = false;
		m_ActivityMonitor.enabled = false;
		m_Controller.SetSpeed(0f);
		m_Controller.enabled = false;
		m_MainCamera.camera.enabled = false;
		m_RcCamera.camera.enabled = true;
		
		m_CheckingWinCondition = false;
		
		m_MainGui.enabled = false;
		m_SplorbsGui.enabled = false;
	}
	
	/// <summary>
	/// Calling RemoveControllerListeners first keeps the MINI_GAME_END broadcast below from
	/// re-entering ExitReceivedFromExternal.
	/// </summary>
	private void OnDisable()
	{
		RemoveControllerListeners();
		
		// A win reaches here with 1000 points, so it skips the lose clip. Which lose clip plays
		// depends only on whether that PlayerPrefs key exists.
		if (m_TotalPoints < 1000)
		{
			if (!PlayerPrefs.HasKey("RcCar101UsesScanned"))
			{
				m_FeedbackAudioSource.clip = m_LoseAudio1;
			}
			else
			{
				m_FeedbackAudioSource.clip = m_LoseAudio2;
			}
			m_FeedbackAudioSource.Play();
		}
			
		
		Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_RC_CAR");
		m_Player.SetActiveRecursively(true);
		
		m_RcCamera.camera.enabled = false;
		m_MainCamera.camera.enabled = true;
		m_Controller.enabled = true;
		m_SplorbInstantiator.enabled = true;
		m_ActivityMonitor.enabled = true;
		m_MainGui.enabled = true;
		m_SplorbsGui.enabled = true;
	}
	
	private void SetReferences()
	{
		m_MainCamera = GameObject.Find("/Main Camera");
		
		m_RcCamera = GameObject.Find("/RC Car Game/Camera");
		
		m_RampTransform = GameObject.Find("/RC Car Game/GameObjects/Ramp").transform;
		if(m_RampTransform == null)
		{
			Debug.LogError("The Ramp transform was NOT found!");
		}
		
		
		GameObject lMainGui = GameObject.Find ("/Main GUI");
		m_MainGui = lMainGui.GetComponent<MainGui>();
		if(m_MainGui == null)
		{
			Debug.LogError("Main GUI not found!");
		}
		
		m_SplorbsGui = lMainGui.GetComponent<SplorbsGui>();
		
		m_RcCar = GameObject.Find("/RC Car Game/GameObjects/RC_Car");
		if(m_RcCar == null)
		{
			Debug.LogError("The RC Car was NOT found!");
		}
		
		m_ActivityMonitor = GameObject.Find("/ActivityMonitor").GetComponent<MinigameActivityMonitor>();
	}
	
	/// <summary>
	/// The early return means the AudioSource is added to the player once, not on every enable.
	/// </summary>
	private void SetPlayerReferences()
	{
		if(m_Player != null)
		{
			return;
		}
		
		m_Player = GameObject.Find ("/Player");
		m_Controller = m_Player.GetComponent<ThirdPersonController>();
		m_SplorbInstantiator = m_Player.GetComponent<SplorbItemInstantiator>();
		
		m_FeedbackAudioSource = m_Player.AddComponent<AudioSource>();
		m_FeedbackAudioSource.playOnAwake = false;
	}
	
	private void OnGUI()
	{
		float lXPositionRightSide;
		float lPointsWidth = 100f;
		
		float lScreenWidth = Screen.width;
		float lScreenHeight = Screen.height;
		
		Rect lBackgroundRect = new Rect(m_BackgroundPos.x, m_BackgroundPos.y, BG_WIDTH, BG_HEIGHT);
		GUI.DrawTexture(lBackgroundRect, m_BackgroundTexture);
		
		Rect lPlayButtonRect = new Rect(m_PlayButtonPos.x, m_PlayButtonPos.y, PLAY_BUTTON_WIDTH, PLAY_BUTTON_HEIGHT);
		if(GUI.Button (lPlayButtonRect, "", m_PlayStyle))
		{
			OnLaunchClick();
		}
		
		Rect lBgHorzSliderRect = new Rect(m_BgHSliderPos.x, m_BgHSliderPos.y, BG_HSLIDER_WIDTH, BG_HSLIDER_HEIGHT);
		GUI.DrawTexture(lBgHorzSliderRect, m_BgHSlider);
		
		float lHorzSliderCurrentValue;
		Rect lHSliderRect = new Rect(m_HSliderPos.x, m_HSliderPos.y, HORIZ_SLIDER_WIDTH, HORIZ_SLIDER_HEIGHT);
		// MAX is passed as the slider's left value, so moving the slider right lowers the x
		// position.
		lHorzSliderCurrentValue = GUI.HorizontalSlider(lHSliderRect, m_RampPosition, RAMP_POS_MAX, RAMP_POS_MIN, m_HSliderStyleEnabled, m_HThumbStyleEnabled);
		// While sliders are locked, the dragged value is dropped, so next frame the thumb is drawn
		// back at m_RampPosition.
		if(lHorzSliderCurrentValue != m_RampPosition && m_SlidersEnabled)
		{
			m_RampPosition = lHorzSliderCurrentValue;
			UpdateRampPosition();
		}
		
		Rect lBgVertSliderRect = new Rect(m_BgVSliderPos.x, m_BgVSliderPos.y, BG_VSLIDER_WIDTH, BG_VSLIDER_HEIGHT);
		GUI.DrawTexture(lBgVertSliderRect, m_BgVSlider);
		
		float lVertSliderCurrentValue;
		Rect lVSliderRect = new Rect(m_VerticalSliderPos.x, m_VerticalSliderPos.y, VERT_SLIDER_WIDTH, VERT_SLIDER_HEIGHT);
		lVertSliderCurrentValue = GUI.VerticalSlider(lVSliderRect, m_RampAngle, RAMP_ANG_MIN, RAMP_ANG_MAX, m_VertSliderStyleEnabled, m_VertThumbStyleEnabled);
		if(lVertSliderCurrentValue != m_RampAngle && m_SlidersEnabled)
		{
			m_RampAngle = lVertSliderCurrentValue;
			UpdateRampAngle();
		}
		
		// The lock texture is drawn after both sliders, so it lies on top of them.
		if(!m_SlidersEnabled)
		{
			Rect lLockRect = new Rect(m_LockPos.x, m_LockPos.y, LOCK_WIDTH, LOCK_HEIGHT);
			GUI.DrawTexture(lLockRect, m_LockTexture);
		}
		
		Rect lExitButtonRect = new Rect(m_ExitButtonPos.x, m_ExitButtonPos.y, EXIT_BUTTON_WIDTH, EXIT_BUTTON_HEIGHT);
		if(GUI.Button (lExitButtonRect, "", m_ExitStyle))
		{
			OnExitButtonClicked();
		}
		
		// Right-aligns the points box with a 10-pixel margin; on a 1024-wide screen it starts at
		// 1024 - 100 - 10 = 914.
		lXPositionRightSide = lScreenWidth - lPointsWidth - 10f;
		Rect lPointsRect = new Rect(lXPositionRightSide, 30f, lPointsWidth, 100f);
		
		GUI.Box(lPointsRect, m_TotalPoints + "pts");
	}
	
	//-------------------------------------------------
	// Ramp Position & Angle
	//-------------------------------------------------
	
	private void UpdateRampPosition()
	{
		// Only local x changes; y and z are kept from the current position.
		Vector3 lOriginalPos = m_RampTransform.localPosition;
		m_RampTransform.localPosition = new Vector3(m_RampPosition, lOriginalPos.y, lOriginalPos.z);
	}
	
	private void UpdateRampAngle()
	{
		// Sets world Euler angles, so any x or y rotation the ramp had is reset to zero.
		m_RampTransform.eulerAngles = new Vector3(0f, 0f, m_RampAngle);
	}
	
	//-------------------------------------------------
	// Gui Events
	//-------------------------------------------------
	
	private void OnLaunchClick()
	{
		m_RcCar.GetComponent<RcCarScript>().ApplyThrust();
	}
	
	//-------------------------------------------------
	// Win Condition
	//-------------------------------------------------
	
	private void FixedUpdate()
	{
		if(m_RcCar)
		{
			Vector3 lCarVelocity = m_RcCar.rigidbody.velocity;
			float lCheckVelocity = lCarVelocity.x;
			
			// The car counts as stopped when its x velocity is within ±0.01. Only x is checked, so
			// a car moving only vertically also counts.
			if(lCheckVelocity < 0.01f && lCheckVelocity > -0.01f)
			{
				if(!m_CheckingWinCondition)
				{
					StartCoroutine(CheckForWin (2f));
				}
			}
		}
	}
	
	private IEnumerator CheckForWin(float pWaitTime)
	{
		m_CheckingWinCondition = true;
		
		yield return new WaitForSeconds(pWaitTime);
		
		// After the wait, the car counts as a winner when its local height is above 5.8; this only
		// logs and changes no score or state.
		if (m_RcCar.transform.localPosition.y > 5.8f)
		{
			Debug.Log("winner!");
		}
		
		m_CheckingWinCondition = false;
	}
	
	//-------------------------------------------------
	// Exit Button
	//-------------------------------------------------
	
	private void OnExitButtonClicked()
	{
		// Disabling runs OnDisable, which is the single path that ends the game.
		enabled = false;
	}
	
	//-------------------------------------------------
	// Listeners
	//-------------------------------------------------
	
	private void AddListeners()
	{
		// These listeners outlive enable and disable. P429SceneUnload removes all of them, itself
		// included, and the controller listeners too.
		Messenger.AddListener("RcCarActiveRamp", OnActivateRamp);
		Messenger.AddListener("RcCarDestroyCar", RemoveRcCar);
		Messenger.AddListener("P429SceneUnload", OnRemoveListeners);
		Messenger<int>.AddListener("RcCarBalloonPop", OnBalloonPop);
	}
	
	private void AddControllerListeners()
	{
		Messenger.AddListener("RcCarLaunch", OnLaunchClick);
		Messenger<int>.AddListener("RcCarGameXSlider", ExternalMoveXSlider);
		Messenger<int>.AddListener("RcCarGameYSlider", ExternalMoveYSlider);
		Messenger<string>.AddListener("MINI_GAME_END", ExitReceivedFromExternal);
	}
	
	private void RemoveControllerListeners()
	{
		Messenger.RemoveListener("RcCarLaunch", OnLaunchClick);
		Messenger<int>.RemoveListener("RcCarGameXSlider", ExternalMoveXSlider);
		Messenger<int>.RemoveListener("RcCarGameYSlider", ExternalMoveYSlider);
		Messenger<string>.RemoveListener("MINI_GAME_END", ExitReceivedFromExternal);
	}
	
	private void OnActivateRamp()
	{
		m_SlidersEnabled = true;
		// One-shot: after the first activation the sliders stay enabled and further messages are
		// ignored.
		Messenger.RemoveListener("RcCarActiveRamp", OnActivateRamp);
	}
	
	private void OnRemoveListeners()
	{
		Messenger.RemoveListener("RcCarActiveRamp", OnActivateRamp);
		Messenger.RemoveListener("RcCarDestroyCar", RemoveRcCar);
		Messenger.RemoveListener("P429SceneUnload", OnRemoveListeners);
		Messenger<int>.RemoveListener("RcCarBalloonPop", OnBalloonPop);
		RemoveControllerListeners();
	}
	
	private void OnBalloonPop(int pPointValue)
	{
		m_TotalPoints += pPointValue;
		// The win needs an exact total; for example, 400 + 600 = 1000 triggers it, but 600 + 600 =
		// 1200 never does.
		if (m_TotalPoints == 1000)
		{
			m_FeedbackAudioSource.clip = m_WinAudio;
			m_FeedbackAudioSource.Play();
			
			string lSplorbName = "planeRC";
			Messenger<string>.Invoke("SplorbItemScanned",lSplorbName);
			
			AchievementSaver lAchievementSaver = AchievementSaver.Initialize();
			lAchievementSaver.Write((int)CharacterEnum.Synapse, 3);
			
			Messenger.Invoke("MainGuiOsitClicked");
			FlashCommUtil.SendToFlash("openSplorb", lSplorbName);
			// Closing here runs OnDisable with 1000 points, so no lose clip plays after the win
			// clip.
			OnExitButtonClicked();
		}
	}
	
	//-------------------------------------------------
	// Create/Destroy Rc Car
	//-------------------------------------------------
	
	private void CreateCar()
	{
		Debug.Log("1 Creating car  " + m_SpawningCar);
		// The flag is set and cleared within this one call, so it only blocks a nested call made
		// while the car is being spawned.
		if(!m_SpawningCar)
		{
			Debug.Log("2 Creating car");
			m_SpawningCar = true;
			
			m_RcCar = Instantiate(Resources.Load("RcCarGame/RcCar"), m_SpawnPosition, Quaternion.Euler(new Vector3(0f, 90f, 0f))) as GameObject;
			// PopBalloon matches this exact name to recognise the car.
			m_RcCar.name = "RC_Car";
			m_RcCar.transform.parent = GameObject.Find("/RC Car Game/GameObjects").transform;
			m_RcCar.transform.localScale = new Vector3(82f, 82f, 82f);
			
			GameObject lParticle = Instantiate(Resources.Load("RollWheel/SplorbParticle"), m_SpawnPosition, Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
			lParticle.name = "SplorbParticle";
			lParticle.transform.parent = GameObject.Find("/RC Car Game/GameObjects").transform;
			
			m_SpawningCar = false;
		}
	}
	
	private void RemoveRcCar()
	{
		Debug.Log("DestroyRcCar() " + (m_RcCar != null));
		// Respawns only when a car existed; with none present nothing is created.
		if(m_RcCar != null)
		{
			Destroy(m_RcCar);
			CreateCar();
		}
	}
	
	//-------------------------------------------------
	// Receiving events from external controller
	//-------------------------------------------------
	
	private void ExitReceivedFromExternal(string pGameName)
	{
		// End messages for other minigames are ignored.
		if(pGameName.Equals("MINI_GAME_ID_RC_CAR"))
		{
			OnExitButtonClicked();
		}
	}
	
	public void ExternalMoveXSlider(int pPosition)
	{
		if(m_SlidersEnabled)
		{
			float lSliderPercentage = pPosition/100f;
			// Maps 0–100 to the position range; for example, 50 gives 10.82 + 4.83 × 0.5 = 13.235.
			// Out-of-range input is clamped, so 150 gives 17.585, clamped to 15.65. Zero maps to
			// the minimum, while the on-screen slider puts the minimum on the right.
			float lRampPosition = RAMP_POS_MIN + (m_XPosDiff * lSliderPercentage);
			
			m_RampPosition = Mathf.Clamp(lRampPosition, RAMP_POS_MIN, RAMP_POS_MAX);
			UpdateRampPosition();
		}
	}
	
	public void ExternalMoveYSlider(int pPosition)
	{
		if(m_SlidersEnabled)
		{
			float lSliderPercentage = pPosition/100f;
			// Same mapping for the angle; for example, 50 gives -90 + 89.6441 × 0.5 ≈ -45.18.
			// Inputs below 0 clamp to -90.
			float lRampAngle = RAMP_ANG_MIN + (m_YPosDiff	* lSliderPercentage);
			
			m_RampAngle = Mathf.Clamp(lRampAngle, RAMP_ANG_MIN, RAMP_ANG_MAX);
			UpdateRampAngle();
		}
	}
}
