using UnityEngine;

public class LoadSceneScript : MonoBehaviour {
    public string m_SceneToLoad = "nothing";					// Variable holds a string for the scene to load	                            
	public string m_PointToSpawnAt = string.Empty;
	
	/// <summary>
	/// Makes sure only the first entry requests a load.
	/// </summary>
	private bool m_IsTriggered;
	
	void Awake() {
		m_IsTriggered = false;
	}

    //When the Player collides with this GameObject, load the scene
    void OnTriggerEnter(Collider Player) {
		if( Player.name == "Player" )
			LoadScene();
    }
	
	void LoadScene() {
		if( !m_IsTriggered ) {
			m_IsTriggered = true;
			Messenger.Invoke("MainGuiRemoveListeners");
			Messenger.Invoke("P429SceneUnload");
			
			// The spawn point is set before the level load is requested.
			PlayerData.SpawnLocation = m_PointToSpawnAt;
        	Application.LoadLevel(m_SceneToLoad);
		}
	}
}
