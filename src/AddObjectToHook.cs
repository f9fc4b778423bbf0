/*
 * Hangs pulley items from whichever hook is active and reports whether the item's weight suits
 * that hook. Start looks up the regular hook and the pulley hook by scene path and takes the hinge
 * from the first active one. Each pulley item that enters the trigger replaces whatever the hinge
 * held. The item is then connected to the hinge. A PulleyAddObject message carries true or false
 * depending on weight and hook.
 */
using UnityEngine;

public class AddObjectToHook : MonoBehaviour
{
	private GameObject m_RegularHook;
	private GameObject m_PulleyHook;

	private HingeJoint m_HookHinge;

	private void Start()
	{
		m_RegularHook = GameObject.Find("/MainRopeNPulleys/HookDONOTMOVE/Hook");
		m_PulleyHook = GameObject.Find("/MainRopeNPulleys/HookNPulleyDONOTMOVE/HookNPulley");

		// Only one hook is expected to be active; the first active one found supplies the hinge.
		// Find returns null for an inactive hook.
		if (m_RegularHook != null && m_RegularHook.active)
		{
			Debug.Log("reg hook is active.");
			m_HookHinge = m_RegularHook.GetComponent<HingeJoint>();
			
			Debug.Log("hook loc is null " + (m_HookHinge == null));
		}
		else
		{
			if (m_PulleyHook.active)
			{
				Debug.Log("reg hook is active.");
				m_HookHinge = m_PulleyHook.GetComponent<HingeJoint>();
			
				Debug.Log("hook loc is null " + (m_HookHinge == null));
			}
		}

	}

	public void OnTriggerEnter(Collider pCollider)
	{
		// Only a pulley item hangs from the hook.
		if (pCollider.GetComponent<PulleyItem>() == null)
			return;

		// A body already on the hinge is moved 7 units along negative x from the hinge and
		// detached, so only one item hangs at a time.
		if(m_HookHinge.connectedBody)
		{
			Transform lConnectedTransform = m_HookHinge.connectedBody.transform;
			lConnectedTransform.position = m_HookHinge.transform.position + new Vector3(-7, 0, 0);
			m_HookHinge.connectedBody = null;
			
		}
		
		GameObject lColliderGameObject = pCollider.gameObject;
		
		Transform lColliderTransform = lColliderGameObject.transform;
		// The anchor is added directly as a world offset to the hinge's position, so the new item
		// sits where the joint attaches.
		lColliderTransform.position = m_HookHinge.transform.position + m_HookHinge.anchor;
		
		lColliderTransform.eulerAngles = new Vector3(0.01449916f, 270.8307f, 359.0001f);
		
		
		m_HookHinge.connectedBody = lColliderGameObject.rigidbody;
		
		WeightTypeEnum lWeight = lColliderGameObject.GetComponent<PulleyItem>().m_Weight;
		// The result is true only for a light item with the regular hook found, or a heavy item
		// with the pulley hook found. For example, a heavy item on the regular hook sends false.
		if ((lWeight == WeightTypeEnum.Light && m_RegularHook != null) || (lWeight == WeightTypeEnum.Heavy && m_PulleyHook != null))
		{
			Messenger<bool>.Invoke("PulleyAddObject", true);
		}
		else
		{
			Messenger<bool>.Invoke("PulleyAddObject", false);
		}
	}
}
