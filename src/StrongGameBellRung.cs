/*
 * Plays the bell sound on every collision but raises StrongmanBellRing only once, because
 * m_BellRung stays true.
 */
using UnityEngine;

public class StrongGameBellRung : MonoBehaviour 
{
	// If true, the bell has been rung!
	public bool m_BellRung;
	private void Awake()
	{
		m_BellRung = false;
	}
	
	private void OnCollisionEnter()
	{
		Debug.Log("StrongGameBellRung.OnCollisionEnter() winner!!!");
		audio.Play();
		if(!m_BellRung)
		{
			m_BellRung = true;
			Messenger.Invoke("StrongmanBellRing");
		}
	}
}
