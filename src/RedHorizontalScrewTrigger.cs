/*
 * Starts the horizontal screw minigame on trigger entry. Any entering collider broadcasts
 * ABORT_REWARD, while a collider named Player enables the RedHorizontalScrewGui on this object, is
 * placed at a fixed pose and sends MINI_GAME_START.
 */
using UnityEngine;

public class RedHorizontalScrewTrigger : MonoBehaviour 
{
	private RedHorizontalScrewGui m_Gui;

    private void Awake()
    {
		m_Gui = gameObject.GetComponent< RedHorizontalScrewGui >();
		
        if( m_Gui == null )
		{
			Debug.Log( "The RedHorizontalScrewGui component could not be located." );
			return;
		}
    }
	
	/**
     * Determines the circumstances under which the PromptTrigger should fire.
     */
    public void OnTriggerEnter( Collider pCollider )
    {
		Messenger.Invoke( "ABORT_REWARD" );
        
        Debug.Log( "RedHorizontalScrewTrigger.OnTriggerEnter()" );
        
		// The match is on the collider's object name, so only an object named exactly Player
		// starts the minigame.
		if( pCollider.name == "Player" )
		{
	        m_Gui.enabled = true;
			
			pCollider.transform.position        = new Vector3( 6.054771f, 0.7130866f, -26.76901f );
			pCollider.transform.eulerAngles    = new Vector3( 0.0f, 224.3817f, 0.0f );
			
			Debug.Log( "TriggerGui.OnTriggerEnter() sending minigame event" );
            Messenger<string>.Invoke( "MINI_GAME_START", "MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR" );
        }
    }
}
