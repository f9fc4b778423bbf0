/*
 * Holds one achievement as a quest id and id pair that sorts by quest id, then by id, and counts
 * as equal only when both numbers match.
 */
using UnityEngine;
using System;

public class AchievementResponse : IComparable<AchievementResponse>, IEquatable<AchievementResponse>
{
	private int questId;
	private int id;
	
	public AchievementResponse(){
	}
	
	public AchievementResponse(int pQuestId,int pId){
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
	/// Quest id decides first and id only breaks ties, so (2,9) sorts before (3,1), and (3,1)
	/// before (3,4).
	/// </summary>
	public int CompareTo(AchievementResponse pResponse){
		if(pResponse.questId > questId){
			return -1;
		}else if(pResponse.questId < questId){
			return 1;
		}
		if(pResponse.id > id){
			return -1;
		}else if(pResponse.id < id){
			return 1;
		}
		return 0;
	}
	
	public bool Equals(AchievementResponse pResponse){
		if(pResponse.id != id)
			return false;
		if(pResponse.questId == questId)
			return true;
		return false;
	}
	
	public string ToString(){
		return "QuestId:"+ questId + " Id:"+id;
	}
}
