using UnityEngine;
using System.Collections.Generic;
using System.Collections.ObjectModel; 

public static class Zone2WaypointUtil
{
    /// <summary>
    /// Pulley path segments, matched against a waypoint order index plus one: the three pulley
    /// goals (4, 1), (4, 4) and (4, 2) at indexes 17 to 19, then (2, 16) at index 20.
    /// </summary>
    public enum WpathIndexes
    {
        YELLOW1 = 18,
        YELLOW2 = 19,
        YELLOW3 = 20,
        P429 = 21
    }

    public static void SetPlayersSpawnPoint()
    {
		
		int startingWayPointIndex = DetermineStartingWaypoint();
		Debug.Log("Player's starting point for zone2 will be : " + startingWayPointIndex);
		
		/*	
			- 27 possible navigation points
			- index 0 - base case, player starts wherever root PC is
		
		*/
		switch(startingWayPointIndex + 1)
		{
        case 1: // base case - player hasn't unlocked anything yet
        case 27: // whole chain done - no path left to start on
            PlayerData.SpawnLocation = string.Empty;  // when empty, PC will revert to root PC
		    break;
        case 2: //URGENT_ALIENS - Waypoint02 (for PC movement)
            PlayerData.SpawnLocation = "/Paths/Orange1/Waypoint02";
            break;	
        case 3: //CULTURE_OF_ALIENS - Waypoint1 (for PC movement)
            PlayerData.SpawnLocation ="/Paths/Orange2/Waypoint1";		
            break;
        case 4: // CYRON's Workshop - Waypoint01 (for PC movement)
            PlayerData.SpawnLocation ="/Paths/Orange3/Waypoint01";
    		break;
        // Several consecutive indices share one waypoint, so finishing any of these achievements
        // starts the player at the same path point.
        case 5: //(Telespool Emporium) COMMUNITY_OF_ALIENS
        case 6: //(Hall of Records) CULTURE_OF_ALIENS
        case 7: //(Archery Range) BIG_PREY
            PlayerData.SpawnLocation ="/Paths/Orange4/Waypoint1";
          	break;
		
        case 8: //TECHNOLOGY_OF_ALIENS - Waypoint1 (for PC movement)
            PlayerData.SpawnLocation ="/Paths/Purple1/Waypoint1";
            break;
        case 9: //TENDRIL_MANAGEMENT - Waypoint01 (for PC movement)
            PlayerData.SpawnLocation ="/Paths/Purple2/Waypoint01";
            break;
        case 10: //Waystation TURTLE_FOOD-Waypoint01 (for PC movement)
            PlayerData.SpawnLocation ="/Paths/Purple3/Waypoint01";
            break;	
        case 11: //BELLIGERENT_PLANTS (Arcade) 
        case 12: //BRITTLE_BULBS (Stroll) 
        case 13: //DINNER_WITH_GLINERT (Frickullator) 
          	PlayerData.SpawnLocation ="/Paths/Purple4/Waypoint01";
          	break;	
        //***************Blue Path******************************	    		
        case 14: //Waystation LIGHT_BULB_PROBLEMS-Waypoint01 (for PC movement)
            PlayerData.SpawnLocation ="/Paths/Blue1/Waypoint01";
            break;	
        case 15: //CHEMISTRY_OFALIENS-Waypoint02 (for PC movement)
            PlayerData.SpawnLocation ="/Paths/Blue2/Waypoint02";
            break;
        case 16: //CONVERTING_WATER-Waypoint01 (for PC movement)
            PlayerData.SpawnLocation ="/Paths/Blue3/Waypoint01";
            break;
        case 17: // BATTLE_WITH_CYRON (Telespool Emporium)
        case 18: //MOVING_XEMPRA (The Sunken Island)
        case 19: //COOKING_WITH_GLYNERT (Archery Range)
            PlayerData.SpawnLocation ="/Paths/Blue4/Waypoint01";
            break;	
        //***************Green Path******************************	    	    		
        case 20: //TENDERIZING_TENTACLE (Waystation)
            PlayerData.SpawnLocation ="/Paths/Green1/Waypoint01";
            break;	
        case 21: //ORGANIC_WOOD (Bonsai & Roads)
            PlayerData.SpawnLocation ="/Paths/Green2/Waypoint01";
            break;	
        case 22: //THINKING_PLANTS (Hall of Records)
            PlayerData.SpawnLocation ="/Paths/Green3/Waypoint1";
            break;	
        case 23: //PULLING_APART_THE_PIECES (The Sunken Island)
            PlayerData.SpawnLocation ="/Paths/Green4/Waypoint01";
            break;	
        case 24: //THE_ENDLESS_HALLWAY (Evil Chamber)
            PlayerData.SpawnLocation ="/Paths/Green5/Waypoint01";
            break;	
        case 25: //battleWithCervix (Valve)
            PlayerData.SpawnLocation ="/Paths/Green6/Waypoint01";
            break;	
        case 26:
            PlayerData.SpawnLocation ="/Paths/White2/Waypoint01";
            break;	
    
		}
    }

