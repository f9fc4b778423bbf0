/*
 * When the player enters, cancels rewards, enables the linked StrongManGui, places the player at a
 * fixed spot and heading, and starts the strongman.win mini-game.
 */
using UnityEngine;

public class StrongManGame : MonoBehaviour 
{
	public GameObject m_Gui;
	
	private void OnTriggerEnter(Collider pCollider)
	{
		Debug.Log("StrongManGame.OnTriggerEnter()");
		if(pCollider.name == "Player")
		{
			Messenger.Invoke("ABORT_REWARD");
			m_Gui.GetComponent<StrongManGui>().enabled = true;
			pCollider.transform.position = new Vector3(-94.68292f, 0.05155802f, 371.6202f);
			pCollider.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 196.966f, 0.0f));
			Debug.Log("StrongManGame.OnTriggerEnter() sending minigame event");
			Messenger<string>.Invoke("MINI_GAME_START", "strongman.win");
		}
	}
	
	public void setGui(GameObject pGUI)
	{
		m_Gui = pGUI;
	}
}
