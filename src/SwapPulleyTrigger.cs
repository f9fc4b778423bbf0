/*
 * Counts PulleyReleaseObject messages and, once exactly three have arrived, asks for the heavy
 * hook when the player walks into this trigger. After a fourth release the count passes three, and
 * the swap message is no longer sent.
 */
using UnityEngine;

public class SwapPulleyTrigger : MonoBehaviour
{
	private const int m_LightCountNecessary = 3;
	private int m_LightCount;
	
	private void Start()
	{
		m_LightCount = 0;
		AddListeners();
	}
	
	private void OnTriggerEnter(Collider pCollider)
	{
		Debug.Log("object count: " + m_LightCount);
		
		// The collider must be named Player; other objects entering are only logged.
		if(m_LightCount == m_LightCountNecessary && pCollider.name == "Player")
		{
			Debug.Log("Time to swap out the Hooks!");
			Messenger.Invoke("PulleySwapToHeavyHook");
		}
	}
	
	private void AddListeners()
	{
		Messenger.AddListener("PulleyReleaseObject", OnObjectReleased);
		Messenger.AddListener("PulleyRemoveListeners", OnRemoveListeners);
	}
	
	private void OnRemoveListeners()
	{
		Messenger.RemoveListener("PulleyReleaseObject", OnObjectReleased);
		Messenger.RemoveListener("PulleyRemoveListeners", OnRemoveListeners);
	}
	
	private void OnObjectReleased()
	{
		m_LightCount++;
	}
}
