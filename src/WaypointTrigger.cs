/*
 * Sits on the last chevron of a path. When an object named Player enters, it broadcasts
 * WAYPATH_END_REACHED, and plays its clip only if SetAudioClip ran and the player holds the given
 * achievement.
 */
using UnityEngine;

public class WaypointTrigger : MonoBehaviour {
	
	AudioSource m_AudioSource;
	AchievementResponse m_Achievement;

	public void SetAudioClip(AudioClip pAudio, AchievementResponse pAchievement)
	{
		m_AudioSource = gameObject.AddComponent<AudioSource>();
		m_AudioSource.playOnAwake = false;
		
		m_AudioSource.clip = pAudio;
		m_Achievement = pAchievement;
	}
	
	void OnTriggerEnter(Collider pCollider)
	{
		if (pCollider.name=="Player")
		{
			Messenger.Invoke(WaypointUtil.WAYPATH_END_REACHED);
			
			if (m_AudioSource!=null && PlayerData.HasAchievement(m_Achievement))
			{
				m_AudioSource.Play();
			}
		}
	}
}
