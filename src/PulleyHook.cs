/*
 * On enable, caches the HingeJoint and listens for "PulleyReleaseObject", which clears the joint's
 * connected body to drop what hangs from it; listeners are removed on disable or on
 * "PulleyRemoveListeners".
 */
using UnityEngine;

public class PulleyHook : MonoBehaviour
{

    HingeJoint m_Joint;
	
    private void OnEnable()
    {
        m_Joint = GetComponent<HingeJoint>();
        AddListeners();
    }

    private void OnDisable()
    {
        OnRemoveListeners();
    }
	
    private void AddListeners()
    {
        Messenger.AddListener("PulleyReleaseObject", OnReleaseObject);
        Messenger.AddListener("PulleyRemoveListeners", OnRemoveListeners);
    }
    private void OnRemoveListeners()
    {
        Messenger.RemoveListener("PulleyReleaseObject", OnReleaseObject);
        Messenger.RemoveListener("PulleyRemoveListeners", OnRemoveListeners);
    }

    private void OnReleaseObject()
    {
        m_Joint.connectedBody = null;
    }
}
