using UnityEngine;

/// <summary>
/// Plays the AudioSource on /FlingGroup when PlayAudio is invoked.
/// </summary>
public class FlingAudio : MonoBehaviour {

	private AudioSource m_FlingAudio;
	private GameObject m_FlingGroup; 
	
	// Use this for initialization
	void Start ()
	{
		m_FlingGroup = GameObject.Find( "/FlingGroup" );
		
		m_FlingAudio = m_FlingGroup.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void PlayAudio()
	{
		
		m_FlingAudio.Play();
	}
}
