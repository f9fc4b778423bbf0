/*
 * Turns off the glow particles on scanned objects whose achievements the player already holds,
 * once in Awake. Only quest 3 entries are checked: Id 1 switches off the glow under /101Uses and
 * Id 2 the one under /signCars. Other ids are ignored.
 */
using UnityEngine;
using System.Collections.ObjectModel;

public class RemoveRcCarGlows : AbstractGlowRemover 
{
	void Awake()
	{
		RemoveScannedObjectGlows();
	}

	protected override void RemoveScannedObjectGlows()
	{
		GameObject glow;
		ReadOnlyCollection<AchievementResponse> achievementList = PlayerData.GetAchievementList();
		
        foreach (AchievementResponse achievement in achievementList)
        {
            if (achievement.QuestId == 3)
            {
                switch (achievement.Id)
                {
                    case 1:
                        glow = GameObject.Find("/101Uses/Glow");
                        DisableGlow(glow);
                        break;

                    case 2:
                        glow = GameObject.Find("/signCars/Glow");
                        DisableGlow(glow);
                        break;

                    default:
                        break;
                }

            }
        }
		
	}

	void DisableGlow(GameObject pGlowingObject)
	{
		// With emit off, no new particles are created, and particles already alive finish on their
		// own.
		pGlowingObject.particleEmitter.emit = false;
	}
}
