using UnityEngine;

/// <summary>
/// Plays the AudioSource on the flyby dolly when PlayAudio is invoked.
/// </summary>
public class GandZAudio : MonoBehaviour {

	private AudioSource m_GnZAudio;
	private GameObject m_Dolly;
	
	// Use this for initialization
	void Start ()
	{
		m_Dolly = GameObject.Find( "/CameraParent/Dolly" );
		
		m_GnZAudio = m_Dolly.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void PlayAudio()
	{
		
		m_GnZAudio.Play();
	}
}
