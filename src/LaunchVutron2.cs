/*
 * Once the collider named Player enters, opens the reminder and records 1, 16 through
 * AchievementSaver, then removes this component so it fires once.
 */
using UnityEngine;

public class LaunchVutron2 : MonoBehaviour 
{
	void OnTriggerEnter(Collider pCollider)
    {
		if(pCollider.name == "Player")
		{
        	Debug.Log("Launching PAL Reminder");
			Messenger.Invoke("MainGuiOsitClicked");
		
			FlashCommUtil.SendToFlash("openOsit", "palMessage");
			
			AchievementSaver tSaver = AchievementSaver.Initialize();
			tSaver.Write(1, 16);
			
			// Only this component is destroyed, not its GameObject.
			Destroy(this);
		}
    }
}
