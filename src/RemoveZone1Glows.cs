/*
 * Stops the glow particles on zone 1 objects whose achievement the player already holds, as soon
 * as the component wakes. It reads the player's achievement list and keeps the quest 1 entries.
 * Each known achievement id maps to the scene path of one object's Glow child, and that child's
 * legacy particle emitter is switched off. Ids without a case are skipped.
 */
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

public class RemoveZone1Glows : AbstractGlowRemover
{
  #region Unity callback methods
  
  // Use this for initialization
  void Awake()
  {
    // Awake runs before the scene's first frame is rendered, so scanned objects never show their
    // glow.
    RemoveScannedObjectGlows();
  }
  
  #endregion
  #region Inherited methods from AbstractGlowRemover

  protected override void RemoveScannedObjectGlows()
  {
    GameObject obj;

    ReadOnlyCollection<AchievementResponse> achievements = PlayerData.GetAchievementList();

    foreach (AchievementResponse ar in achievements)
    {
      if (ar.QuestId == 1)
      {
        // An achievement matches at most one case, and each case only turns an emitter off, so the
        // order of the list does not matter.
        switch (ar.Id)
        {
          
          case 2:
          obj = GameObject.Find("/OSITs/signEntrance/signEntrance/Glow");
          DisableGlow(obj);
          break;
          case 4:
          obj = GameObject.Find("/OSITs/bookGuide/Glow");
          DisableGlow(obj);
          break;
          case 5:
          obj = GameObject.Find("/OSITs/workerNote/workerNote/Glow");
          DisableGlow(obj);
          break;
          case 6:
          obj = GameObject.Find("/OSITs/magazineGame/Glow");
          DisableGlow(obj);
          break;
          case 7:
          obj = GameObject.Find("/Splorbs/sea_saw/leverSeesaw/Glow");
          DisableGlow(obj);
          break;
          case 8:
          obj = GameObject.Find("/Splorbs/Wack_a_frog/Wack_a_frog/leverFrog/Glow");
          DisableGlow(obj);
          break;
          case 9:
          obj = GameObject.Find("/Splorbs/leverCrowbar/wooden_box_w_crowbar/leverCrowbar/Glow");
          DisableGlow(obj);
          break;
          case 10:
          obj = GameObject.Find("/Environment/go_interactable/heavyObject/heavyObject/Glow");
          DisableGlow(obj);
          break;
          case 11:
          obj = GameObject.Find("/OSITs/signTest/signStrong/Glow");
          DisableGlow(obj);
          break;
        
        }
      }
    }
  }


  private void DisableGlow(GameObject pGlowingObject)
  {
    // Setting emit to false stops new particles; particles already emitted live out their own
    // lifetime.
    pGlowingObject.particleEmitter.emit = false;
  }

  #endregion
}
