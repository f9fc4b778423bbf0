/*
 * Stops the glow particles on up to three scene objects, once on Awake, based on the player's
 * achievement list. Achievements 1, 3 and 4 of quest 5 each map to one glow object.
 */
using System.Collections.ObjectModel;
using UnityEngine;

/*
 * Classname: RemoveWaterShootGlows
 * Description: Removes the glows for water shooter achievements.
 */
public class RemoveWaterShootGlows : AbstractGlowRemover 
{
    #region Initialization
    
    /**
     * Initial referencing and executions happen here.
     */
    private void Awake()
    {
        RemoveScannedObjectGlows();
    }
    
    #endregion
    
    #region Private Methods

    /**
     * Removes the appropriate glows based on the players achieved quests.
     */
    protected override void RemoveScannedObjectGlows()
    {
        ReadOnlyCollection<AchievementResponse> achievementList = PlayerData.GetAchievementList();
        
        // Other quests and ids are ignored, and a repeated entry only disables the same glow
        // again.
        foreach( AchievementResponse achievement in achievementList )
        {
            if( achievement.QuestId == 5 && 
                achievement.Id == 1 )
            {
                // The rooted path needs a child named Glow under a root object with exactly this
                // name.
                GameObject glowingGameObject = GameObject.Find( "/screwPamphlet/Glow" );
                DisableGlow( glowingGameObject );
            }
            else if( achievement.QuestId == 5 && 
                achievement.Id == 3 )
            {
                GameObject glowingGameObject = GameObject.Find( "/balloonNote/Glow" );
                DisableGlow( glowingGameObject );
            }
            else if( achievement.QuestId == 5 && 
                achievement.Id == 4 )
            {
                GameObject glowingGameObject = GameObject.Find( "/signBalloon/Glow" );
                DisableGlow( glowingGameObject );
            }
        }
    }
    
    private void DisableGlow( GameObject pGlowingObject )
    {
        // Turning off emit stops new particles from being emitted, while the object itself stays
        // active.
        pGlowingObject.particleEmitter.emit = false;
    }
    
    #endregion
}
