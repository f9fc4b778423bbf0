/*
 * Runs the strongman game screen while enabled. OnEnable hides the player, spawns a hammer avatar,
 * switches to the game camera and subscribes to messages; OnDisable undoes all of this and spawns
 * a new hammer pickup linked back to this GUI. The slider, or MINI_GAME_STRONGMAN, moves the wedge
 * only after the game is unlocked by typing "win" or by MINI_GAME_WIN. A swing plays animations,
 * and once OnApplyForceTrigger runs, FixedUpdate pushes the hit board down for five physics steps.
 * Ringing the bell saves an achievement, opens a splorb and exits. Every exit path ends by setting
 * enabled to false.
 */
using UnityEngine;

public partial class StrongManGui : MonoBehaviour 
{
	private const float WIN_WIDTH = 115.0f;
	private const float WIN_HEIGHT = 60.0f;
	private const float LOCK_WIDTH = 128.0f;
	private const float LOCK_HEIGHT = 128.0f;

	private const float BG_WIDTH = 258.0f;
	private const float BG_HEIGHT = 503.0f;
	private const float BG_VSLIDER_WIDTH = 149.0f;
	private const float BG_VSLIDER_HEIGHT = 344.0f;
	private const float VERT_SLIDER_WIDTH = 79.0f;
	private const float VERT_SLIDER_HEIGHT = 243.0f;
	private const float EXIT_BUTTON_WIDTH = 92.0f;
	private const float EXIT_BUTTON_HEIGHT = 93.0f;
	private const float PLAY_BUTTON_WIDTH = 158.0f;
	private const float PLAY_BUTTON_HEIGHT = 71.0f;
	private const float m_WedgeZPosMax = 0.040f;
	private const float m_WedgeZPosMin = 0.010f;
	/// <summary>
	/// This is 0.030, the wedge's travel range, which ExternalMoveFulcrum scales by a percentage.
	/// </summary>
	private float m_WedgeZPosDiff = m_WedgeZPosMax - m_WedgeZPosMin;

	public Texture m_LockTexture;
	private Vector2 m_LockPos;

	public Font m_WinFont;
	private string m_WinString;
	private GUIStyle m_WinStyle;
	private Vector2 m_WinPos;
	
	public Texture m_BackgroundTexture;
	private Vector2 m_BackgroundPos;
	
	public Texture m_BgVSlider;
	private Vector2 m_BgVSliderPos;
	public GUIStyle m_VertSliderStyleEnabled;
	public GUIStyle m_VertThumbStyleEnabled;
	private Vector2 m_VerticalSliderPos;
	
	public GUIStyle m_ExitStyle;
	private Vector2 m_ExitButtonPos;
	
	public GUIStyle m_PlayStyle;
	private Vector2 m_PlayButtonPos;

	private GameObject m_StrongManGame;
	public GameObject m_WedgeComponent;
	public GameObject m_Hammer;
	private Transform m_WedgeTransform;
	public GameObject m_HitBoardComponent;
	/// <summary>
	/// The last accepted wedge z. The slider is drawn from it, so while locked, a drag snaps back
	/// on the next draw.
	/// </summary>
	private float m_WedgeBalanceZPosition;
	/// <summary>
	/// Counts the physics steps the hit force has been applied in the current swing.
	/// </summary>
	private int m_HitFrameCounter;
	private bool m_SwingButtonClicked;
	
	private GameObject m_MainCamera;
	private GameObject m_StrongCamera;

	private SkinnedMeshRenderer m_Skin1;
	private SkinnedMeshRenderer m_Skin2;
	private Projector m_BlobShadow;

	private ThirdPersonController m_Controller;
	private GameObject m_GameAvatar;
	private MainGui m_MainGui;
	private bool m_WinReceivedFromExternal;
	
	private AudioSource m_FeedbackAudioSource;
	public AudioClip m_WinAudio;
	public AudioClip m_LoseAudio1;
	public AudioClip m_LoseAudio2;
	
	private ActivityMonitor m_ActivityMonitor;

	private bool m_GameUnlocked
	{
		// Any case of "win" unlocks, for example "WIN" or "Win". The text field accepts at most
		// three characters.
		get{ return	m_WinString.ToLower() == "win" || m_WinReceivedFromExternal;	}
	}
	
	/// <summary>
	/// Guards the one-time achievement write. While it is false, a lose clip also plays on each
	/// entry.
	/// </summary>
	private bool m_AchievementSaved;

	private void Awake()
	{
		m_WinString = "";
		m_AchievementSaved = false;
		m_MainCamera = GameObject.Find("/Main Camera");
		m_StrongCamera = GameObject.Find("/StrongManGamePrefab/Game Camera");
		m_MainGui = GameObject.Find("/Main GUI").GetComponent<MainGui>();
		m_ActivityMonitor = GameObject.Find("/ActivityMonitor").GetComponent<ActivityMonitor>();
	}
	