    private static int DetermineStartingWaypoint()
    {
		// The player's achievements are compared against a fixed ordered chain, and the start
		// point is the last link of the unbroken prefix that the player already holds.
		ReadOnlyCollection<AchievementResponse> wayPointOrder = Zone2WaypointUtil.GetWaypointOrder();
		ReadOnlyCollection<AchievementResponse> playerAchievements = PlayerData.GetAchievementList();

		int startingIndex = 0;
		int totalNumOfWaysPoints = wayPointOrder.Count;
        int i = startingIndex;
        
        // The loop stops at the first missing achievement, so an achievement held further along
        // the chain never moves the start point past a gap.
        for(; i < totalNumOfWaysPoints; ++i)
        {
            if(playerAchievements.Contains(wayPointOrder[i]))
            {
              	
                // Example: if the player holds entries 0, 1 and 2 but not 3, the loop stops at 3
                // and the method returns 2. If entry 0 is missing, the method returns 0, the same
                // as holding only entry 0.
                startingIndex = i;
            }
            else
            {
                Debug.LogWarning("doesn't contain " + wayPointOrder[i].ToString() );
                 
                break;    
            }
        }

		// The result ranges from 0 to one less than the length of the order list, which is 27
		// entries, so at most 26.
		return startingIndex;
    }
    
    
	/// <summary>
	/// The position of each entry in this list is its waypoint index, and SetPlayersSpawnPoint
	/// switches on index + 1. Inserting, removing or reordering entries shifts every later spawn
	/// location.
	/// </summary>
	public static ReadOnlyCollection<AchievementResponse> GetWaypointOrder()
	{
		List<AchievementResponse> list = new List<AchievementResponse>();
		// This list is read through Contains on the player's list, so finding a match depends on
		// how AchievementResponse compares for equality.
		list.Add(new AchievementResponse(2, 1));
		list.Add(new AchievementResponse(6, 6));
		list.Add(new AchievementResponse(2, 11));
		list.Add(new AchievementResponse(2, 12));
		list.Add(new AchievementResponse(2, 10));
		list.Add(new AchievementResponse(3, 1));
		list.Add(new AchievementResponse(3, 6));
		list.Add(new AchievementResponse(3, 3));
		list.Add(new AchievementResponse(2, 14));
		list.Add(new AchievementResponse(2, 13));
		list.Add(new AchievementResponse(2, 15));
		list.Add(new AchievementResponse(5, 1));
		list.Add(new AchievementResponse(5, 6));
		list.Add(new AchievementResponse(5, 7));
		list.Add(new AchievementResponse(2, 7));
		list.Add(new AchievementResponse(2, 9));
		list.Add(new AchievementResponse(2, 8));
		list.Add(new AchievementResponse(4, 1));
		list.Add(new AchievementResponse(4, 4));
		list.Add(new AchievementResponse(4, 2));
		list.Add(new AchievementResponse(2, 16));
		list.Add(new AchievementResponse(2, 3));
		list.Add(new AchievementResponse(2, 6));
		list.Add(new AchievementResponse(2, 4));
		list.Add(new AchievementResponse(2, 5));
		list.Add(new AchievementResponse(2, 17));
		list.Add(new AchievementResponse(6, 7));

		return new ReadOnlyCollection<AchievementResponse>(list);
	}

}
