/*
 * Tracks which stretch of an ordered achievement list the player is working toward, and shows the
 * matching coloured path segments. Awake loads the saved start and end indexes, or derives them
 * from the order when the saved start is -1, and then draws the path. On scene unload the indexes
 * are saved back and the subscriptions dropped. Each completed achievement that matches the entry
 * at the end index moves start up to end, asks WaypointUtil for the next end and redraws.
 * SetWaypointOrder must run before the index setup, because both derivations read the order.
 */
using UnityEngine;
using System.Collections.ObjectModel;

public class RcCarWaypointManager : AbstractWaypointManager
{
    public AudioClip[] m_RcCarAudioClips;

    /// <summary>
    /// The start index marks the last reached goal, and the end index marks the goal now being
    /// worked toward.
    /// </summary>
    private int m_WaypointStartIndex;                                        //For serialization, stores waypoint that is not completed yet
    private int m_WaypointEndIndex;                                          //For serialization, stores waypoint that is completed
    private ReadOnlyCollection<AchievementResponse> m_WaypointOrder;         //The list of achievements to complete in order to advance to the end
    private bool m_WaypointGoalCompleted;                                    //When a waypoint goal has been completed

	void Awake()
	{
        PlayerData.Initialize();
        AddListeners();
        InitializeVars();
        SetWaypointOrder();

        WaypointData.Initialize();
        WaypointData.GetBothIndexes(out m_WaypointStartIndex, out m_WaypointEndIndex);

		// A start of -1 means no indexes were saved, so both are derived from the waypoint order.
		if (m_WaypointStartIndex == -1)
		{
			m_WaypointStartIndex = WaypointUtil.SetStartingWaypoint(m_WaypointOrder);
			m_WaypointEndIndex = WaypointUtil.SetEndingWaypoint(m_WaypointStartIndex, m_WaypointOrder);
		}

		DisplayCurrentPath();
	}

	void InitializeVars()
	{
        m_WaypointGoalCompleted = false;
    }

	void OnSceneUnload()
	{
		RemoveListeners();
		// The indexes are written back on unload, so the next load of the scene resumes from the
		// same stretch.
		WaypointData.SetBothIndexes(m_WaypointStartIndex, m_WaypointEndIndex);
	}
	
	void AddListeners()
	{
		Messenger.AddListener("WaypathEndReached", OnWaypointReached);
		Messenger<AchievementRequest>.AddListener("achievement_complete", OnAchievementComplete);
		Messenger.AddListener("P429SceneUnload", OnSceneUnload);
	}
		
	void RemoveListeners()
	{
		Messenger.RemoveListener("WaypathEndReached", OnWaypointReached);
		Messenger<AchievementRequest>.RemoveListener("achievement_complete", OnAchievementComplete);
		Messenger.RemoveListener("P429SceneUnload", OnSceneUnload);
	}

	protected override void SetWaypointOrder()
	{
		m_WaypointOrder = Zone2WaypointUtil.GetWaypointOrder();
	}
	
	protected override void DisplayCurrentPath()
	{
		WaypointUtil.RemoveAllPaths();
        
        // Draws one segment for each position after start, up to and including end. With start 4
        // and end 6, i runs 5 and 6, which gives cases 6 and 7 and draws Orange5 and Orange7.
        for (int i = m_WaypointStartIndex + 1; i < m_WaypointEndIndex + 1; i++)
		{
			// Positions that have no case draw nothing.
			switch(i + 1)
			{
                case (6):
                    WaypointUtil.SetPath("/Paths/Orange5", "Orange", null, null);
                    break;

                case (7):
                    WaypointUtil.SetPath("/Paths/Orange7", "Orange", null, null);
                    break;

                case (8):
                    WaypointUtil.SetPath("/Paths/Orange8", "Orange", null, null);
                    break;

				case (9):
					WaypointUtil.SetPath("/Paths/Orange10", "Purple", null, null);
					break;
				default:
					break;
			}
		}
	}

	protected override void IsWaypointComplete()
	{
		// Sets the flag from whether the player's achievement list already contains the goal at
		// the end index.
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

	protected override void OnAchievementComplete (AchievementRequest pAchievement)
	{
		// Past the last goal the end index equals the count; (-1,-1) then matches no achievement.
		AchievementResponse currentAchievement = m_WaypointEndIndex < m_WaypointOrder.Count ? m_WaypointOrder[m_WaypointEndIndex] : new AchievementResponse(-1, -1);
		
		Debug.Log("curr: " + currentAchievement.QuestId + "," + currentAchievement.Id);
		Debug.Log("scan: " + pAchievement.QuestId + "," + pAchievement.Id);
		
		// Only the exact goal at the end index advances the waypoint. Any other achievement leaves
		// both indexes unchanged.
		if (currentAchievement.CompareTo(new AchievementResponse(pAchievement.QuestId, pAchievement.Id)) == 0)
		{
			m_WaypointStartIndex = m_WaypointEndIndex;
			m_WaypointEndIndex = WaypointUtil.SetEndingWaypoint(m_WaypointStartIndex, m_WaypointOrder);
			
			DisplayCurrentPath();
		}
	}
	
	/// <summary>
	/// Returns the live indexes, which may be ahead of the values last saved.
	/// </summary>
	public override void GetCurrentWaypoint(out int pStartIndex, out int pEndIndex)
	{
		pStartIndex = m_WaypointStartIndex;
		pEndIndex = m_WaypointEndIndex;
	}
}
