/*
 * Guides the player along zone 2's coloured path segments from the last reached waypoint to the
 * next, advancing when the next waypoint's achievement is completed. Awake restores the start and
 * end indexes kept in WaypointData, or derives them from the zone 2 order when none are stored. It
 * then draws the path and subscribes to messenger events. On scene unload it unsubscribes and
 * writes the current indexes back, so a later Awake resumes from them.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using UnityEngine;

public class Zone2WaypointManager : AbstractWaypointManager
{
  #region Public exposed variables

  public AudioClip[] m_Zone2AudioClips;

  #endregion

  #region Private variables

  private int m_WaypointStartIndex;
  private int m_WaypointEndIndex;
  private ReadOnlyCollection<AchievementResponse> m_WaypointOrder;

  #endregion

  #region Unity callback methods

  void Awake()
  {
    PlayerData.Initialize();
    // The order must be set before the fallback index calls below, which read it.
    SetWaypointOrder();
    WaypointData.Initialize();
    WaypointData.GetBothIndexes(out m_WaypointStartIndex, out m_WaypointEndIndex);

    // A start index of -1 marks that no indexes were stored. Otherwise the stored pair is used as
    // it is.
    if (m_WaypointStartIndex == -1)
    {
      m_WaypointStartIndex = WaypointUtil.SetStartingWaypoint(m_WaypointOrder);
      m_WaypointEndIndex = WaypointUtil.SetEndingWaypoint(m_WaypointStartIndex, m_WaypointOrder);
    }

    DisplayCurrentPath();
    AddListeners();
  }

  #endregion
  #region Custom methods

  private void OnSceneUnload()
  {
    RemoveListeners();
    // Writing the indexes here lets the next Awake skip the recomputation above.
    WaypointData.SetBothIndexes(m_WaypointStartIndex, m_WaypointEndIndex);
  }

  #endregion
  #region Listeners methods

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
    m_WaypointOrder = Zone2WaypointUtil.GetWaypointOrder();
  }


  protected override void DisplayCurrentPath()
  {
    WaypointUtil.RemoveAllPaths();

    // Each order position from start + 1 to end gets its segment, keyed by its 1-based position.
    // With start 4 and end 8, cases 6, 7, 8 and 9 run: Orange4 is set three times, then Purple1
    // with clip 10 and achievement (2,14).
    for (int i = m_WaypointStartIndex + 1, total = m_WaypointEndIndex + 1; i < total; i++)
    {
      // Several positions share one path (6 to 8, 12 to 14, 18 to 20). Clip indexes do not follow
      // path order: orange uses 0 to 2, green 3 to 6, blue 7 to 9 and purple 10 to 12.
      // m_Zone2AudioClips therefore needs at least 13 entries once purple is reached.
      switch (i + 1)
      {
        case 1:
        case 2:
        WaypointUtil.SetPath("/Paths/White1", "White", null, null);
        break;
        case 3:
        WaypointUtil.SetPath("/Paths/Orange1", "Orange", m_Zone2AudioClips[0], new AchievementResponse(2, 11));
        break;
        case 4:
        WaypointUtil.SetPath("/Paths/Orange2", "Orange", m_Zone2AudioClips[1], new AchievementResponse(2, 12));
        break;
        case 5:
        WaypointUtil.SetPath("/Paths/Orange3", "Orange", m_Zone2AudioClips[2], new AchievementResponse(2, 10));
        break;
        case 6:
        case 7:
        case 8:
        WaypointUtil.SetPath("/Paths/Orange4", "Orange", null, null);
        break;
        case 9:
        WaypointUtil.SetPath("/Paths/Purple1", "Purple", m_Zone2AudioClips[10], new AchievementResponse(2, 14));
        break;
        case 10:
        WaypointUtil.SetPath("/Paths/Purple2", "Purple", m_Zone2AudioClips[11], new AchievementResponse(2, 13));
        break;
        case 11:
        WaypointUtil.SetPath("/Paths/Purple3", "Purple", m_Zone2AudioClips[12], new AchievementResponse(2, 15));
        break;
        case 12:
        case 13:
        case 14:
        WaypointUtil.SetPath("/Paths/Purple4", "Purple", null, null);
        break;
        case 15:
        WaypointUtil.SetPath("/Paths/Blue1", "Blue", m_Zone2AudioClips[7], new AchievementResponse(2, 7));
        break;
        case 16:
        WaypointUtil.SetPath("/Paths/Blue2", "Blue", m_Zone2AudioClips[8], new AchievementResponse(2, 9));
        break;
        case 17:
        WaypointUtil.SetPath("/Paths/Blue3", "Blue", m_Zone2AudioClips[9], new AchievementResponse(2, 8));
        break;
        case 18:
        case 19:
        case 20:
        WaypointUtil.SetPath("/Paths/Blue4", "Blue", null, null);
        break;
        case 21:
        WaypointUtil.SetPath("/Paths/Green1", "Green", null, null);
        break;
        case 22:
        WaypointUtil.SetPath("/Paths/Green2", "Green", m_Zone2AudioClips[3], new AchievementResponse(2, 3));
        break;
        case 23:
        WaypointUtil.SetPath("/Paths/Green3", "Green", m_Zone2AudioClips[4], new AchievementResponse(2, 6));
        break;
        case 
        24:
        WaypointUtil.SetPath("/Paths/Green4", "Green", m_Zone2AudioClips[5], new AchievementResponse(2, 4));
        break;
        case 25:
        WaypointUtil.SetPath("/Paths/Green5", "Green", m_Zone2AudioClips[6], new AchievementResponse(2, 5));
        break;
        case 26:
        WaypointUtil.SetPath("/Paths/Green6", "Green", null, null);
        break;
        case 27:
        WaypointUtil.SetPath("/Paths/White2", "White", null, null);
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
      // An end index outside the order is logged with its value and replaced by (-1, -1), so the
      // comparison still runs.
      waypoint = m_WaypointOrder[m_WaypointEndIndex];
    }
    catch (ArgumentOutOfRangeException e)
    {
      Debug.LogWarning("Index out of bounds: " + m_WaypointEndIndex + ":" + e.Message);
      waypoint = new AchievementResponse(-1, -1);
    }

    Debug.Log("scan: " + pAchievement.QuestId + ":" + pAchievement.Id);
    Debug.Log("curr: " + waypoint.QuestId + ":" + waypoint.Id);

    // Only the achievement at the current end index moves the path forward. The advanced indexes
    // stay in memory until OnSceneUnload stores them.
    if (waypoint.CompareTo(new AchievementResponse(pAchievement.QuestId, pAchievement.Id)) == 0)
    {
      m_WaypointStartIndex = m_WaypointEndIndex;
      m_WaypointEndIndex = WaypointUtil.SetEndingWaypoint(m_WaypointStartIndex, m_WaypointOrder);
      DisplayCurrentPath();
    }
  }


  public override void GetCurrentWaypoint(out int pStartIndex, out int pEndIndex)
  {
    // Gives out the pair this component holds in memory, the same pair OnSceneUnload saves.
    pStartIndex = m_WaypointStartIndex;
    pEndIndex = m_WaypointEndIndex;
  }

  #endregion
}
