using UnityEngine;

public class SaveItemToPlayerPref : MonoBehaviour 
{	
	#region Exposed Atttributes
	public string m_Key = "";
	#endregion


	#region Attributes
	private int m_Value = 1;
	public int m_SceneId = -1;
	public int m_Id = -1;
	#endregion
	

	#region Unity Defaults
	/// <summary>
	/// An item whose achievement is already saved sets its key again and removes itself, so it
	/// can't be collected twice.
	/// </summary>
	void Awake()
	{
		if( PlayerData.HasAchievement( m_SceneId, m_Id ) )
		{
			PlayerPrefs.SetInt( m_Key, m_Value );
			Destroy( gameObject );
			
			return;
		}
	}
	#endregion
	
	
	#region Physics
	void OnTriggerEnter( Collider pCollider )
	{
		//Check to see if it was the player who hit me
		if( pCollider.name == "Player" )
		{
			//If this object has a key to write to
			if( !PlayerPrefs.HasKey( m_Key ) && m_Key.Length > 0 )
				PlayerPrefs.SetInt( m_Key, m_Value );
			
			//If i have a proper scene id and achievement id, write that to the disk
			if( m_SceneId != -1 && m_Id != -1 )
			{
				AchievementSaver achievementSaver = AchievementSaver.Initialize();
				achievementSaver.Write( m_SceneId, m_Id );
			}
		}
	}
	#endregion
}
