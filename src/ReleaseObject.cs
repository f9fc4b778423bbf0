/*
 * Broadcasts PulleyReleaseObject whenever any collider enters this trigger.
 */
using UnityEngine;

public class ReleaseObject : MonoBehaviour
{
	public void OnTriggerEnter(Collider pCollider)
	{
		Messenger.Invoke("PulleyReleaseObject");
	}
	
}