	private void SetPlayerReferences()
	{
		// The early return keeps a second AudioSource from being added to the player every time
		// this GUI is enabled.
		if(m_Controller != null)
		{
			return;
		}
		
		GameObject player = GameObject.Find("/Player");
		
		m_Controller = player.GetComponent<ThirdPersonController>();
		m_FeedbackAudioSource = player.AddComponent<AudioSource>();
		m_FeedbackAudioSource.playOnAwake = false;
		m_Skin1 = GameObject.Find("/Player/Skin1").GetComponent<SkinnedMeshRenderer>();
		m_Skin2 = GameObject.Find("/Player/Skin2").GetComponent<SkinnedMeshRenderer>();
		m_BlobShadow = GameObject.Find("/Player/blob shadow projector").GetComponent<Projector>();
	}

	/// <summary>
	/// Hides both skins and the shadow and disables the controller while the hammer avatar stands
	/// in for the player.
	/// </summary>
	private void ShowPlayer(bool pShow)
	{
		m_Skin1.enabled = pShow;
		m_Skin2.enabled = pShow;
		m_BlobShadow.enabled = pShow;
		m_Controller.enabled = pShow;
	}

	private void OnEnable()
	{
		Debug.Log("OnEnable()");
		SetPlayerReferences();
		
		if(PlayerData.IsMale)
		{
			m_GameAvatar = Instantiate(Resources.Load("StrongManResources/Male_Hammer")) as GameObject;
		}
		else
		{
			m_GameAvatar = Instantiate(Resources.Load("StrongManResources/Female_Hammer")) as GameObject;
		}
		
		m_GameAvatar.name = "StrongmanAvatar";
		
		// Parented alongside this GUI, so the local scale, position and rotation below are
		// relative to that shared parent.
		m_GameAvatar.transform.parent = transform.parent;
		
		m_GameAvatar.transform.localScale = new Vector3(0.12195f, 0.12195f, 0.12195f);
        m_GameAvatar.transform.localPosition = new Vector3(0.0002778243f, 0.0f, 0.06530973f);
        m_GameAvatar.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
		
		m_StrongManGame = GameObject.Find("StrongManGamePrefab");
		if(m_StrongManGame == null)
		{
			Debug.Log("Could Not Find Strong Man Game!!!!!");
		}
		
		m_Controller.SetSpeed(0.0f); 
		m_ActivityMonitor.enabled = false;
		ShowPlayer(false);
		m_WedgeTransform = m_WedgeComponent.transform;
		// The wedge's current z becomes the slider's starting value.
		m_WedgeBalanceZPosition = m_WedgeTransform.localPosition.z;
		m_HitFrameCounter = 0;
		m_SwingButtonClicked = false;
		
		m_MainCamera.camera.enabled = false;
		m_StrongCamera.camera.enabled = true;
		m_MainGui.enabled = false;
		
		AddListeners();
		SetButtonPositions();

		if(!m_AchievementSaved)
		{
			// Which lose clip plays depends only on whether PlayerPrefs holds
			// StrongmanMagazineScanned.
			if(!PlayerPrefs.HasKey("StrongmanMagazineScanned"))
			{
				m_FeedbackAudioSource.clip = m_LoseAudio1;
			}
			else
			{
				m_FeedbackAudioSource.clip = m_LoseAudio2;
			}
			m_FeedbackAudioSource.Play();
		}
	}
	
