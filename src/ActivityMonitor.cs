using System.Collections;
using UnityEngine;

/**
 * This script monitors inactivity and will play audio of
 * the MOM calling Cosmo out on how long he has been
 * gone from the screens.
 */
public class ActivityMonitor : MonoBehaviour
{
	/// <summary>
	/// Seconds the player must stay below the movement threshold before a reminder plays.
	/// </summary>
	private const int AUDIO_DELAY = 30;
	public AudioClip[] m_InactivityClips;

	private AudioSource m_PlayerAudioSource;
	private ThirdPersonController m_Controller;
	private int m_AudioSelector;
	private float m_StationaryTime;
	private bool m_AudioIsPlaying;

	#region UNITY_METHODS
	/**
	 * Initialize variables and listeners.
	 */
	private void Awake()
	{
		// Prepare variables.
		m_AudioSelector = 0;
		m_AudioIsPlaying = false;
		m_StationaryTime = 0f;

		// Add necessary listeners.
		AddListeners();
	}

	/**
	 * Set player references.
	 */
	void Start()
	{
		SetPlayerReferences();
	}

	/**
	 * Depending on the player's movement, this method
	 * will track the time spent in one place and queue
	 * audio if necessary.
	 */
	private void Update()
	{
		// The timer is frozen while a clip plays, so each reminder needs a full fresh delay after
		// the last one ends.
		if(!m_AudioIsPlaying)
		{
			// Speeds of 0.1 or less count as standing still.
			if(m_Controller.moveSpeed > 0.1f)
			{
				m_StationaryTime = 0f;
			}
			else
			{
				m_StationaryTime += Time.deltaTime;
				if(m_StationaryTime > AUDIO_DELAY)
				{
					m_AudioIsPlaying = true;
					// m_InactivityClips needs at least one clip; the selector is always below its
					// Length here.
					StartCoroutine(PlayingAudio(m_InactivityClips[m_AudioSelector]));
				}
			}
		}
	}
	#endregion

	/**
	 * Plays the audio clip given.
	 * @param pClip - The audio to be played.
	 */
	private IEnumerator PlayingAudio(AudioClip pClip)
	{
		// Play the required audio and wait for it to end.
		m_PlayerAudioSource.clip = pClip;
		m_PlayerAudioSource.Play();
		yield return new WaitForSeconds(pClip.length);
		
		// Determine whether we need to end this monitor.
		if(++m_AudioSelector < m_InactivityClips.Length)
		{
			// Not finished, reset time and move to next warning.
			m_StationaryTime = 0f;
			m_AudioIsPlaying = false;
		}
		else
		{
			// This is the end of all warnings.
			RemoveListeners();
			// Listeners are removed so a later walk or look click cannot re-enable a monitor with
			// no clips left.
			enabled = false;
		}
	}

	/**
	 * Adds necessary listeners.
	 */
	private void AddListeners()
	{
		Messenger.AddListener("P429SceneUnload", RemoveListeners);
		Messenger.AddListener("MainGuiOsitClicked", OnOpenVutronClick);
		Messenger.AddListener("MainGuiWalkClicked", OnWalkLookClick);
		Messenger.AddListener("MainGuiLookClicked", OnWalkLookClick);
	}

	/**
	 * Removes all added listeners.
	 */
	private void RemoveListeners()
	{
		Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
		Messenger.RemoveListener("MainGuiOsitClicked", OnOpenVutronClick);
		Messenger.RemoveListener("MainGuiWalkClicked", OnWalkLookClick);
		Messenger.RemoveListener("MainGuiLookClicked", OnWalkLookClick);
	}

	/**
	 * Pause monitoring due to Gui Open.
	 */
	private void OnOpenVutronClick()
	{
		// This only stops Update; a coroutine already playing a clip keeps running.
		enabled = false;
	}

	/**
	 * Resume monitoring due to Gui Closing.
	 */
	private void OnWalkLookClick()
	{
		enabled = true;
		m_StationaryTime = 0f;
	}

	/**
	 * This method obtains all player references.
	 */
	private void SetPlayerReferences()
	{
		// Get Player.
		GameObject player = GameObject.Find("/Player");

		if(player != null)
		{
			// Get Components.
			m_Controller = player.GetComponent<ThirdPersonController>();

			// Initialize Audio sources...
			GameObject speaker = GameObject.Find("/Player/HeadBox");
			m_PlayerAudioSource = speaker.AddComponent<AudioSource>();
			// The source is added for these clips only, so it must stay silent until Play is
			// called.
			m_PlayerAudioSource.playOnAwake = false;
		}
		else
		{
			Debug.LogError("Count not locate the 'Player' game object!");
			return;
		}
	}
}
