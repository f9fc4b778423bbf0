using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementListResponse
{
	private List<AchievementResponse>		achievementList;
	
	public AchievementListResponse()
	{
	}
	
	public List<AchievementResponse> AchievementList{
		get{ return achievementList;}
	set{ achievementList = value;}
	}
	
	/**
	 * Convert a hashtable received from the server into a sorted list of achievements
	 * 
	 * @param		pHashtable			The hashtable received from the server	*/
	public void ConvertHashtableToAchieveList(Hashtable pHashtable ){
		AchievementResponse response;
		ArrayList entryValue = new ArrayList();
		//create the new achievement list
		achievementList = new List<AchievementResponse>();
		//build the collection
		string currentItem;
		int index; int iLen;
		//Go through the whole hash
		IDictionaryEnumerator enumer = pHashtable.GetEnumerator();
		// If several keys are named "achievements", the last one enumerated wins. With no such
		// key, entryValue stays empty and the list is left empty.
		while( enumer.MoveNext() ) {
			//find the indexer field
			DictionaryEntry entry = (DictionaryEntry)enumer.Current;
			if(entry.Key.ToString() == "achievements"){
			   //cast the value as an array list
				entryValue = entry.Value as ArrayList;
			}
		}
		iLen = entryValue.Count;
		if( iLen > 0){
			
			Debug.Log("achievementList " + entryValue.ToString());
			for(int i = 0; i < entryValue.Count; i++){
				currentItem = entryValue[i] as string;
				// Each entry is expected as "questId-id". For example, "12-3" gives QuestId 12 and
				// Id 3. A missing '-' or non-numeric part throws here.
				index = currentItem.IndexOf("-");
				Debug.Log(currentItem);
				response = new AchievementResponse();
				Debug.Log(currentItem.Substring(0,index));
				Debug.Log(currentItem.Substring(index+1));
				response.QuestId = int.Parse(currentItem.Substring(0,index));
				response.Id = int.Parse(currentItem.Substring(index+1));
				achievementList.Add(response);
			}
			// This orders the list by QuestId, then Id, using AchievementResponse.CompareTo.
			achievementList.Sort();
		}
	}
}
