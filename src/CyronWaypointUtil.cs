/*
 * Works out where the player spawns in Cyron from saved achievements. DetermineStartingWaypoint
 * walks the fixed order from GetWaypointOrder and finds the last entry of the leading run the
 * player already holds. SetPlayersSpawnPoint maps that position to a spawn path stored in
 * PlayerData.SpawnLocation. CyronWaypointManager also uses GetWaypointOrder to build its completed
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.ObjectModel;

// STATIC UTILITY FOR CYRON

//===========================================
// CyronWaypointUtil
//===========================================
public static class CyronWaypointUtil
{
	//===========================================
	// SetPlayersSpawnPoint
	//===========================================
	public static void SetPlayersSpawnPoint()
	{
		int startWaypoint = DetermineStartingWaypoint();
		
		Debug.Log("Player's starting point for Cyron will be : " + startWaypoint);
		
		// The result ranges from -1 to 5, so the switch sees 0 to 6. For example, holding the
		// first three entries gives 2, which selects case 3 and White3. A value of 6, meaning all
		// six are held, falls to default, and SpawnLocation keeps its previous value.
		switch ( startWaypoint + 1 )
		{
			// SPAWN AT |PortalsAndSpawns/PlayerStartSpawn|
			case 0:
				PlayerData.SpawnLocation = "/PortalsAndSpawns/PlayerStartSpawn";
				break;
			
			// SPAWN AT |White1/Waypoint01|
			case 1:
				PlayerData.SpawnLocation = "/Paths/White1/Waypoint01";
				break;

			// SPAWN AT |White2/Waypoint01|
			case 2:
				PlayerData.SpawnLocation = "/Paths/White2/Waypoint01";
				break;
				
			// SPAWN AT |White3/Waypoint01|
			case 3:
				PlayerData.SpawnLocation = "/Paths/White3/Waypoint01";
				break;
				
			// SPAWN AT |White4/Waypoint01|
			case 4:
				PlayerData.SpawnLocation = "/Paths/White4/Waypoint01";
				break;

			// SPAWN AT |White5/Waypoint01|
			case 5:
				PlayerData.SpawnLocation = "/Paths/White5/Waypoint01";
				break;
				
			default: 
				break;
		}
	}
	
	//===========================================
	// DetermineStartingWaypoint
	//===========================================
	private static int DetermineStartingWaypoint()
	{
		int i;
		int wayPointCount;
		// Stays -1 when even the first entry is not held.
		int startingWaypoint = -1;
		
		ReadOnlyCollection<AchievementResponse> waypointOrder = GetWaypointOrder();
		ReadOnlyCollection<AchievementResponse> completedWaypoints = PlayerData.GetAchievementList();
		
		wayPointCount = waypointOrder.Count;
		
		for (i = 0; i < wayPointCount; ++i) 
		{
			// Only the unbroken run from the start counts, because the loop stops at the first
			// missing entry; with entries 0, 1 and 3 held it returns 1. Matching depends on how
			// AchievementResponse compares for equality.
			if (completedWaypoints.Contains(waypointOrder[i])) 
			{
				startingWaypoint = i;
			}
			else 
			{
				break;
			}
		}
		
		return startingWaypoint;
	}
	
	//===========================================
	// GetWaypointOrder
	//===========================================
	public static ReadOnlyCollection<AchievementResponse> GetWaypointOrder()
	{		
		List<AchievementResponse> waypointOrder = new List<AchievementResponse>();
		
		// List order is the waypoint order; the manager treats position i as waypoint
		// CYRON_WAYPOINT_ONE + i.
		waypointOrder.Add( new AchievementResponse( 0, 3 ) );
		waypointOrder.Add( new AchievementResponse( 0, 4 ) );
		waypointOrder.Add( new AchievementResponse( 0, 5 ) );
		waypointOrder.Add( new AchievementResponse( 0, 6 ) );
		waypointOrder.Add( new AchievementResponse( 0, 7 ) );
		waypointOrder.Add( new AchievementResponse( 0, 2 ) );
		
		return new ReadOnlyCollection<AchievementResponse>(waypointOrder);
	}
}
