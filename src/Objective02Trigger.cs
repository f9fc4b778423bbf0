/*
 * Stays inert until CyronObjective01Complete arrives. After that, the Player entering broadcasts
 * CyronObjective02Complete and destroys the trigger.
 */
using UnityEngine;

public class Objective02Trigger : MonoBehaviour {

	private bool m_Removable;
	
	void Awake() {
		m_Removable = false;
		
		Messenger.AddListener("CyronObjective01Complete", OnObjective01Complete);
		Messenger.AddListener("P429SceneUnload", RemoveListeners);
	}
	
	void OnTriggerEnter( Collider pCollider ) {
		if( m_Removable && pCollider.name == "Player" ) {
			Messenger.Invoke( "CyronObjective02Complete" );
			Destroy( gameObject );
		}
	}
	
	void OnObjective01Complete() {
		RemoveListeners();
		
		// Both listeners are already dropped here, so a later P429SceneUnload no longer reaches
		// this object once it is armed.
		m_Removable = true;
	}
		
	void RemoveListeners() {
		Messenger.RemoveListener("CyronObjective01Complete", OnObjective01Complete);
		Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
	}
	
}
