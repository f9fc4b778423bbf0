using UnityEngine;

/// <summary>
/// Plays m_WheelClip on the source given through setAudioSource; m_Wheel is looked up but otherwise
/// unused here.
/// </summary>
public class WheelAudio : MonoBehaviour 
{
	private AudioSource m_WheelAudio;
	private GameObject m_Wheel; 
	
	public AudioClip m_WheelClip;
	
	// Use this for initialization
	void Start ()
	{
		m_Wheel = GameObject.Find("/Environment/go_interactable/heavyObject"); 
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Needs setAudioSource to have been called first, or m_WheelAudio is null.
	/// </summary>
	void PlayAudio()
	{
		m_WheelAudio.clip = m_WheelClip; 
		m_WheelAudio.Play();
	}
	
	public void setAudioSource(AudioSource pAudioSource)
	{
			m_WheelAudio = pAudioSource;
	}
}
