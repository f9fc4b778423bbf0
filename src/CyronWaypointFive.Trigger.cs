using UnityEngine;

//==========================================
// CyronWaypointFive
//==========================================
public partial class CyronWaypointFive : MonoBehaviour 
{
	//===========================================
	// TriggerActivated
	//===========================================
	void TriggerActivated()
	{
		// BUSY THE MANAGER SO THE STATION STARTS ONCE
		m_WaypointManager.StationActive = true;
		
		// HOLD THE PLAYER AND THE BUTTONS
		m_Controller.SetSpeed(0);
		m_Controller.enabled 		= false;
		Messenger.Invoke("MainGuiDisableButtons");
		
		// SWITCH TO LYRIA'S CAMERA
		m_Camera.enabled 			= false;
		m_LyriaCamera.enabled 		= true;
		m_LyriaBillboard.m_Target 	= m_LyriaCamera.transform;
		
		// THE CARDS TEXTURE GOES IN THE MIDDLE OF THE SCREEN
		m_TexturePos = new Vector2( (Screen.width - TEXTURE_WIDTH) / 2, (Screen.height - TEXTURE_HEIGHT) / 2 );
		
		StartCoroutine( StartLyriaDialog() );
	}
}
