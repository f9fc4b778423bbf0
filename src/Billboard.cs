/*
 * Each frame turns this object to face m_Target while keeping it level.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {
	public Transform m_Target;

	
	void Update () {
		Vector3 currentTargetPos;
		Vector3 targetPos = m_Target.position;
		// Using its own height keeps the turn horizontal.
		currentTargetPos = new Vector3( targetPos.x, transform.position.y, m_Target.position.z );
		transform.LookAt(currentTargetPos); 
	}
}
