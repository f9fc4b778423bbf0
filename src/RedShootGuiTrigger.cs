using UnityEngine;

public class RedShootGuiTrigger : MonoBehaviour
{
  private RedShootGui m_Gui;
  
  //---------------------------------------
  // MonoBehaviour Functions
  //---------------------------------------
  private void Awake()
  {
    m_Gui = gameObject.GetComponent<RedShootGui>();
    
    if(m_Gui == null)
    {
      Debug.Log("The RedShootGui component could not be located.");
      return;
    }
  }
  
  public void OnTriggerEnter(Collider pCollider)
  {
    // ABORT_REWARD is sent for any collider entering, not only the player.
    Messenger.Invoke("ABORT_REWARD");
    Debug.Log("RedShootGuiTrigger.OnTriggerEnter()");
    if(pCollider.name == "Player")
    {
      // Enabling the panel runs RedShootGui.OnEnable, which swaps the cameras and freezes the
      // controller before the player is placed.
      m_Gui.enabled = true;
      // The player stands where this trigger stands, facing its way.
      pCollider.transform.position = transform.position;
      pCollider.transform.eulerAngles = transform.eulerAngles;
      
      Debug.Log("TriggerGui.OnTriggerEnter() sending minigame event");
      // This id must match the one RedShootGui sends and checks on MINI_GAME_END.
      Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_WATER_SHOOT_CANNON");
    }
  }
}
