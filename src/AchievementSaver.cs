using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementSaver : MonoBehaviour 
{
	/// <summary>
	/// This is both the per-request timeout and the pause before a retry, in seconds.
	/// </summary>
	const float SAVE_DURATION = 30f;
	
	static GameObject m_Container;
	static AchievementSaver m_Saver;
	static WWW m_WWW;
	
	static List<AchievementRequest> m_AchievementList;
	static int m_RetryCount;
	
	/// <summary>
	/// This creates one persistent saver. Later calls return the same instance and keep its pending
	/// queue.
	/// </summary>
	public static AchievementSaver Initialize(){
		
		if(m_Container != null)
			return m_Saver;
		
		m_Container = new GameObject("AchievementSaver");
		m_Saver = m_Container.AddComponent<AchievementSaver>();
		m_RetryCount = 0;
		
		m_AchievementList = new List<AchievementRequest>();
		m_WWW = null;
		
		DontDestroyOnLoad(m_Container);
		
		return m_Saver;
	}
	
	/// <summary>
	/// Achievements are queued and the completion event fires at once, whether or not the save
	/// succeeds. A save starts only when no request is in flight, because the running chain picks
	/// up queued items itself.
	/// </summary>
	public void Write(int pQuestId, int pId){
		AchievementRequest achievement = new AchievementRequest(pQuestId,pId);
		m_AchievementList.Add(achievement);
		Debug.Log("added achievement: " + achievement.ToString());
		// Fire achievement event
		Messenger<AchievementRequest>.Invoke("achievement_complete",achievement);
		if(m_WWW == null)
			StartCoroutine(AttemptSave(achievement));
	}
	
	private IEnumerator AttemptSave(AchievementRequest pAchievement){
		Debug.Log("attempting save of achievement "+ m_AchievementList.IndexOf(pAchievement) + " of " + m_AchievementList.Count);
		float currentTime = 0f;
		string url = AchievementUtil.GetAchievementURL(pAchievement);
		Debug.Log("url is: " + url);
		m_WWW = new WWW(url);
		
		//Wait until done
		while(!m_WWW.isDone && !(currentTime >= SAVE_DURATION)){
			
			// increment our timer so we can quit if our server takes too long
			currentTime += Time.deltaTime;
			
			yield return 0;
		}
		
		// A request that ends in an error, or a reply containing "login.required", counts as a
		// failure, even when the request completed.
		if(m_WWW.isDone && m_WWW.error == null && !m_WWW.data.Contains("login.required")){
			// save was successful
			Debug.Log("Save was a success!\n" +m_WWW.data);
			// After a success, the next save always starts from the head of the queue, so saves go
			// out in insertion order.
			m_AchievementList.Remove(pAchievement);
			m_RetryCount = 0;
			// if there are more achievements to save, start the process again
			if(m_AchievementList.Count >0)
				StartCoroutine(AttemptSave(m_AchievementList[0]));
			else
				m_WWW = null;
			
		}else{
			// save failed, try again
			if(m_RetryCount < 6){
				Debug.LogWarning("Save was a failure.  trying again in " + SAVE_DURATION + "s...");
				yield return new WaitForSeconds(SAVE_DURATION);
				m_RetryCount++;
				StartCoroutine(AttemptSave(pAchievement));
			}else{
				Debug.LogError("Cannot save to database.  Giving up.");
				m_RetryCount = 0;
				m_WWW = null;
			}
		}	
	}
}
