/*
 * Lays chevron paths along splines, removes them, and picks which waypoints in an ordered list the
 * player has reached. SetStartingWaypoint and SetEndingWaypoint read PlayerData's achievements to
 * choose the range. SetPath tags its path so RemoveAllPaths can destroy it.
 * SendFlashPlayerPosition pairs the manager's current range with the player's map coordinates and
 * sends them to Flash.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.ObjectModel;

public static class WaypointUtil
{
	public const int CHEVRONS_PER_WAYPOINT = 5;
	public const string WAYPATH_END_REACHED = "WaypathEndReached";
	
	private const string WAYPATH_TAG = "WaypathTag";
	
	public const string Yellow = "Yellow";
	public const string Green = "Green";
	public const string Blue = "Blue";
	public const string Purple = "Purple";
	public const string Orange = "Orange";
	public const string White = "White";
	
	/// <summary>
	/// Takes the x and z offsets from the map origin and drops the height. Map (10,0,5) and avatar
	/// (13,2,1) give (3,-4).
	/// </summary>
	public static Vector2 GetPlayerMapCoordinates(Vector3 pMapPos, Vector3 pAvatarPos)
	{
		float lXPos = pAvatarPos.x - pMapPos.x;
		float lYPos = pAvatarPos.z - pMapPos.z;
		
		Vector2 lResult = new Vector2( lXPos, lYPos);
		
		return lResult;
	}

	public static void SendFlashPlayerPosition()
	{
		// Any value that cannot be found stays -1, and that -1 is what gets sent.
		int lMapIndex = -1;
		int lStartIndex = -1;
		int lEndIndex = -1;

		// now get starting and ending waypoint indexes
		try
		{
			// A missing WaypointManager object or component throws NullReferenceException here. It
			// is logged, and both indexes stay -1.
			GameObject.Find("/WaypointManager").GetComponent<AbstractWaypointManager>().GetCurrentWaypoint(out lStartIndex, out lEndIndex);	
		}
		catch (NullReferenceException e)
		{
			Debug.LogError("WaypointManger!!!!! " + e.Message);
		}
		
		Vector2 lPlayerPosition = new Vector2(-1.0f, -1.0f);
		
		// First get the current zone
		string lCurrentZone = Application.loadedLevelName;
		// Each known scene picks a map index. Some read live Player and FlashMapCenterPoint
		// positions, and others use fixed coordinates. Unknown scenes send -1 for the map and the
		// position.
		switch (lCurrentZone)
		{
			case "Big_Top_Pulley_Game" :
				lMapIndex = 3;

				Vector3 lCenterPos = new Vector3(-248.7073f, 0.1904144f, 295.3223f);

				Vector3 lPlayerPos = new Vector3(-156.3304f, -0.04000032f, 239.7462f);
				
				lPlayerPosition = GetPlayerMapCoordinates(lCenterPos, lPlayerPos);
				
				break;
			case "Carnival" :
				GameObject lPlayerObject = GameObject.Find("/Player");
				GameObject lCenterObject = GameObject.Find("/FlashMapCenterPoint");
				
				lMapIndex = 2;
				lPlayerPosition = GetPlayerMapCoordinates(lCenterObject.transform.position, lPlayerObject.transform.position);
				break;
			case "Carnival_zone2" :
				lPlayerObject = GameObject.Find("/Player");
				lCenterObject = GameObject.Find("/FlashMapCenterPoint");
				
				lMapIndex = 3;
				lPlayerPosition = GetPlayerMapCoordinates(lCenterObject.transform.position, lPlayerObject.transform.position);
				break;

			case "Clown_Water_Gmae" :
				lMapIndex = 3;

				Vector3 lCenterPos1 = new Vector3(-248.7073f, 0.1904144f, 295.3223f);

				Vector3 lPlayerPos1 = new Vector3(-294.7691f, -0.04000032f, 225.5095f);
				lPlayerPosition = GetPlayerMapCoordinates(lCenterPos1, lPlayerPos1);
				
				break;
				
			case "Cryon" :
				lPlayerObject = GameObject.Find("/Player");
				lCenterObject = GameObject.Find("/FlashMapCenterPoint");
				
				lMapIndex = 1;
				lPlayerPosition = GetPlayerMapCoordinates(lCenterObject.transform.position, lPlayerObject.transform.position);
				break;
				
			case "inside_rocket_ride" :
				lMapIndex = 3;

				Vector3 lCenterPos2 = new Vector3(-248.7073f, 0.1904144f, 295.3223f);

				Vector3 lPlayerPos2 = new Vector3(-248.1323f, -0.04000032f, 294.7294f);
				lPlayerPosition = GetPlayerMapCoordinates(lCenterPos2, lPlayerPos2);
				break;
				
			case "Rc_Car_Game_instance" :
				lMapIndex = 3;

				Vector3 lCenterPos3 = new Vector3(-248.7073f, 0.1904144f, 295.3223f);

				Vector3 lPlayerPos3 = new Vector3(-259.4239f, -0.04000032f, 432.6783f);
				lPlayerPosition = GetPlayerMapCoordinates(lCenterPos3, lPlayerPos3);
				break;
			default :
				lMapIndex = -1;
				lPlayerPosition = new Vector2(-1.0f, -1.0f);
				break;
		}
		
		
		// Sent as five comma-separated values: map index, start index, end index, x, y, for
		// example "2,1,2,3,-4".
		string lData = ""+lMapIndex+","+lStartIndex+","+lEndIndex+","+lPlayerPosition.x+","+lPlayerPosition.y;
		FlashCommUtil.SendToFlash("updateMapWaypoints", lData);
	}
	
	
	// A path whose end trigger plays no clip and writes no achievement.
	public static void SetPath(string pathName, string pathColor)
	{
		SetPath(pathName, pathColor, null, null);
	}
	
	
	public static void SetPath(string pathName, string pathColor, AudioClip pAudio, AchievementResponse pAchievement)
	{
		Spline spline;		GameObject result = new GameObject();
		result.name = "CombinedPath";
		
		spline = new Spline(GameObject.Find(pathName));
		// With 4 spline points, n is 2, chevronTotal is 10 and step is 0.1, so chevrons sit a
		// tenth of the spline parameter apart.
		int n = spline.numPoints - 2;		float chevronTotal = (CHEVRONS_PER_WAYPOINT * n);
		float step = 1 / chevronTotal;
		
		string chevronSource = "Path/Chevron"	+	pathColor;
		
		GameObject chevron;
		ArrayList chevrons = new ArrayList();
		
		Vector3 position;		Vector3 nextPosition;		BoxCollider lTrigger;		WaypointTrigger lWaypointTrigger;
		
		// dt walks the spline parameter from 0 toward 1, and each chevron faces the point one step
		// ahead.
		for (float dt = 0.0f; dt < 1.0f; dt += step)		{
			position = spline.GetPosition(dt);			nextPosition = spline.GetPosition(dt + step);
			
			chevron = UnityEngine.Object.Instantiate(Resources.Load(chevronSource), position, Quaternion.identity) as GameObject;
			chevron.name = "Chevron" + dt;
		
			chevron.layer = 8;
			chevron.transform.LookAt(nextPosition);
			chevron.transform.parent = result.transform;
			
			// Only the chevron whose next step passes 1 gets the box trigger and the
			// WaypointTrigger, so reaching the end of the path fires the end-reached message.
			if (dt+step > 1)
			{
				lTrigger = chevron.AddComponent<BoxCollider>();
				lTrigger.size = new Vector3(0.6f, -0.57f, 1.2f);
				lTrigger.center = new Vector3( 0.0f, 0.0f, 0.5f );
				lTrigger.isTrigger = true;
				lWaypointTrigger = chevron.AddComponent<WaypointTrigger>();
				lWaypointTrigger.SetAudioClip(pAudio, pAchievement);
				chevron.layer = 2;
			}
				chevrons.Add(chevron);	
		}
		
		result.AddComponent("CombineChildren");
		// The tag lets RemoveAllPaths find the path's parent object and destroy it.
		result.tag = WAYPATH_TAG;
	}
	
	
	public static void RemoveAllPaths()
	{
		foreach (GameObject lChevron in GameObject.FindGameObjectsWithTag(WAYPATH_TAG))
			UnityEngine.Object.Destroy(lChevron);
	}
	
	
	/// <summary>
	/// Returns the index of the last achieved waypoint in the unbroken run from the start of the
	/// order. With order A,B,C,D and achievements A,B, the result is 1. If A is not achieved or the
	/// order is empty, the result is 0.
	/// </summary>
	public static int SetStartingWaypoint(ReadOnlyCollection<AchievementResponse> pWaypointOrder)
	{
		int result = 0;
		
		ReadOnlyCollection<AchievementResponse> lAchievementList =  PlayerData.GetAchievementList();
		
		int totalWaypoints = pWaypointOrder.Count;
		for (int i=0; i<totalWaypoints; i++)
		{
			if ( lAchievementList.Contains(pWaypointOrder[i]) )
			{
				result = i;
			}
			else
			{
				break;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Returns the first unachieved waypoint after pStartIndex. With start 1 and order A,B,C,D
	/// where C is unachieved, the loop stops at 2. If every later waypoint is achieved, the result
	/// stays pStartIndex+1, which can equal the order's count.
	/// </summary>
	public static int SetEndingWaypoint(int pStartIndex, ReadOnlyCollection<AchievementResponse> pWaypointOrder)
	{
		int result = pStartIndex+1;
		
		ReadOnlyCollection<AchievementResponse> lAchievementList = PlayerData.GetAchievementList();
		
		int totalWaypoints = pWaypointOrder.Count;
		for (int i=result; i<totalWaypoints; i++)
		{
			if ( !lAchievementList.Contains(pWaypointOrder[i]) )
			{
				result = i;
				break;
			}
		}
		
		return result;
	}
}
