/*
 * Tracks the player's place along the zone's achievement-ordered waypoint list and draws the guide
 * paths for it. Awake loads the saved start and end indexes, or computes them from the order when
 * none are saved, and OnSceneUnload saves them back. When an achievement matching the end waypoint
 * arrives, the end becomes the new start, a new end is computed and the paths are redrawn. Inside
 * the rocket level, a separate station counter steps through station paths as stations report
 * completion in order.
 */
using System;
using System.Collections.ObjectModel;
using UnityEngine;

public class RocketRideWaypointManager : AbstractWaypointManager
{
    //***************************************
    //Private Fields
    //***************************************
    private int m_WaypointStartIndex;
    private int m_WaypointEndIndex;
    /// <summary>
    /// Station counter for the rocket level; only OnStationComplete advances it, and it wraps back
    /// to LEVER after the final station path is drawn.
    /// </summary>
    private int m_RocketRideWaypointIndex;
    private ReadOnlyCollection<AchievementResponse> m_WaypointOrder;
    /// <summary>
    /// True when the achievement list contains the end waypoint's achievement, as decided in
    /// IsWaypointComplete.
    /// </summary>
    private bool m_WaypointGoalCompleted;

    //***************************************
    //Private Methods
    //***************************************
    /// <summary> 
    /// Awake method. Similar to Start. 
    /// Sets the start and end way points. 
    /// </summary> 
    private void Awake()
    {
        // Order matters: the player and waypoint data are initialized before their lists and saved
        // indexes are read, and the order is set before it may be needed to compute indexes.
        PlayerData.Initialize();
        InitializeVars();
        SetWaypointOrder();
        WaypointData.Initialize();
        WaypointData.GetBothIndexes(out m_WaypointStartIndex, out m_WaypointEndIndex);

        // -1 means no indexes were saved, so the start is derived from the order and the end from
        // that start.
        if (m_WaypointStartIndex == -1)
        {
            m_WaypointStartIndex = WaypointUtil.SetStartingWaypoint(m_WaypointOrder);
            m_WaypointEndIndex = WaypointUtil.SetEndingWaypoint(m_WaypointStartIndex, m_WaypointOrder);
        }

        DisplayCurrentPath();
        AddListeners();
    }

    private void InitializeVars()
    {
        m_WaypointGoalCompleted = false;
        m_RocketRideWaypointIndex = 0;
    }

    private void OnSceneUnload()
    {
        RemoveListeners();
        // Saves the current pair, so the next Awake resumes from it instead of recomputing it.
        WaypointData.SetBothIndexes(m_WaypointStartIndex, m_WaypointEndIndex);
    }

    private void AddListeners()
    {
        Messenger.AddListener("WaypathEndReached", OnWaypointReached);
        Messenger<AchievementRequest>.AddListener("achievement_complete", OnAchievementComplete);
        Messenger<int>.AddListener("RocketRideStationComplete", OnStationComplete);
        Messenger.AddListener("P429SceneUnload", OnSceneUnload);
    }

    private void RemoveListeners()
    {
        Messenger.RemoveListener("WaypathEndReached", OnWaypointReached);
        Messenger<AchievementRequest>.RemoveListener("achievement_complete", OnAchievementComplete);
        Messenger<int>.RemoveListener("RocketRideStationComplete", OnStationComplete);
        Messenger.RemoveListener("P429SceneUnload", OnSceneUnload);
    }

    /// <summary> 
    /// Set the way the waypoints are followed. 
    /// </summary> 
    protected override void SetWaypointOrder()
    {
        m_WaypointOrder = Zone2WaypointUtil.GetWaypointOrder();
    }

    /// <summary> 
    /// Removes all the paths associated with this mini game. 
    /// Then Displays the path to the player 
    /// </summary> 
    protected override void DisplayCurrentPath()
    {
        WaypointUtil.RemoveAllPaths();
        // Walks the waypoints after the start up to and including the end, switching on the index
        // plus 2; with start 2 and end 4, i takes 3 and 4, and the cases tested are 4 and 5.
        int i = m_WaypointStartIndex + 1;
        int end = m_WaypointEndIndex + 1;
        Debug.LogWarning("DisplayCurrentPath: " + i);

        for (; i < end; i++)
        {
            switch (i + 1)
            {
                case (int)Waypoints.LITTLERED:
                    WaypointUtil.SetPath("/Paths/White3", "White");
                    break;
                case (int)Waypoints.GEM_MINE:
                    WaypointUtil.SetPath("/Paths/White4", "Orange");
                    break;
                case (int)Waypoints.ROCKET_TAKEOFF:
                    // The station paths clear all paths themselves, so any path drawn earlier in
                    // this loop is removed.
                    DisplayPathToRocketCompletion();
                    break;
                case (int)Waypoints.ROCKET_CURRENT_LEVEL:
                    WaypointUtil.SetPath("/Paths/White12", "White");
                    break;
            }
        }
    }

