/*
 * Plays the inactivity clips in order through an audio source on the player's head whenever the
 * player stands still for more than 30 seconds. Update counts standing time only while no clip is
 * playing. The PlayingAudio coroutine advances the clip index, resets the timer and re-arms
 * Update, and once every clip has played it unsubscribes and disables the component.
 * MainGuiOsitClicked disables it, and walk or look clicks re-enable it with a fresh timer.
 */
using UnityEngine;
using System.Collections;

public class Zone2ActivityMonitor : MonoBehaviour
{
  #region Constants

  const int AUDIO_DELAY = 30;

  #endregion

  #region Public exposed variables

  public AudioClip[] m_InactivityClips;

  #endregion

  #region Private variables

  private AudioSource m_PlayerAudioSource;
  private ThirdPersonController m_Controller;
  private int m_AudioSelector;
  private float m_StationaryTime;
  private bool m_AudioIsPlaying;

  #endregion

  #region Unity standard methods

  void Awake()
  {
    m_AudioSelector = 0;
    m_AudioIsPlaying = false;
    m_StationaryTime = 0;
    // Subscribing in Awake keeps the walk and look events able to re-enable the component after it
    // has been disabled.
    AddListeners();
  }


  // Use this for initialization
  void Start()
  {
    SetPlayerReferences();
  }


  // Update is called once per frame
  void Update()
  {
    if (m_AudioIsPlaying == false)
    {
      // Any speed above 0.1 restarts the count, so an idle spell means more than 30 unbroken
      // seconds at or below that speed.
      if ((m_Controller.moveSpeed > 0.1f))
      {
        m_StationaryTime = 0f;
      }
      else
      {
        m_StationaryTime += Time.deltaTime;

        if (m_StationaryTime > AUDIO_DELAY)
        {
          m_AudioIsPlaying = true;
          StartCoroutine(PlayingAudio(m_InactivityClips[m_AudioSelector]));
        }
      }
    }
  }

  #endregion
  #region Custom methods

  private IEnumerator PlayingAudio(AudioClip pClip)
  {
    m_PlayerAudioSource.clip = pClip;
    m_PlayerAudioSource.Play();
    yield return new WaitForSeconds(pClip.length);

    m_AudioSelector += 1;
    // After the fourth clip (index 3), clip 4 follows with no wait, so at least five clips are
    // needed. With six clips, clips 0 to 3 each wait for idle time, clip 4 plays straight after
    // clip 3, clip 5 waits again, and then the component shuts down.
    if (m_AudioSelector == 4)
    {
      m_PlayerAudioSource.clip = m_InactivityClips[4];
      m_PlayerAudioSource.Play();
      yield return new WaitForSeconds(m_InactivityClips[4].length);
      m_AudioSelector += 1;
    }

    if (m_AudioSelector < m_InactivityClips.Length)
    {
      m_StationaryTime = 0;
      m_AudioIsPlaying = false;
    }
    else
    {
      RemoveListeners();
      enabled = false;
    }
  }

  #endregion
  #region Listener methods

  private void AddListeners()
  {
    Messenger.AddListener("P429SceneUnload", RemoveListeners);
    Messenger.AddListener("MainGuiOsitClicked", OnOpenVutronClick);
    Messenger.AddListener("MainGuiWalkClicked", OnWalkLookClick);
    Messenger.AddListener("MainGuiLookClicked", OnWalkLookClick);
  }


  private void RemoveListeners()
  {
    Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
    Messenger.RemoveListener("MainGuiOsitClicked", OnOpenVutronClick);
    Messenger.RemoveListener("MainGuiWalkClicked", OnWalkLookClick);
    Messenger.RemoveListener("MainGuiLookClicked", OnWalkLookClick);
  }

  private void OnOpenVutronClick()
  {
    // Disabling stops Update, so no idle time builds up; a clip already playing still finishes,
    // because its coroutine keeps running.
    enabled = false;
  }

  private void OnWalkLookClick()
  {
    enabled = true;
    m_StationaryTime = 0;
  }

  #endregion
  #region Misc methods

  private void SetPlayerReferences()
  {
    GameObject obj;

    obj = GameObject.Find("/Player");

    if (obj != null)
    {
      m_Controller = obj.GetComponent<ThirdPersonController>();
      m_PlayerAudioSource = GameObject.Find("/Player/HeadBox").AddComponent<AudioSource>();
      m_PlayerAudioSource.playOnAwake = false;
    }
    else
    {
      Debug.LogError("Count not locate the 'Player' game object!");
      return;
    }
  }

  #endregion
}
