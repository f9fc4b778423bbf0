/*
 * Broadcasts CyronObjectivePointFiveComplete each frame the Player collider enters or stays
 * inside; the trigger is never destroyed, so the event repeats.
 */
using UnityEngine;

public class ObjectivePointFiveTrigger : MonoBehaviour {

	void OnTriggerEnter( Collider pCollider ) {
		CompleteObjective(pCollider);
	}
	
	void OnTriggerStay( Collider pCollider ) {
		CompleteObjective(pCollider);
	}
	
	void CompleteObjective( Collider pCollider ) {
		if( pCollider.name == "Player" ) {
			Messenger.Invoke( "CyronObjectivePointFiveComplete" );
		}
	}
}
