/*
 * Tracks the player's progress through the Cyron training waypoints, decides which path to show
 * and plays Racu's voice lines between stations. Awake builds the completed list from saved
 * achievements and picks the current target. Start adds an AudioSource to the player's head, then
 * either sets up waypoint five or draws the current path. Completion reports arrive through the
 * CyronWaypointComplete message and path ends through WaypathEndReached; both can move the target
 * forward and redraw. m_StationActive is shared with CyronWaypointFive, which reads it to gate its
 * trigger and clears it when its own sequence ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

//================================================
// CyronWaypointManager
//================================================
public class CyronWaypointManager: AbstractWaypointManager
{
	// PRIVATE
	private int					m_WaypointIndex;
	/// <summary>
	/// Last waypoint finished in sequence. GetCurrentWaypoint reports it, with m_WaypointIndex, as
	/// the current leg.
	/// </summary>
	private int 				m_CompletedWaypointIndex;
	/// <summary>
	/// Waypoint numbers already done, gathered from saved achievements and from
	/// CyronWaypointComplete messages; OnWaypointComplete skips duplicates.
	/// </summary>
	private List<int>			m_CompletedWaypoints;
	
	/// <summary>
	/// Achievement for each waypoint in list order; position i stands for waypoint
	/// CYRON_WAYPOINT_ONE + i.
	/// </summary>
	private ReadOnlyCollection<AchievementResponse> m_WaypointOrder;
	
	/// <summary>
	/// True when the current target is already in m_CompletedWaypoints; OnWaypointReached advances
	/// only while it is set.
	/// </summary>
	private bool				m_WaypointGoalCompleted;
	/// <summary>
	/// Raised for the length of the go-to-next voice line and read by CyronWaypointFive through
	/// StationActive.
	/// </summary>
	private bool				m_StationActive;	// DON'T BEGIN WAIT TILL RACUDIALOG IS FINISHED
	
	private AudioSource			m_PlayerAudioSource;
	private GameObject 			m_Player;
	/// <summary>
	/// Index 0 is the go-to-next line; indexes 1 and 2 are the two waypoint-five lines.
	/// </summary>
	public	AudioClip[]			m_RacuAudioClips;
	public AudioClip			m_SuccessAudioClip;
	
	private CyronTextPanelGUI 	m_DialogBox;
	private CyronWaypointFive m_WaypointFive;
	
	//===========================================
	// Awake
	//===========================================
	private void Awake()
	{
		// SetReferences must run before InitializeVars, because InitializeVars disables
		// m_WaypointFive.
		SetReferences();
		
		// Player data is initialized before the achievement queries below.
		PlayerData.Initialize();
		
		InitializeVars();
		SetWaypointOrder();
		
		// DETERMINE WAYPOINT STARTING POINT
		m_CompletedWaypointIndex = WaypointUtil.SetStartingWaypoint(m_WaypointOrder) + 1;
		
		// IF PLAYER HAS ALREADY FINISHED THE RACU DIALOG, IMPROVE WAYPOINT PATH
		if ( PlayerData.HasAchievement( eZone.WORLD_SPLORE, eWaypoint.CYRON_WAYPOINT_THREE ) )
		{
			// With the waypoint-three achievement held, the target is one further on. For example,
			// completed 3 gives target 4; otherwise the target equals the completed value.
			m_WaypointIndex = m_CompletedWaypointIndex + 1;
		}
		else
		{
			m_WaypointIndex = m_CompletedWaypointIndex;
		}
		
		// Must follow SetWaypointOrder, since it walks m_WaypointOrder.
		UpdateCompletedWaypointList();
		
		// Listeners are added once here and removed by OnSceneUnload.
		AddListeners();
	}
	
	//===========================================
	// Start
	//===========================================
	void Start()
	{
		// SET AUDIO SOURCE
		m_Player = GameObject.Find ("/Player");
		
		GameObject headBox 	= GameObject.Find ("/Player/HeadBox");
		
		// This is a separate AudioSource from the one CyronWaypointFive adds to the same HeadBox.
		m_PlayerAudioSource 	= headBox.AddComponent<AudioSource>();
		// playOnAwake is off, so the first Racu clip plays only when PlayGoToNextWaypointAudio
		// calls Play.
		m_PlayerAudioSource.playOnAwake = false;
		m_PlayerAudioSource.clip = m_RacuAudioClips[0];
		
		// The dialog box stays hidden until DisplayDialog is called.
		m_DialogBox.enabled = false;
		
		Debug.Log("waypt index: " + m_WaypointIndex );
		
		// Starting at waypoint five skips DisplayCurrentPath. ShowCorrectPathToPoint5 draws the
		// leg from the last completed waypoint and plays the waypoint-five lines, and the
		// component is enabled directly.
		if ( m_WaypointIndex == eWaypoint.CYRON_WAYPOINT_FIVE )
		{
			ShowCorrectPathToPoint5(m_CompletedWaypointIndex);
			m_WaypointFive.enabled = true;
		}
		else
		{
			// DISPLAY THE CURRENT PATH THAT THE PLAYER NEEDS TO FOLLOW
			DisplayCurrentPath(); 
		}
	}
	
	//===========================================
	// SetReferences
	//===========================================
	private void SetReferences()
	{
		// GET REFERENCE TO THE DIALOG BOX (CONTAINS SPEAKER NAME AND MESSAGE)
		m_DialogBox = GameObject.Find ("/Tutorial/TextPanelGUI").GetComponent<CyronTextPanelGUI>();
		
		if (m_DialogBox == null)
		{
			Debug.LogError ("Could not locate the 'Cyron Text Panel GUI' component");
			return;
		}
		
		// Waypoint5 is looked up here so that InitializeVars can disable it during Awake.
		m_WaypointFive 	  = GameObject.Find ("/Tutorial/Waypoint5").GetComponent<CyronWaypointFive>();
		
		if (m_WaypointFive == null)
		{
			Debug.LogError ("Could not locate 'Waypoint5' component");
			return;
		}
	}
	
	//===========================================
	// Initialize
	//===========================================
	private void InitializeVars()
	{
		// SET INITIALIZE VALUE OF VARIABLES 
		m_WaypointGoalCompleted = false;
		// Defaults that Awake overwrites once the starting waypoint is known.
		m_WaypointIndex 		= eWaypoint.CYRON_WAYPOINT_ONE;
		m_CompletedWaypointIndex = eWaypoint.CYRON_WAYPOINT_ONE;
		m_StationActive 		= false;
	
		m_CompletedWaypoints = new List<int>();
		
		// Waypoint five stays off until Start or DisplayCurrentPath enables it for the current
		// target.
		m_WaypointFive.enabled = false;
	}
	
	//===========================================
	// UpdateCompletedWaypointList
	//===========================================
	private void UpdateCompletedWaypointList()
	{
		int i;
		int waypointCount;
		
		waypointCount = m_WaypointOrder.Count;
		
		for (i = 0; i < waypointCount; ++i) 
		{
			// Each order position with a saved achievement adds CYRON_WAYPOINT_ONE + i. For
			// example, held entries at positions 0 and 2 add ONE and ONE + 2, so gaps are kept.
			if ( PlayerData.HasAchievement( m_WaypointOrder[i] ) )
			{
				m_CompletedWaypoints.Add( i + eWaypoint.CYRON_WAYPOINT_ONE );
			}
		}
	}
	
	//===========================================
	// OnSceneUnload
	//===========================================
	void OnSceneUnload()
	{
		// Fired by the P429SceneUnload message; removes all three listeners, this one included.
		RemoveListeners();
	}
	
	//===========================================
	// AddListeners
	//===========================================
	private void AddListeners()
	{
		// ADD LISTENERS HERE
		Messenger<int>.AddListener	("CyronWaypointComplete",	OnWaypointComplete);
		Messenger.AddListener		("WaypathEndReached", 		OnWaypointReached);
		Messenger.AddListener		("P429SceneUnload",			OnSceneUnload);
	}
	
	//===========================================
	// RemoveListeners
	//===========================================
	private void RemoveListeners()
	{
		// REMOVE LISTENERS HERE
		Messenger<int>.RemoveListener	("CyronWaypointComplete", 	OnWaypointComplete);
		Messenger.RemoveListener		("WaypathEndReached",		OnWaypointReached);
		Messenger.RemoveListener		("P429SceneUnload",			OnSceneUnload);
	}

	//===========================================
	// DisplayCurrentPath
	//===========================================
	protected override void DisplayCurrentPath()
	{
		// All paths are cleared first, so only the one for the current target stays visible.
		WaypointUtil.RemoveAllPaths();
		
		Debug.Log ("displaying... " + m_WaypointIndex);
		
		switch ( m_WaypointIndex )
		{
			// Waypoint one has no path to draw.
			case eWaypoint.CYRON_WAYPOINT_ONE:
				break;
			
			case eWaypoint.CYRON_WAYPOINT_TWO:
				WaypointUtil.SetPath("/Paths/White1", "White");
				break;
			
			case eWaypoint.CYRON_WAYPOINT_THREE:
				WaypointUtil.SetPath("/Paths/White2", "White");
				break;

			case eWaypoint.CYRON_WAYPOINT_FOUR:
				WaypointUtil.SetPath("/Paths/White3", "White");
				break;

			// No path is drawn for five; enabling its component runs OnEnable there, which shows
			// the hologram and light.
			case eWaypoint.CYRON_WAYPOINT_FIVE:

				Debug.Log("enabling point");
				m_WaypointFive.enabled = true;
				break;

			case eWaypoint.CYRON_WAYPOINT_SIX:
				WaypointUtil.SetPath("/Paths/White5", "White");
				break;
			
			default: 
				break;
		}
	}
	
	//===========================================
	// IsWaypointComplete
	//===========================================
	protected override void IsWaypointComplete()
	{
		// Recomputed after each advance, so OnWaypointReached knows whether the new target was
		// already done.
		m_WaypointGoalCompleted = m_CompletedWaypoints.Contains( m_WaypointIndex );
	}
	
	//===========================================
	// OnWaypointReached
	//===========================================
	protected override void OnWaypointReached()
	{
		// Runs on WaypathEndReached. If the target was completed earlier, the target steps forward
		// by one and the next path is drawn; otherwise nothing changes until that station reports
		// completion.
		if ( m_WaypointGoalCompleted ) 
		{
			m_CompletedWaypointIndex = m_WaypointIndex;
			m_WaypointIndex++;
			
			IsWaypointComplete();
			DisplayCurrentPath();
		}
	}
	
	//===========================================
	// SetNextWaypointIndex
	//===========================================
	void SetNextWaypointIndex()
	{
		// Moves to the next waypoint; reaching SIX stops here.
		++m_WaypointIndex;
		
		if ( m_WaypointIndex == eWaypoint.CYRON_WAYPOINT_SIX )
		{
			return;
		}
		
		// If ONE through FOUR are all completed, the target jumps to FIVE; for example, target TWO
		// with ONE to FOUR done becomes FIVE. If any of them is missing, the incremented value
		// stays.
		for (int i = eWaypoint.CYRON_WAYPOINT_ONE; i < eWaypoint.CYRON_WAYPOINT_FIVE; i++) 
		{
			if ( !m_CompletedWaypoints.Contains(i) ) 
			{
				return;
			}
		}
		
		m_WaypointIndex = eWaypoint.CYRON_WAYPOINT_FIVE;
	}
	
	//===========================================
	// OnWaypointComplete
	//===========================================
	void OnWaypointComplete(int pWaypointIndex) 
	{
		// Repeated reports for the same waypoint are ignored entirely, including the audio below.
		if ( !m_CompletedWaypoints.Contains(pWaypointIndex) ) 
		{
			m_CompletedWaypoints.Add(pWaypointIndex);
			
			// Only a report for the current target moves the sequence on. An out-of-order
			// completion is recorded but leaves the target and path as they are.
			if ( pWaypointIndex == m_WaypointIndex ) 
			{
				m_CompletedWaypointIndex = m_WaypointIndex;
				SetNextWaypointIndex();
				
				IsWaypointComplete();
				DisplayCurrentPath();
			}
			
			// Runs for every new completion, using the target as it stands after any advance
			// above; the completed waypoint serves as the start point of the leg to five.
			ShowCorrectPathToPoint5(pWaypointIndex);
		}
	}

	//===========================================
	// ShowCorrectPathToPoint5
	//===========================================
	void ShowCorrectPathToPoint5(int pStartPoint)
	{
		// Targets ONE to FOUR get the go-to-next voice line. FIVE gets a path chosen by the start
		// point plus the waypoint-five sequence. Any other target, such as SIX, does nothing.
		switch ( m_WaypointIndex ) 
		{
			case eWaypoint.CYRON_WAYPOINT_ONE: 
			case eWaypoint.CYRON_WAYPOINT_TWO: 
			case eWaypoint.CYRON_WAYPOINT_THREE: 
			case eWaypoint.CYRON_WAYPOINT_FOUR:
				StartCoroutine( PlayGoToNextWaypointAudio() );
				break;
			
			case eWaypoint.CYRON_WAYPOINT_FIVE:
				// Start points other than TWO, THREE and FOUR draw no path but still play the
				// audio.
				switch ( pStartPoint ) 
				{
					case eWaypoint.CYRON_WAYPOINT_TWO: 
						WaypointUtil.SetPath("/Paths/White7", "White"); 
						break;
					case eWaypoint.CYRON_WAYPOINT_THREE: 
						WaypointUtil.SetPath("/Paths/White6", "White"); 
						break;
					case eWaypoint.CYRON_WAYPOINT_FOUR: 
						WaypointUtil.SetPath("/Paths/White4", "White"); 
						break;
				}
				StartCoroutine( PlayWaypointFiveAudio() );
				
				break;
									
		}
	}
	
	//===========================================
	// PlayGotoNextWaypointAudio
	//===========================================
	IEnumerator PlayGoToNextWaypointAudio()
	{
		// ACTIVATE THE WAYPOINT
		m_StationActive = true;
		
		// SET THE MUTUAL CUE (SO RACU STARTS TALKING AT THE SAME TIME AS OTHER PERSON)
		Messenger.Invoke("CyronRacuTalk");

		// PLAY THIS FOR EVERY WAYPOINT COMPLETED
		m_PlayerAudioSource.Play();
		
		// DISPLAY DIALOG
		m_DialogBox.DisplayDialog("Follow the arrows on the ground to your next training station.", m_PlayerAudioSource);
		
		// WAIT UNTIL WE FINISH THE FIRST CLIP
		yield return new WaitForSeconds( m_RacuAudioClips[0].length + 0.5f );
		
		// MUTUAL CUE RACU'S DIALOG FINISHED
		Messenger.Invoke("CyronRacuIdle");
 
 		// DEACTIVATE THE WAYPOINT
		m_StationActive = false;
	}

	//===========================================
	// PlayWaypointFiveAudio
	//===========================================
	IEnumerator PlayWaypointFiveAudio()
	{
		// DEACTIVATE THIS STATION
		m_StationActive = false;
				
		// PLAY THE SUCCESS SOUND
		m_PlayerAudioSource.clip = m_SuccessAudioClip;
		// Each step waits its clip length plus half a second before the next. For example, clips
		// of 2, 6 and 8 seconds put ActivateStation 17.5 seconds after the sequence starts.
		m_PlayerAudioSource.Play();
		yield return new WaitForSeconds( m_SuccessAudioClip.length + 0.5f );
		
		// SET RACU VOICE AND DISPLAY DIALOG
		m_PlayerAudioSource.clip = m_RacuAudioClips[1];
		m_PlayerAudioSource.Play();

		// This call passes no AudioSource to DisplayDialog, unlike the other two.
		m_DialogBox.DisplayDialog("Very well done! You have completed ALL of your required training! You have graduated! You are now A Worldsplorer! Congratulations!", null);

		// WAIT FOR CLIP TO FINISH PLAYING FROM START
		yield return new WaitForSeconds( m_RacuAudioClips[1].length + 0.5f );
		
		// SET NEW RACU AUDIO
		m_PlayerAudioSource.clip = m_RacuAudioClips[2];
		m_PlayerAudioSource.Play();
		
		m_DialogBox.DisplayDialog("Follow the arrows on the ground to the center platform! When you get there, " +
			"Lyria -- Cyron's Minister of Planets and Leader of the Worldsplorers -- will give you your mission!", m_PlayerAudioSource);
		
		// WAIT FOR PLAYER TO FINISH READING DIALOG
		yield return new WaitForSeconds( m_RacuAudioClips[2].length + 0.5f );
		
		// ACTIVATE THIS STATION
		m_WaypointFive.ActivateStation();
	}
	
	//===========================================
	// GetCurrentWaypoint
	//===========================================
	public override void GetCurrentWaypoint(out int pStartIndex, out int pEndIndex)
	{
		// The start of the current leg is the last completed waypoint; the end is the current
		// target.
		pStartIndex = m_CompletedWaypointIndex;
		pEndIndex   = m_WaypointIndex;
	}
	
	//===========================================
	// Properties
	//===========================================
	public bool StationActive
	{
		// CyronWaypointFive reads this to gate its trigger and sets it false when its own sequence
		// ends.
		get { return m_StationActive; }
		set { m_StationActive = value; }
	}
	
	//===========================================
	// SetWaypointOrder
	//===========================================
	protected override void SetWaypointOrder()
	{
		// Each call to GetWaypointOrder builds a new read-only list.
		m_WaypointOrder = CyronWaypointUtil.GetWaypointOrder();
	}
	
	//===========================================
	// OnAchievementComplete
	//===========================================
	protected override void OnAchievementComplete (AchievementRequest pAchievement)
	{
	}
}