	private void OnGUI()
	{
		Rect backgroundRect = new Rect(m_BackgroundPos.x, m_BackgroundPos.y, BG_WIDTH, BG_HEIGHT);
		GUI.DrawTexture(backgroundRect, m_BackgroundTexture);
		
		Rect playButtonRect = new Rect(m_PlayButtonPos.x, m_PlayButtonPos.y, PLAY_BUTTON_WIDTH, PLAY_BUTTON_HEIGHT);
		if(GUI.Button(playButtonRect, "", m_PlayStyle))
		{
			OnSwingButtonClicked();
		}
		
		Rect exitButtonRect = new Rect(m_ExitButtonPos.x, m_ExitButtonPos.y, EXIT_BUTTON_WIDTH, EXIT_BUTTON_HEIGHT);
		if(GUI.Button(exitButtonRect, "", m_ExitStyle))
		{
			OnExitButtonClicked(true);
		}

		Rect backgroundVSliderRect = new Rect(m_BgVSliderPos.x, m_BgVSliderPos.y, BG_VSLIDER_WIDTH, BG_VSLIDER_HEIGHT);
		GUI.DrawTexture(backgroundVSliderRect, m_BgVSlider);
		
		Rect vertSliderRect = new Rect(m_VerticalSliderPos.x, m_VerticalSliderPos.y, VERT_SLIDER_WIDTH, VERT_SLIDER_HEIGHT);
		float sliderValue = GUI.VerticalSlider(vertSliderRect, m_WedgeBalanceZPosition, m_WedgeZPosMin, m_WedgeZPosMax, m_VertSliderStyleEnabled, m_VertThumbStyleEnabled);
		// This runs on every OnGUI event, not only when the slider moves. An unchanged value takes
		// the else branch, which reattaches the hinge.
		UpdateWedgePosition(sliderValue);

		if(!m_GameUnlocked)
		{
			Rect lockRect = new Rect(m_LockPos.x, m_LockPos.y, LOCK_WIDTH, LOCK_HEIGHT);
			// Drawn after the slider, so the lock texture covers it until the game is unlocked.
			GUI.DrawTexture(lockRect, m_LockTexture);
		}

		// The style is built lazily because GUI.skin can only be used inside OnGUI.
		if(m_WinStyle == null)
		{
			m_WinStyle = GUI.skin.GetStyle("Textfield");
			m_WinStyle.font = m_WinFont;
			m_WinStyle.alignment = TextAnchor.UpperCenter;
		}

		Rect WinRect = new Rect(m_WinPos.x, m_WinPos.y, WIN_WIDTH, WIN_HEIGHT);
        m_WinString = GUI.TextField(WinRect, m_WinString, 3, m_WinStyle);
	}
	
