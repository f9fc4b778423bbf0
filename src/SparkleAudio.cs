/*
 * Plays a sparkle clip when this trigger is entered while the seesaw glow is emitting. It uses an
 * AudioSource that OSITAudio supplies through setAudioSource, so that source must be set before
 * any trigger fires.
 */
using UnityEngine;

public class SparkleAudio : MonoBehaviour 
{
	private ParticleEmitter m_Glow;
	
	public AudioClip m_SparkleAudio;
	private AudioSource m_FeedbackAudioSource;
	
	// Use this for initialization
	void Start ()
	{
		m_Glow = GameObject.Find("/Splorbs/sea_saw/leverSeesaw/Glow").GetComponent<ParticleEmitter>();
		GameObject player = GameObject.Find( "/Player" );
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnTriggerEnter (Collider pCollider)
	{
		if (m_Glow.emit)
		{	
			m_FeedbackAudioSource.clip = m_SparkleAudio; 
			m_FeedbackAudioSource.Play();
		}
	}
	
	public void setAudioSource(AudioSource pAudioSource)
	{
			m_FeedbackAudioSource = pAudioSource;
	}
}
