/*
 * Shows the yellow path segments from the last reached zone 1 waypoint to the next one, and moves
 * on when the next waypoint's achievement is completed. Awake builds the waypoint order, gets the
 * start and end indexes from WaypointUtil, draws the path and subscribes to messenger events. A
 * matching achievement_complete moves the end index into the start, fetches a new end and redraws.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using UnityEngine;

public class Zone1WaypointManager : AbstractWaypointManager
{
  #region Public exposed variables

  public AudioClip[] m_Zone1AudioClips;

  #endregion

  #region Private variables

  private int m_WaypointStartIndex;
  private int m_WaypointEndIndex;
  private ReadOnlyCollection<AchievementResponse> m_WaypointOrder;
  private bool m_WaypointGoalCompleted;

  #endregion

  #region Unity callback methods

  void Awake()
  {
    PlayerData.Initialize();
    InitializeVars();
    // SetWaypointOrder must run before the two index calls, which read m_WaypointOrder. Both
    // indexes must be set before DisplayCurrentPath draws from them.
    SetWaypointOrder();
    m_WaypointStartIndex = WaypointUtil.SetStartingWaypoint(m_WaypointOrder);
    m_WaypointEndIndex = WaypointUtil.SetEndingWaypoint(m_WaypointStartIndex, m_WaypointOrder);
    DisplayCurrentPath();
    AddListeners();
  }

  #endregion
  #region Custom methods

  private void InitializeVars()
  {
    m_WaypointGoalCompleted = false;
  }

  private void OnSceneUnload()
  {
    // RemoveListeners also unsubscribes this handler, so a second unload message is not handled.
    RemoveListeners();
  }

  #endregion
  #region Listener methods

  private void AddListeners()
  {
    Messenger.AddListener("WaypathEndReached", OnWaypointReached);
    Messenger<AchievementRequest>.AddListener("achievement_complete", OnAchievementComplete);
    Messenger.AddListener("P429SceneUnload", OnSceneUnload);
  }


  private void RemoveListeners()
  {
    Messenger.RemoveListener("WaypathEndReached", OnWaypointReached);
    Messenger<AchievementRequest>.RemoveListener("achievement_complete", OnAchievementComplete);
    Messenger.RemoveListener("P429SceneUnload", OnSceneUnload);
  }

  #endregion

  #region Inherited methods from AbstractWaypointManager

  protected override void SetWaypointOrder()
  {
    m_WaypointOrder = Zone1WaypointUtil.GetWaypointOrder();
  }


  protected override void DisplayCurrentPath()
  {
    WaypointUtil.RemoveAllPaths();

    // Draws one segment for each order index after the start, up to and including the end, and the
    // switch uses the 1-based position. With start 1 and end 3, i runs 2 and 3, giving cases 3 and
    // 4: Yellow2 with clip 0, then Yellow3 with clip 1.
    for (int i = m_WaypointStartIndex + 1, total = m_WaypointEndIndex + 1; i < total; i++)
    {
      switch (i + 1)
      {
        case 1:
        case 2:
        WaypointUtil.SetPath("/Paths/Yellow1", "Yellow", null, null);
        break;
        case 3:
        // Segments with a clip also pass the achievement at that order position. m_Zone1AudioClips
        // therefore needs at least four entries once case 3, 4, 5 or 7 is reached.
        WaypointUtil.SetPath("/Paths/Yellow2", "Yellow", m_Zone1AudioClips[0], new AchievementResponse(1, 7));
        break;
        case 4:
        WaypointUtil.SetPath("/Paths/Yellow3", "Yellow", m_Zone1AudioClips[1], new AchievementResponse(1, 8));
        break;
        case 5:
        WaypointUtil.SetPath("/Paths/Yellow4", "Yellow", m_Zone1AudioClips[2], new AchievementResponse(1, 9));
        break;
        case 6:
        WaypointUtil.SetPath("/Paths/Yellow5", "Yellow", null, null);
        break;
        case 7:
        WaypointUtil.SetPath("/Paths/Yellow6", "Yellow", m_Zone1AudioClips[3], new AchievementResponse(1, 14));
        break;
        case 8:
        WaypointUtil.SetPath("/Paths/Yellow7", "Yellow", null, null);
        break;
      }
    }
  }


  protected override void IsWaypointComplete()
  {
  }


  protected override void OnWaypointReached()
  {
    Debug.Log("waypoint reached!");
  }


  protected override void OnAchievementComplete(AchievementRequest pAchievement)
  {
    AchievementResponse waypoint;
    try
    {
      // An end index outside the order is caught and replaced by (-1, -1), so the comparison below
      // still runs.
      waypoint = m_WaypointOrder[m_WaypointEndIndex];
    }
    catch (ArgumentOutOfRangeException e)
    {
      Debug.Log("Index out of bounds: " + e.Message);
      waypoint = new AchievementResponse(-1, -1);
    }

    Debug.Log("current Ach: " + waypoint.QuestId + " " + waypoint.Id);
    Debug.Log("completed Ach: " + pAchievement.QuestId + " " + pAchievement.Id);
    Debug.Log("compared: " + waypoint.CompareTo(new AchievementResponse(pAchievement.QuestId, pAchievement.Id)));

    // Only the achievement at the current end index advances the path; completing any other
    // achievement changes nothing here.
    if (waypoint.CompareTo(new AchievementResponse(pAchievement.QuestId, pAchievement.Id)) == 0)
    {
      m_WaypointStartIndex = m_WaypointEndIndex;
      m_WaypointEndIndex = WaypointUtil.SetEndingWaypoint(m_WaypointStartIndex, m_WaypointOrder);
      DisplayCurrentPath();
    }
  }


  public override void GetCurrentWaypoint(out int pStartIndex, out int pEndIndex)
  {
    pStartIndex = m_WaypointStartIndex;
    pEndIndex = m_WaypointEndIndex;
  }

  #endregion
}
