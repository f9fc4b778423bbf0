/*
 * Broadcasts CyronObjective01Complete when the Player collider enters or stays in the trigger,
 * then destroys this trigger's GameObject.
 */
using UnityEngine;

public class Objective01Trigger : MonoBehaviour {

	void OnTriggerEnter( Collider pCollider ) {
		CompleteObjective(pCollider);
	}
	
	void OnTriggerStay( Collider pCollider ) {
		CompleteObjective(pCollider);
	}
	
	void CompleteObjective( Collider pCollider ) {
		if( pCollider.name == "Player" ) {
			Messenger.Invoke( "CyronObjective01Complete" );
			Destroy( gameObject );
		}
	}
}
