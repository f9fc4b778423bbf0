/*
 * Parents any pulley item entering the trigger to this object at a fixed local offset, then
 * broadcasts PulleyAddObject.
 */
using UnityEngine;

public class AddObjectToMagnet : MonoBehaviour
{
	public void OnTriggerEnter(Collider pCollider)
	{
		PulleyItem lItem = pCollider.GetComponent<PulleyItem>();
		
		if (lItem)
		{
			Transform t = pCollider.transform;
			t.parent = gameObject.transform;
			
			t.localPosition = new Vector3(-0.18f, -6f, 0.05f);
			
			Messenger.Invoke("PulleyAddObject");
		}
	}
}
