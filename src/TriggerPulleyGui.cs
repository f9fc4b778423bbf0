/*
 * Turns the pulley GUI on when a collider enters this trigger and off when one leaves. On entry it
 * first aborts any pending reward and announces the pulley minigame start.
 */
using UnityEngine;

public class TriggerPulleyGui : MonoBehaviour {
	
	PulleyGui m_Gui;
	
	public void Awake()
	{
		m_Gui = GameObject.Find("/PulleyGame/Gui").GetComponent<PulleyGui>();
		if(m_Gui == null)
		{
			Debug.Log ("/Pulley Game/Gui not found!");
		}
	}
	
	public void OnTriggerEnter(Collider pCollider)
	{
		Messenger.Invoke("ABORT_REWARD");
		
		Debug.Log("TriggerPulleyGui.OnTriggerEnter() " + pCollider.name);
		m_Gui.enabled = true;
		
		Debug.Log("TriggerPulleyGui.OnTriggerEnter() sending minigame event");
		Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_PULLEY");
	}
	
	public void OnTriggerExit(Collider pCollider)
	{
		Debug.Log("TriggerGui.OnTriggerExit() " + pCollider.name);
		// Any collider leaving turns the GUI off, even if another is still inside.
		m_Gui.enabled = false;
	}
}
