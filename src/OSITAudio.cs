/*
 * Plays a feedback clip when something enters this trigger while the guide glow is emitting. Start
 * creates one AudioSource on the player and hands it to the seesaw's SparkleAudio, so both share
 * it.
 */
using UnityEngine;

public class OSITAudio : MonoBehaviour 
{
	private ParticleEmitter m_Glow;
	public AudioClip m_OSITAudio;
	private AudioSource m_FeedbackAudioSource;
	
	// Use this for initialization
	void Start ()
	{
		m_Glow = GameObject.Find("/OSITs/bookGuide/Glow").GetComponent<ParticleEmitter>();
		GameObject player = GameObject.Find( "/Player" );
		
		m_FeedbackAudioSource = player.AddComponent<AudioSource>();
		// Keeps the new source silent until a trigger plays it.
		m_FeedbackAudioSource.playOnAwake = false;
		
		GameObject.Find( "/Splorbs/sea_saw/SeeSawTrigger" ).GetComponent<SparkleAudio>().setAudioSource( m_FeedbackAudioSource );
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnTriggerEnter (Collider pCollider)
	{
		if (m_Glow.emit)
		{	
			m_FeedbackAudioSource.clip = m_OSITAudio; 
			m_FeedbackAudioSource.Play();
			
		}
	}
}
