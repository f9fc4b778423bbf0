/*
 * Starts the cannon minigame when a collider named "Player" enters the trigger. It enables the
 * PurpleShootGui on this object, places the player at a fixed spot and heading, and broadcasts a
 * start with the same cannon id that PurpleShootGui sends when it ends.
 */
using UnityEngine;

public class PurpleShootGuiTrigger : MonoBehaviour
{
  private PurpleShootGui m_Gui;
  
  //---------------------------------------
  // MonoBehaviour Functions
  //---------------------------------------
  private void Awake()
  {
    m_Gui = gameObject.GetComponent<PurpleShootGui>();
    
    if(m_Gui == null)
    {
      Debug.Log("The PurpleShootGui component could not be located.");
      return;
    }
  }
  
  public void OnTriggerEnter(Collider pCollider)
  {
    Messenger.Invoke("ABORT_REWARD");
    Debug.Log("PurpleShootGuiTrigger.OnTriggerEnter()");
    if(pCollider.name == "Player")
    {
      // Enabling runs PurpleShootGui.OnEnable, which switches cameras and freezes the player.
      m_Gui.enabled = true;
      pCollider.transform.position = new Vector3(-7.907305f, 0.7155163f, -32.99281f);
      pCollider.transform.eulerAngles = new Vector3(0, 173.819f, 0);
      
      Debug.Log("TriggerGui.OnTriggerEnter() sending minigame event");
      Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_WATER_SHOOT_CANNON");
    }
  }
}
