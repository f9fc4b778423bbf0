/*
 * Broadcasts CyronStationExit with m_StationId whenever any collider leaves the trigger.
 */
using UnityEngine;

public class CyronStationExitTrigger : MonoBehaviour {

	public int m_StationId;
	
	void OnTriggerExit( Collider pCollider ) {
		Messenger<int>.Invoke("CyronStationExit", m_StationId);
	}
}