    /// <summary> 
    /// Determines whether the current waypoint has been completed or not. 
    /// Uses the current achievement list, and the current waypoint. 
    /// </summary> 
    protected override void IsWaypointComplete()
    {
        // Checks the index before it is used; an end index past the list counts as not complete.
        if (m_WaypointEndIndex >= m_WaypointOrder.Count)
        {
            m_WaypointGoalCompleted = false;
            return;
        }

        if (PlayerData.GetAchievementList().Contains(m_WaypointOrder[m_WaypointEndIndex]))
        {
            m_WaypointGoalCompleted = true;
            return;
        }

        m_WaypointGoalCompleted = false;
    }

    protected override void OnWaypointReached()
    {
        Debug.Log("waypoint reached!");
    }

    /// <summary> 
    /// Event listener when an achievement is complete. 
    /// </summary> 
    protected override void OnAchievementComplete(AchievementRequest pAchievement)
    {
        AchievementResponse waypointAchievement;

        try
        {
            // An end index past the list throws here and is replaced by a (-1, -1) response, which
            // is then compared like any other.
            waypointAchievement = m_WaypointOrder[m_WaypointEndIndex];
        }
        catch (ArgumentOutOfRangeException aoore)
        {
            Debug.Log("Index out of bounds: " + aoore.Message);
            waypointAchievement = new AchievementResponse(-1, -1);
        }

        Debug.Log("crt ach: " + waypointAchievement.QuestId + "," + waypointAchievement.Id);
        Debug.Log("ach: " + pAchievement.QuestId + "," + pAchievement.Id);

        if (waypointAchievement.CompareTo(new AchievementResponse(pAchievement.QuestId, pAchievement.Id)) == 0)
        {
            // The reached waypoint becomes the new start, and SetEndingWaypoint picks the next
            // target from it.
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

    private void OnStationComplete(int pStationId)
    {
        // Stations count only while the end index is 26, and only in order; with the counter at 0,
        // station 0 moves it to 1 and redraws, while station 2 at that point is ignored.
        if (m_WaypointEndIndex == 26)
        {
            if (pStationId == m_RocketRideWaypointIndex)
            {
                m_RocketRideWaypointIndex++;
                DisplayPathToRocketCompletion();
            }
        }
    }

    private void DisplayPathToRocketCompletion()
    {
        // Clears every path first, so only the path for the current station counter stays visible.
        WaypointUtil.RemoveAllPaths();

        switch (m_RocketRideWaypointIndex)
        {
            case (int)RocketLevelWaypoints.LEVER:
                WaypointUtil.SetPath("/Paths/White5", "White");
                break;
            case (int)RocketLevelWaypoints.INCLINE:
                WaypointUtil.SetPath("/Paths/White6", "White");
                break;
            case (int)RocketLevelWaypoints.SCREW:
                WaypointUtil.SetPath("/Paths/White7", "White");
                break;
            case (int)RocketLevelWaypoints.WHEELAXLE:
                WaypointUtil.SetPath("/Paths/White8", "White");
                break;
            case (int)RocketLevelWaypoints.PULLEY:
                WaypointUtil.SetPath("/Paths/White9", "White");
                break;
            case (int)RocketLevelWaypoints.END:
                WaypointUtil.SetPath("/Paths/White10", "White");
                break;
            case (int)RocketLevelWaypoints.STATION_WAYPOINTS:
                WaypointUtil.SetPath("/Paths/White11", "White");
                // After the last station path is drawn, the counter resets, so the next accepted
                // station id is LEVER's again.
                m_RocketRideWaypointIndex = (int)RocketLevelWaypoints.LEVER;
                break;
        }
    }
}
