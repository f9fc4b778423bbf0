/*
 * Logs and broadcasts CyronObjectivePointFourComplete each frame the Player collider enters or
 * stays inside; the trigger is never destroyed, so both repeat.
 */
using UnityEngine;

public class ObjectivePointFourTrigger : MonoBehaviour {

	void OnTriggerEnter( Collider pCollider ) {
		CompleteObjective(pCollider);
	}
	
	void OnTriggerStay( Collider pCollider ) {
		CompleteObjective(pCollider);
	}
	
	void CompleteObjective( Collider pCollider ) {
		if( pCollider.name == "Player" ) {
			Debug.Log("Collider 1 Hit");
			Messenger.Invoke( "CyronObjectivePointFourComplete" );
		}
	}
}
