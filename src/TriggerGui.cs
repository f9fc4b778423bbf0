/*
 * Enables the RC car game GUI when a collider enters this trigger. It also snaps that collider to
 * the trigger's position, facing 180 degrees about Y, and announces the RC car mini-game start and
 * a reward abort. Leaving the trigger disables the GUI. Start looks up the GUI component under
 * "/RC Car Game/GUI".
 */
using UnityEngine;

public class TriggerGui : MonoBehaviour {

    private RcCarGui m_Gui;

    public void Start()
    {
        m_Gui = GameObject.Find("/RC Car Game/GUI").GetComponent<RcCarGui>();
        
        if(m_Gui == null)
        {
            Debug.Log("RC Car Game/GUI not found!");
            return;
        }
    }

    public void OnTriggerEnter(Collider pCollider)
    {
        Debug.Log("TriggerGui.OnTriggerEnter()");

        m_Gui.enabled = true;
        // Placing the entering object at the trigger with a fixed heading gives every game the
        // same starting pose.
        pCollider.transform.position = transform.position;
        pCollider.transform.eulerAngles = new Vector3(0, 180, 0);
        
        Debug.Log("TriggerGui.OnTriggerEnter() sending minigame event");

        Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_RC_CAR");

        Messenger.Invoke("ABORT_REWARD");
    }

	public void OnTriggerExit()
	{
        Debug.Log("TriggerGui.OnTriggerExit()");
        
        m_Gui.enabled = false;
    }
}
