using UnityEngine;
using System.Collections;

/**
 * Represents an achievement being worked towards by the player.
 * Converts itself to a hashtable for sending to the server.
 */
public class AchievementRequest
{
	/// <summary>
	/// Both fields are plain ints and default to 0 when the parameterless constructor is used.
	/// </summary>
	private int questId;
	private int id;

	public AchievementRequest()
	{
	}

	public AchievementRequest(int pQuestId, int pId )
	{
		questId = pQuestId;
		id = pId;
	}
	
	public int Id{
		get{ return id;}
		set{ id = value;}
	}
	
	public int QuestId{
		get{ return questId;}
		set{ questId = value;}
	}
	
	/// <summary>
	/// The keys "id" and "questId" form the shape sent to the server.
	/// </summary>
	public Hashtable ConvertToHashtable(){
		Hashtable returnTable = new Hashtable();
		returnTable.Add("id",id);
		returnTable.Add("questId",questId);
		return returnTable;
	}
	
	public string ToString(){
		return "QuestId:"+ questId + " id:"+id;
	}
}
