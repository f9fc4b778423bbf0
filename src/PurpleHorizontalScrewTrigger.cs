/*
 * Turns on this object's PurpleHorizontalScrewGui when a collider named "Player" enters the
 * trigger. It also places the player at a fixed spot and heading and broadcasts a minigame start
 * with the horizontal adjustor id. Awake caches the GUI component and logs if it is absent.
 */
using UnityEngine;

public class PurpleHorizontalScrewTrigger : MonoBehaviour
{
  private PurpleHorizontalScrewGui m_Gui;
  
  //---------------------------------------
  // MonoBehaviour Functions
  //---------------------------------------
  private void Awake()
  {
    m_Gui = gameObject.GetComponent<PurpleHorizontalScrewGui>();
    
    if(m_Gui == null)
    {
      Debug.Log("The PurpleHorizontalScrewGui component could not be located.");
      return;
    }
  }
  
  public void OnTriggerEnter(Collider pCollider)
  {
    // Sent for every entering collider, before the name check.
    Messenger.Invoke("ABORT_REWARD");
    Debug.Log("PurpleHorizontalScrewTrigger.OnTriggerEnter()");
    if(pCollider.name == "Player")
    {
      m_Gui.enabled = true;
      pCollider.transform.position = new Vector3(-5.791088f, 0.7150706f, -36.24889f);
      pCollider.transform.eulerAngles = new Vector3(0, 280.3512f, 0);
      
      Debug.Log("TriggerGui.OnTriggerEnter() sending minigame event");
      Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR");
    }
  }
}
