using UnityEngine;

/*
	This component represents the trigger of the green shoot gui, one of the challenges in zone2
	It shows the gui of the challenge and it sets the player in the position to play the green shoot challenge
	
*/

public class GreenShootGuiTrigger : MonoBehaviour {
	
	private GreenShootGui m_Gui;
	
	public GreenShootGuiTrigger()
	{}
	
	private void Awake(){
		
		m_Gui = gameObject.GetComponent<GreenShootGui>();
		
		if(m_Gui == null)
		{
			Debug.Log("The GreenShootGui component could not be located.");
			return;
		}
		
	}
	
	
	/*
		If the collider is the player, enable this component and set his position to play the challenge
	
	*/
	public void OnTriggerEnter(Collider pCollider) {
		
		// ABORT_REWARD is raised on every trigger entry, by any collider, before the name check.
		Messenger.Invoke("ABORT_REWARD");
		
		Debug.Log("GreenShootGuiTrigger.OnTriggerEnter()");
		
		// Only an object named exactly "Player" starts the challenge; other colliders get no
		// placement and no start event.
		if(pCollider.name == "Player"){	//we can also compare with tags, if all the avatars (2.0, 3.0..) are sharing the same tag
		
			// Enabling the gui runs its OnEnable, which sets up the panel; if Awake found no
			// GreenShootGui this line throws.
			m_Gui.enabled = true;
			
			//set the player to play this challenge
			pCollider.transform.position = new Vector3( -17.50f, 0.72f, -25.03f );	
			pCollider.transform.eulerAngles = new Vector3( 0, 221, 0 );
			
			
			Debug.Log("TriggerGui.OnTriggerEnter() sending minigame event");
			//send the event of starting the minigame
			Messenger<string>.Invoke( "MINI_GAME_START", "MINI_GAME_ID_WATER_SHOOT_CANNON" );
		}
		
	}

}
