/*
 * Switches off the glow on zone 2 objects whose quest 2 achievement the player already holds,
 * right when the component wakes. Each quest 2 entry in the achievement list is matched by id, 2
 * through 16, to the absolute scene path of one object's Glow child. That object's legacy particle
 * emitter then stops emitting. Entries of other quests, and ids outside that range, leave the
 * scene unchanged.
 */
using System.Collections.ObjectModel;
using UnityEngine;
using System.Linq;

public class RemoveZone2Glows : AbstractGlowRemover
{
  #region Unity callback methods
  
  // Use this for initialization
  void Awake()
  {
    // Awake runs before the first rendered frame, so scanned objects never appear glowing.
    RemoveScannedObjectGlows();
  }
  
  #endregion
  #region Inherited methods from AbstractGlowRemover

  protected override void RemoveScannedObjectGlows()
  {
    GameObject obj;

    ReadOnlyCollection<AchievementResponse> achievements = PlayerData.GetAchievementList();

    // Every held achievement is checked, so a duplicate entry just switches the same emitter off
    // again.
    foreach (AchievementResponse ar in achievements)
    {
      if (ar.QuestId == 2)
      {
        // Ids map to objects through fixed scene paths. A leading slash makes GameObject.Find
        // search from the scene root, so renaming or moving any object in the hierarchy means
        // updating its string here.
        switch (ar.Id)
        {
          case 2:
          obj = GameObject.Find("/Environment/zone2/Carn_Zone_2/rocketride_signs/signRocketClosed/Glow");
          DisableGlow(obj);
          break;
          case 3:
          obj = GameObject.Find("/Environment/Carousel_animating/Carousel/wheelCarousel/Glow");
          DisableGlow(obj);
          break;
          case 4:
          obj = GameObject.Find("/WheelAndAxle Items/wheelCarts/Broken_cart/Glow");
          DisableGlow(obj);
          break;
          case 5:
          obj = GameObject.Find("/Environment/zone2/Carn_Zone_2/ferris_wheel/big_wheel/FerrisWheel/wheelFerris/Glow");
          DisableGlow(obj);
          break;
          case 6:
          obj = GameObject.Find("/WheelAndAxle Items/wheelFireworks/Fireworks_Wheel_Anim/Glow");
          DisableGlow(obj);
          break;
          case 7:
          obj = GameObject.Find("/pulley_splorb_items/pulleyFlag/Glow");
          DisableGlow(obj);
          break;
          case 8:
          obj = GameObject.Find("/pulley_splorb_items/pulleyTent/pulleyTent/Glow");
          DisableGlow(obj);
          break;
          case 9:
          obj = GameObject.Find("/pulley_splorb_items/pulleyRepair/Glow");
          DisableGlow(obj);
          break;
          case 10:
          obj = GameObject.Find("/Environment/zone2/Carn_Zone_2/Slip_n_slide1/planeSlide/Glow");
          DisableGlow(obj);
          break;
          case 11:
          obj = GameObject.Find("/Environment/zone2/Carn_Zone_2/FunHouse/planeFunhouse/Glow");
          DisableGlow(obj);
          break;
          case 12:
          obj = GameObject.Find("/Anouncer_stand/planeRamp/Ramp/Glow");
          DisableGlow(obj);
          break;
          case 13:
          obj = GameObject.Find("/Screw_Objects/screwClamp/Glow");
          DisableGlow(obj);
          break;
          case 14:
          obj = GameObject.Find("/Environment/Screw_Object_Broken_Truck_Jack/Broken_Truck_Screw_Object/screwJack/Glow");
          DisableGlow(obj);
          break;
          case 15:
          obj = GameObject.Find("/Screw_Objects/screwValve/screwValve/Glow");
          DisableGlow(obj);
          break;
          case 16:
          obj = GameObject.Find("/Train_broken/Train/trainNote/Glow");
          DisableGlow(obj);
          break;
        }
      }
    }
  }


  private void DisableGlow(GameObject pGlowingObject)
  {
    // Only emission stops; particles already alive fade out over their own lifetime.
    pGlowingObject.particleEmitter.emit = false;
  }
  #endregion
}