	private void UpdateWedgePosition(float sliderValue)
	{
		// While locked, a dragged slider returns a new value, but nothing is stored, so the wedge
		// stays put.
		if(sliderValue != m_WedgeBalanceZPosition && m_GameUnlocked)
		{
			// Only the first accepted wedge move writes this achievement.
			if(!m_AchievementSaved)
			{
				m_AchievementSaved = true;
				AchievementSaver achievementSaver = AchievementSaver.Initialize();
                achievementSaver.Write(1, 13);
			}
			
			// The board is made kinematic and put back to its rest pose, and the hinge is
			// detached, while the wedge moves.
			m_HitBoardComponent.rigidbody.isKinematic = true;
			m_HitBoardComponent.transform.localPosition = new Vector3(-0.0003628180f, 0.008799751f, 0.02366895f);
			m_HitBoardComponent.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);

			m_WedgeComponent.rigidbody.hingeJoint.connectedBody = null;

			m_WedgeBalanceZPosition = sliderValue;
			m_WedgeTransform.localPosition = new Vector3(m_WedgeTransform.localPosition.x, m_WedgeTransform.localPosition.y, m_WedgeBalanceZPosition);
		}
		else
		{
			// With no move this call, the hinge links the wedge to the board again and the board
			// returns to physics control.
			m_WedgeComponent.rigidbody.hingeJoint.connectedBody = m_HitBoardComponent.rigidbody;
			m_HitBoardComponent.rigidbody.isKinematic = false;
		}
	}
	
	private void OnSwingButtonClicked()
	{
		Debug.Log("PlayButton.OnSwingButtonClicked()");
		m_GameAvatar.animation.Play();
		animation.Play();
	}
	
	private void OnApplyForceTrigger()
	{
		// Only sets the flag; FixedUpdate applies the force on the physics step.
		m_SwingButtonClicked = true;
	}
	
	private void FixedUpdate()
	{
		if(m_SwingButtonClicked)
		{
			// A force of 10.61 pushes straight down at a fixed point on the board, given in the
			// board's local space. The counter goes from 1 to 5 over five steps, then the flag and
			// counter reset.
			float hitPower = 10.61f;
			
			Vector3 hitPointWorld = m_HitBoardComponent.transform.TransformPoint(new Vector3(-0.00000003937748f, 0.002962215f, 0.02221250f));
			Vector3 down = new Vector3(0.0f, -1.0f, 0.0f);
			m_HitBoardComponent.rigidbody.AddForceAtPosition(down.normalized * hitPower, hitPointWorld);
			m_HitFrameCounter++;
			
			if(m_HitFrameCounter == 5)
            {
                m_SwingButtonClicked = false;
                m_HitFrameCounter = 0;
            }
		}
	}
	
	private void ExitReceivedFromExternal(string pGameName)
	{
		if(pGameName.Equals("strongman.win") ||
			pGameName.Equals("strongman.hammer"))
		{
			OnExitButtonClicked(false);
		}
	}
	
	private void OnExitButtonClicked(bool notifyListeners)
	{
		Debug.Log("StrongManGui.OnExitButtonClicked()");
		if(notifyListeners)
		{
			// The id reports the stage reached: strongman.hammer once unlocked, strongman.win
			// otherwise. This GUI's own MINI_GAME_END listener then calls back with false, so the
			// message is not broadcast again.
			var gameId = m_GameUnlocked ? 
				"strongman.hammer" : "strongman.win";
			Messenger<string>.Invoke("MINI_GAME_END", gameId);
		}
		// Disabling runs OnDisable, which does the teardown. Setting enabled to false again when
		// it is already false does not call OnDisable twice.
		enabled = false;
	}
	
	private void OnDisable()
	{
		RemoveListeners();
		// Remove new reworked avatar
		m_GameAvatar.SetActive(false);
		// Destroy takes effect at the end of the frame; SetActive(false) hides the avatar at once.
		Destroy(m_GameAvatar);

		ShowPlayer(true);
		m_StrongCamera.camera.enabled = false;
		m_MainCamera.camera.enabled = true;
		m_ActivityMonitor.enabled = true;
		// Each exit leaves a new hammer pickup whose StrongManGame points back at this GUI, so
		// touching it enables the game again.
		CreateHammer();
		m_MainGui.enabled = true;
	}
	
	private void CreateHammer()
	{	
		Object simpleHammerPrefab = Resources.Load("StrongManResources/HammerPrefab");
		GameObject strongManHammer;
		strongManHammer = Instantiate(simpleHammerPrefab, new Vector3(-95.10721f, 1.181192f, 368.0397f), Quaternion.Euler(new Vector3(0.0f, 21.76668f, 0.0f))) as GameObject;
		strongManHammer.name = "Hammer";
		strongManHammer.transform.localScale = new Vector3(82.0f, 82.0f, 82.0f);
		strongManHammer.transform.parent = transform.parent;
		strongManHammer.GetComponent<StrongManGame>().setGui(gameObject);
	}
	
	public void WinReceivedFromExternal(string pGameName)
	{
		if(pGameName.Equals("strongman.win"))
		{
			m_WinReceivedFromExternal = true;
		    // An external win also starts the hammer stage.
		    Messenger<string>.Invoke("MINI_GAME_START", "strongman.hammer");
		}
	}
	
	public void ExternalMoveFulcrum(int pPosition)
	{
		// pPosition is a percentage of the wedge range. For example, 50 gives 0.010 + 0.030 × 0.5
		// = 0.025, and 150 gives 0.055, which is clamped to 0.040.
		float positionVal = ((float)pPosition/100.0f);
		float distance = m_WedgeZPosMin + (m_WedgeZPosDiff*positionVal);
		
		distance = Mathf.Clamp(distance, m_WedgeZPosMin, m_WedgeZPosMax);
		
		UpdateWedgePosition(distance);
	}
	
	private void AddListeners()
	{
		// New delegate instances are fine here, because C# delegate equality compares target and
		// method, so RemoveListeners matches them.
		Messenger.AddListener("StrongmanBellRing", new Callback(OnBellRung));
		Messenger.AddListener("MINI_GAME_STRONGMAN_HIT", new Callback(OnSwingButtonClicked));
		Messenger<string>.AddListener("MINI_GAME_WIN", new Callback<string>(WinReceivedFromExternal));
		Messenger<int>.AddListener("MINI_GAME_STRONGMAN", new Callback<int>(ExternalMoveFulcrum));
		Messenger<string>.AddListener("MINI_GAME_END", new Callback<string>(ExitReceivedFromExternal));
	}
	
	private void RemoveListeners()
	{
		Messenger.RemoveListener("StrongmanBellRing", new Callback(OnBellRung));
		Messenger.RemoveListener("MINI_GAME_STRONGMAN_HIT", new Callback(OnSwingButtonClicked));
		Messenger<string>.RemoveListener("MINI_GAME_WIN", new Callback<string>(WinReceivedFromExternal));
		Messenger<int>.RemoveListener("MINI_GAME_STRONGMAN", new Callback<int>(ExternalMoveFulcrum));
		Messenger<string>.RemoveListener("MINI_GAME_END", new Callback<string>(ExitReceivedFromExternal));
	}
	
	private void OnBellRung()
	{
		// Unsubscribing at once makes a second ring in the same session do nothing. AddListeners
		// subscribes again on the next enable.
		Messenger.RemoveListener("StrongmanBellRing", new Callback(OnBellRung));
		Messenger<string>.Invoke("SplorbItemScanned", "leverTest");
		AchievementSaver saver = AchievementSaver.Initialize();
		saver.Write(1, 14);
		Messenger.Invoke("MainGuiOsitClicked");
		FlashCommUtil.SendToFlash("openSplorb", "leverTest");
		// Exiting comes first. The win clip still plays because its AudioSource sits on the
		// player, not on this disabled component.
		OnExitButtonClicked(true);
		m_FeedbackAudioSource.clip = m_WinAudio;
		m_FeedbackAudioSource.Play();
	}
}
