using System;
using System.Collections.ObjectModel;
using UnityEngine;

public class WaterShootWaypointManager : AbstractWaypointManager 
{
    #region Private Variables
    
    private int m_WaypointStartIndex;
    private int m_WaypointEndIndex;
    
    private ReadOnlyCollection< AchievementResponse > m_WaypointOrder;
    private bool m_WaypointGoalCompleted;
    
    #endregion
    
    #region Public Variables
    
    public AudioClip[] m_WaterShootAudioClips;
    
    #endregion
    
    #region Initialization
    
    private void Awake()
    {
        PlayerData.Initialize();
        AddListeners();
        
        InitializeVars();
        
        SetWaypointOrder();
        WaypointData.Initialize();
        // A start index of -1 means no saved progress, so the start and end waypoints are worked
        // out from the achievement order.
        WaypointData.GetBothIndexes( out m_WaypointStartIndex, out m_WaypointEndIndex );
        
        if( m_WaypointStartIndex ==- 1 )
        {
            m_WaypointStartIndex = WaypointUtil.SetStartingWaypoint( m_WaypointOrder );
            m_WaypointEndIndex = WaypointUtil.SetEndingWaypoint( m_WaypointStartIndex, m_WaypointOrder );
        }
        
        DisplayCurrentPath();
    }
    
    /**
     * Initializes some member variables.
     */
    private void InitializeVars()
    {
        m_WaypointGoalCompleted = false;
    }
    
    /**
     * Removes listeners and stores progress.
     */
    private void OnSceneUnload()
    {
        RemoveListeners();
        // Progress is saved here so that Awake can restore it on the next load.
        WaypointData.SetBothIndexes(m_WaypointStartIndex,m_WaypointEndIndex);
    }
    
    #endregion
    
    #region Event Messages
    
    /**
     * Adds the listeners for this class.
     */
    private void AddListeners()
    {
        Messenger.AddListener( "WaypathEndReached", this.OnWaypointReached );
        Messenger<AchievementRequest>.AddListener( "achievement_complete", this.OnAchievementComplete );
        Messenger.AddListener( "P429SceneUnload", OnSceneUnload);
    }
    
    /**
     * Removes the listeners for this class.
     */
    private void RemoveListeners()
    {
        Messenger.RemoveListener( "WaypathEndReached", this.OnWaypointReached );
        Messenger<AchievementRequest>.RemoveListener( "achievement_complete", this.OnAchievementComplete );
        Messenger.RemoveListener( "P429SceneUnload", OnSceneUnload);
    }
    
    #endregion
    
    #region AbstractWaypointManager Overrides
    
    /**
     * Sets the order of the quests.
     */
    protected override void SetWaypointOrder()
    {
        m_WaypointOrder = Zone2WaypointUtil.GetWaypointOrder();
    }
    
    /**
     * Displays the appropriate paths BETWEEN the start and end index. Which should not include the start or end
     * points.
     */
    protected override void DisplayCurrentPath()
    {
        // Remove the current path
        WaypointUtil.RemoveAllPaths();
        
        // The loop runs from start+1 through end inclusive, because j is end+1. Example: with
        // start 10 and end 12, i is 11 and 12, which show the paths for cases 12 and 13.
        for(int i = m_WaypointStartIndex + 1, j = m_WaypointEndIndex + 1; i < j; i++ )
        {
            // Cases use i + 1, so waypoint index 11 maps to case 12 and the Purple5 path; indexes
            // outside 11 to 14 show no path.
            switch( i + 1 )
            {
                case 12:
                    WaypointUtil.SetPath( "/Paths/Purple5", "Purple", null, null);
                    break;
                    
                case 13:
                    WaypointUtil.SetPath( "/Paths/Purple7", "Purple", null, null);
                    break;
                    
                case 14:
                    WaypointUtil.SetPath( "/Paths/Purple8", "Purple", null, null);
                    break;
                    
                case 15:
                    WaypointUtil.SetPath( "/Paths/Purple9", "Blue", null, null);
                    break;
            }
        }
    }
    
    /**
     * Determines if the end waypoint has been reached.
     */
    protected override void IsWaypointComplete()
    {
        if( PlayerData.GetAchievementList().Contains( m_WaypointOrder[ m_WaypointEndIndex ] ) )
        {
            m_WaypointGoalCompleted = true;
        }
        else
        {
            m_WaypointGoalCompleted = false;
        }
    }
    
    /**
     * Fired when the waypoint has been reached.
     */
    protected override void OnWaypointReached()
    {
        Debug.Log( "waypoint reached!" );
    }
    
    /**
     * Determines what happens when the player has completed a waypoint.
     */
    protected override void OnAchievementComplete( AchievementRequest pAchievement )
    {
        // Past the last goal the end index equals the count; (-1,-1) then matches no achievement.
        AchievementResponse currentAchkey = m_WaypointEndIndex < m_WaypointOrder.Count ? m_WaypointOrder[ m_WaypointEndIndex ] : new AchievementResponse( -1, -1 );
        Debug.Log( "crt ach: " + currentAchkey.QuestId + "," + currentAchkey.Id );
        Debug.Log( "ach: " + pAchievement.QuestId + "," + pAchievement.Id );
        
        // Only completing the current end goal moves the path forward; other achievements leave it
        // as it is.
        if( currentAchkey.CompareTo( new AchievementResponse( pAchievement.QuestId, pAchievement.Id ) ) == 0 )
        {
            // The goal just reached becomes the new start, and the next goal is looked up from the
            // order.
            m_WaypointStartIndex = m_WaypointEndIndex;
            m_WaypointEndIndex = WaypointUtil.SetEndingWaypoint( m_WaypointStartIndex, m_WaypointOrder );
            DisplayCurrentPath();
        }
    }
    
    #endregion
    
    #region Public Methods
    
    /**
     * Returns what the current start and end indices are.
     */
    public override void GetCurrentWaypoint( out int pStartIndex, out int pEndIndex )
    {
        pStartIndex = m_WaypointStartIndex;
        pEndIndex = m_WaypointEndIndex;
    }
    
    #endregion
}
