using UnityEngine;

/*	
	
	This component represents the trigger of the green vertical screw gui, one of the challenges in zone2
	It shows the gui of the challenge and it sets the player in the position to play the vertical screw challenge
	
*/

public class GreenVerticalScrewTrigger : MonoBehaviour {
	
	private GreenVerticalScrewGui m_Gui;
	
	public GreenVerticalScrewTrigger()
	{}
	
	private void Awake(){
		
		m_Gui = gameObject.GetComponent<GreenVerticalScrewGui>();
		
		if(m_Gui == null)
		{
			Debug.Log("The GreenVerticalScrewGui component could not be located.");
			return;
		}
		
	}
	
	/*
		If the collider is the player, enable this component and set his position to play the challenge
	
	*/
	public void OnTriggerEnter(Collider pCollider) {
		
		// ABORT_REWARD is raised for any collider entering, not only the player.
		Messenger.Invoke("ABORT_REWARD");
		
		Debug.Log("GreenVerticalScrewTrigger.OnTriggerEnter()");
		
		if(pCollider.name == "Player"){
		
			// Throws if Awake found no GreenVerticalScrewGui; enabling it runs its OnEnable setup.
			m_Gui.enabled = true;
			
			//set the player to play this challenge
			pCollider.transform.position = new Vector3(-20.56247f,0.72f,-28.01364f);	
			// Placement and facing must match the challenge camera view for this station.
			pCollider.transform.eulerAngles = new Vector3( 0, 128.9342f, 0 );
			
			Debug.Log("TriggerGui.OnTriggerEnter() sending minigame event");
			//send the event of starting the minigame
			Messenger<string>.Invoke( "MINI_GAME_START", "MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR" );
		}
		
	}

}
