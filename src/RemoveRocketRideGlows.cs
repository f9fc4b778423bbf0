using System.Collections.ObjectModel;
using UnityEngine;

/// <summary>
/// Turns off the particle glow on each rocket ride diagram the player already holds an achievement
/// for, so only unfound hints keep glowing.
/// </summary>
public class RemoveRocketRideGlows : AbstractGlowRemover
{

    //***************************************
    // Private Methods
    //*************************************** 

    /// <summary> 
    /// Removes the glowing objects according to what the player has scanned.
    /// </summary> 
    private void Awake()
    {
        // Runs in Awake so glows are cleared before the first frame is drawn, not after the player
        // sees them blink off.
        RemoveScannedObjectGlows();
    }

    /// <summary> 
    /// Removes the scanned objects which correspond to the achievement list that we have. 
    /// </summary> 
    protected override void RemoveScannedObjectGlows()
    {
        GameObject go;

        ReadOnlyCollection<AchievementResponse> AchievementList = PlayerData.GetAchievementList();
        foreach (AchievementResponse achievement in AchievementList)
        {
            // Only quest 6 achievements belong to the rocket ride; entries from other quests are
            // skipped even if their ids match a case below.
            if (achievement.QuestId == 6)
            {
                switch (achievement.Id)
                {
                    case (int)AchievementIdsRocketRide.LEVER:
                        go = GameObject.Find("/Environment/Diagrams/rocketLever/Glow");
                        DisableGlow(go);
                        break;
                    case (int)AchievementIdsRocketRide.INCLINED:
                        go = GameObject.Find("/Environment/Diagrams/rocketPlane/Glow");
                        DisableGlow(go);
                        break;
                    case (int)AchievementIdsRocketRide.SCREW:
                        go = GameObject.Find("/Environment/Diagrams/rocketScrew/Glow");
                        DisableGlow(go);
                        break;
                    case (int)AchievementIdsRocketRide.WHEEL_AXLE:
                        go = GameObject.Find("/Environment/Diagrams/rocketWheel/Glow");
                        DisableGlow(go);
                        break;
                    case (int)AchievementIdsRocketRide.PULLEY:
                        go = GameObject.Find("/Environment/Diagrams/rocketPulley/Glow");
                        DisableGlow(go);
                        break;
                    // Id 6 is matched as a bare number rather than an enum member; it clears the
                    // glow on the ride itself, not on a diagram.
                    case 6:
                        go = GameObject.Find("/rocketRide/Glow");
                        DisableGlow(go);
                        break;
                    default:
                        break;
                }
            }
        }


    }

    /// <summary> 
    /// Disables the glow of a given artifact 
    /// </summary> 
    /// <param name = "pGlowingObject" > A GameObject corresponding to the specific artifact</param>   
    private void DisableGlow(GameObject pGlowingObject)
    {
        // Stops new particles from being emitted while existing ones fade out. A failed Find
        // passes null here and this line throws.
        pGlowingObject.particleEmitter.emit = false;
    }
}
