/*
 * Holds the fixed zone 1 waypoint order of quest 1 achievements and uses it to choose where the
 * player spawns. The start index is the last position of the unbroken run of held achievements at
 * the front of the order. SetPlayersSpawnPoint maps that index to the first waypoint of the
 * matching yellow path.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public static class Zone1WaypointUtil
{
  #region Public methods

  static public void SetPlayersSpawnPoint()
  {
    int index = DetermineStartingWaypoint();

    Debug.Log("Player's starting point for zone1 will be : " + index);

    // Indexes 0 to 6 map to Yellow1 to Yellow7. Index 7, reached when all eight achievements are
    // held, has no case and leaves SpawnLocation as it was.
    switch (index + 1)
    {
      case 1:
      PlayerData.SpawnLocation = "/Paths/Yellow1/Waypoint01";
      break;
      case 2:
      PlayerData.SpawnLocation = "/Paths/Yellow2/Waypoint01";
      break;
      case 3:
      PlayerData.SpawnLocation = "/Paths/Yellow3/Waypoint01";
      break;
      case 4:
      PlayerData.SpawnLocation = "/Paths/Yellow4/Waypoint01";
      break;
      case 5:
      PlayerData.SpawnLocation = "/Paths/Yellow5/Waypoint01";
      break;
      case 6:
      PlayerData.SpawnLocation = "/Paths/Yellow6/Waypoint01";
      break;
      case 7:
      PlayerData.SpawnLocation = "/Paths/Yellow7/Waypoint01";
      break;
    }
  }

  #endregion
  #region Private methods

  static private int DetermineStartingWaypoint()
  {
    int i, total, index;

    ReadOnlyCollection<AchievementResponse> waypoints = GetWaypointOrder();
    ReadOnlyCollection<AchievementResponse> achievements = PlayerData.GetAchievementList();

    total = waypoints.Count;
    index = 0;
    // The loop stops at the first missing achievement, so later ones do not count: holding (1,1),
    // (1,4) and (1,8) gives index 1. Holding none also gives 0.
    for (i = index; i < total; i++)
    {
      if (achievements.Contains(waypoints[i]))
      {
        index = i;
      }
      else
        break;
    }

    return index;
  }


  static public ReadOnlyCollection<AchievementResponse> GetWaypointOrder()
  {
    // A new list is built on every call, so no caller shares another's copy.
    IList<AchievementResponse> waypointOrder = new List<AchievementResponse>();

    waypointOrder.Add(new AchievementResponse(1, 1));
    waypointOrder.Add(new AchievementResponse(1, 4));
    waypointOrder.Add(new AchievementResponse(1, 7));
    waypointOrder.Add(new AchievementResponse(1, 8));
    waypointOrder.Add(new AchievementResponse(1, 9));
    waypointOrder.Add(new AchievementResponse(1, 6));
    waypointOrder.Add(new AchievementResponse(1, 14));
    waypointOrder.Add(new AchievementResponse(1, 15));

    return new ReadOnlyCollection<AchievementResponse>(waypointOrder);
  }

  #endregion
}
