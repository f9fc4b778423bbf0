/*
 * Starts the vertical screw minigame when something enters this trigger. Any entering collider
 * broadcasts ABORT_REWARD. One named Player enables the RedVerticalScrewGui on the same object, is
 * snapped to a fixed position and yaw, and triggers a MINI_GAME_START broadcast with the vertical
 * adjustor id, the same id the GUI later sends with MINI_GAME_END.
 */
using UnityEngine;

public class RedVerticalScrewTrigger : MonoBehaviour 
{
    #region Member Variables
    
    private RedVerticalScrewGui m_Gui;
    
    #endregion
    
    #region Initalization
    
    /**
     * Initalies this MonoBehaviour
     */
    private void Awake()
    {
        SetReferences();
    }
    
    #endregion
    
    #region OnTriggerEnter
    
    /**
     * Determines the circumstances under which the PromptTrigger should fire.
     */
    public void OnTriggerEnter( Collider pCollider )
    {
        Messenger.Invoke( "ABORT_REWARD" );
        
        Debug.Log( "RedVerticalScrewTrigger .OnTriggerEnter()" );
        
        if( pCollider.name == "Player" )
        {
            // Enabling the GUI runs its OnEnable, which disables the player's controller and swaps
            // cameras before the player is repositioned.
            m_Gui.enabled = true;
            
            pCollider.transform.position        = new Vector3( 4.137515f, 0.719502f, -28.77098f );
            pCollider.transform.eulerAngles    = new Vector3( 0.0f, 47.81994f, 0.0f );
            
            Debug.Log( "TriggerGui.OnTriggerEnter() sending minigame event" );
            Messenger<string>.Invoke( "MINI_GAME_START", "MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR" );
        }
    }
    
    #endregion
    
    #region Private Methods
    
    /**
     * Performs any initial referencing
     */
    private void SetReferences()
    {
        m_Gui = gameObject.GetComponent<RedVerticalScrewGui>();
        
        if( m_Gui == null )
        {
            Debug.Log( "The RedVerticalScrewGui component could not be located." );
            return;
        }
    }
    
    #endregion
}
