using UnityEngine;
using System.Collections.ObjectModel;

public class PulleyWaypointManager : AbstractWaypointManager
{

    public AudioClip[] m_PulleyAudioClips;

    // this is used to store the current index that should be displayed for the intro
    private int m_WaypointStartIndex;

    // this is the current index of the waypoint that should be displayed as at the end
    private int m_WaypointEndIndex;

    // this is the order the achievements should be gained to progress
    private ReadOnlyCollection<AchievementResponse> m_WaypointOrder;

    private bool m_WaypointGoalCompleted;

    #region Unity Functions

    /// <summary>
    /// Order matters: the waypoint order must be set before the saved indexes are read or the
    /// starting waypoints are worked out.
    /// </summary>
    void Awake()
    {
        // initialize all variables
        PlayerData.Initialize();

        AddListeners();
        InitializeVars();
        SetWaypointOrder();

        // initialize cached waypoint variables
        WaypointData.Initialize();
        WaypointData.GetBothIndexes(out m_WaypointStartIndex, out m_WaypointEndIndex);

        // this is the first time the scene has been loaded
        if (m_WaypointStartIndex == -1)
        {
            m_WaypointStartIndex = WaypointUtil.SetStartingWaypoint(m_WaypointOrder);
            m_WaypointEndIndex = WaypointUtil.SetEndingWaypoint(m_WaypointStartIndex, m_WaypointOrder);
        }

        DisplayCurrentPath();
    }

    private void InitializeVars()
    {
        m_WaypointGoalCompleted = false;
    }
    /// <summary>
    /// Saves the indexes so a reload resumes the same path.
    /// </summary>
    private void OnSceneUnload()
    {
        RemoveListeners();

        WaypointData.SetBothIndexes(m_WaypointStartIndex, m_WaypointEndIndex);
    }

    #endregion

    #region Private Methods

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

    #region Abstract Methods Placeholders

    protected override void SetWaypointOrder()
    {
        m_WaypointOrder = Zone2WaypointUtil.GetWaypointOrder();
    }

    // master method that displays the current wpath
    protected override void DisplayCurrentPath()
    {
        WaypointUtil.RemoveAllPaths();
        // Draws paths after the start index up to and including the end index.
        for (int i = m_WaypointStartIndex + 1, iLen = m_WaypointEndIndex + 1; i < iLen; i++)
        {
            // I'm offsetting index +1 since the icons need to be displayed while crossing 
            switch (i + 1)
            {
                case (int)Zone2WaypointUtil.WpathIndexes.YELLOW1://18:
                    WaypointUtil.SetPath("/Paths/Blue5", "Blue", null, null);
                    break;
                case (int)Zone2WaypointUtil.WpathIndexes.YELLOW2://19:
                    WaypointUtil.SetPath("/Paths/Blue7", "Blue", null, null);
                    break;
                case (int)Zone2WaypointUtil.WpathIndexes.YELLOW3://20:
                    WaypointUtil.SetPath("/Paths/Blue8", "Blue", null, null);
                    break;
                case (int)Zone2WaypointUtil.WpathIndexes.P429://21:
                    WaypointUtil.SetPath("/Paths/Blue9", "Green", null, null);
                    break;
            }
        }
    }


    // this is for the end check
    protected override void IsWaypointComplete()
    {
        // Sets the flag from whether the target achievement for the current end index is already
        // earned.
        if (PlayerData.GetAchievementList().Contains(m_WaypointOrder[m_WaypointEndIndex]))
        {
            m_WaypointGoalCompleted = true;
        }
        else
        {
            m_WaypointGoalCompleted = false;
        }
    }

    protected override void OnWaypointReached()
    {
        Debug.Log("waypoint reached!");
    }

    /// <summary>
    /// Only the achievement at the current end index moves the waypoints forward; any other one is
    /// ignored.
    /// </summary>
    protected override void OnAchievementComplete(AchievementRequest pAchievement)
    {
        // Past the last goal the end index equals the count; (-1,-1) then matches no achievement.
        AchievementResponse respAchieve = m_WaypointEndIndex < m_WaypointOrder.Count ? m_WaypointOrder[m_WaypointEndIndex] : new AchievementResponse(-1, -1);
        Debug.Log("crt ach: " + respAchieve.QuestId + "," + respAchieve.Id);
        Debug.Log("ach: " + pAchievement.QuestId + "," + pAchievement.Id);
        if (respAchieve.CompareTo(new AchievementResponse(pAchievement.QuestId, pAchievement.Id)) == 0)
        {
            // move onto the next stage in the waypoint
            m_WaypointStartIndex = m_WaypointEndIndex;
            m_WaypointEndIndex = WaypointUtil.SetEndingWaypoint(m_WaypointStartIndex, m_WaypointOrder);

            DisplayCurrentPath();
        }
    }

    // this gets the start and end path
    public override void GetCurrentWaypoint(out int pStartIndex, out int pEndIndex)
    {
        pStartIndex = m_WaypointStartIndex;
        pEndIndex = m_WaypointEndIndex;
    }

    #endregion
}
