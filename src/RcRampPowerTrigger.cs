/*
 * Runs the ramp power-box sequence. Entering the trigger starts the mini-game, shows a "Power
 * Ramp" button and listens for RcCarActivateRampPower; leaving ends the mini-game and stops
 * listening. A click, or that message, switches to the power-box camera, hides the player and
 * starts a coroutine. The coroutine plays the box animation and broadcasts RcCarActiveRamp. Four
 * seconds later it saves Synapse achievement 6, restores the camera and player, and destroys this
 * object. If the achievement is already held at Start, the ramp is activated, the handle is turned
 * and the object is destroyed without running the sequence.
 */
using UnityEngine;
using System.Collections;

public class RcRampPowerTrigger : MonoBehaviour
{
    private bool m_ShowGui;

    private Camera m_MainCamera;
    private Camera m_PowerBoxCamera;
    private GameObject m_MalePower;
    private Animation m_MalePowerAnim;
    private GameObject m_Player;
	private GameObject m_PowerHandle;
	private ThirdPersonController m_Controller;
				
	private AudioListener m_Listener;

	void Awake()
    {
        m_ShowGui = false;

        m_MalePower = GameObject.Find("/RC Car Game/PowerBox/Male_RC_Powerbox");
        m_MalePowerAnim = m_MalePower.animation;
        m_MainCamera = GameObject.Find("/Main Camera").camera;
        m_PowerBoxCamera = GameObject.Find("/RC Car Game/PowerBox/PowerBoxCamera").camera;
        // The power-box camera stays off until the sequence so that the main camera renders.
        m_PowerBoxCamera.enabled = false;
		m_PowerHandle = GameObject.Find("/RC Car Game/PowerBox/Male_RC_Powerbox/RC_car_game_level/RC_car_props/group1/Power_box_handle");

    }

    void Start()
    {
		m_Player = GameObject.Find("/Player");
		
		if (PlayerData.HasAchievement((int)CharacterEnum.Synapse, 6))
		{
			Messenger.Invoke("RcCarActiveRamp");
			// Turns the handle 270 degrees about X, into the same pose the completed sequence
			// leaves it in.
			m_PowerHandle.transform.Rotate(new Vector3(270f, 0, 0));
			ClearObject();
		}
    }

	void AddListeners()
	{
		Messenger.AddListener("RcCarActivateRampPower", OnButtonClick);	
	}
	
	void RemoveListeners()
	{
		Messenger.RemoveListener("RcCarActivateRampPower", OnButtonClick);
	}
	
    void OnTriggerEnter(Collider pCollider)
    {
        m_ShowGui = true;

        Messenger<string>.Invoke("MINI_GAME_START",
                "MINI_GAME_ID_RC_CAR_RAMP");
		
		// Listeners are added on each entry and removed on exit, so the message starts the
		// sequence only while the player is inside.
		AddListeners();
    }
    
    void OnTriggerExit(Collider pCollider)
    {
        Messenger<string>.Invoke("MINI_GAME_END",
                "MINI_GAME_ID_RC_CAR_RAMP");

        m_ShowGui = false;
		RemoveListeners();
    }
    
	void OnGUI()
    {
        if (m_ShowGui)
        {
            float buttonWidth = 120f;
            
            Rect buttonPosition = new Rect((Screen.width - buttonWidth) / 2 + 10, (float)Screen.height - 40, buttonWidth, 20);

            if (GUI.Button(buttonPosition, "Power Ramp"))
            {
				OnButtonClick();
            }
        }
    }

	void OnButtonClick()
	{
		Messenger.Invoke("ABORT_REWARD");
		
		m_ShowGui = false;
		m_MainCamera.enabled = false;

		// Create an AudioListener so we don't get the missing AudioListener error
		m_Listener = gameObject.AddComponent<AudioListener>();
		
		m_PowerBoxCamera.enabled = true;
		m_Player.SetActiveRecursively(false);
		m_MalePower.SetActiveRecursively(true);
		StartCoroutine(AnimStartup());
	}
	
    IEnumerator AnimStartup()
    {
        yield return new WaitForSeconds(0.2f);
        m_MalePowerAnim.Play("Take 001DUPE");
        Messenger.Invoke("RcCarActiveRamp");
		yield return new WaitForSeconds(4f);
        AnimComplete();
		// Disabling the component stops OnGUI for the rest of the frame, since AnimComplete has
		// already queued this object for destruction.
		this.enabled = false;
    }

    void AnimComplete()
    {
        AchievementSaver achievementSaver = AchievementSaver.Initialize();
        achievementSaver.Write((int)CharacterEnum.Synapse, 6);
		
		m_MainCamera.enabled = true;
        m_PowerBoxCamera.enabled = false;
       
		m_Controller = m_Player.GetComponent<ThirdPersonController>();
		m_Controller.SetSpeed(0);
		m_Controller.enabled = true;
		
        m_Player.SetActiveRecursively(true);
		m_Player.transform.localRotation = Quaternion.Euler(new Vector3(0, 270, 0));
        
		// Ends the mini-game here because the player never triggers OnTriggerExit while hidden.
		Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_RC_CAR_RAMP");	
		
		ClearObject();
    }
	
	private void ClearObject()
	{
		RemoveListeners();
		// On the Start path m_Listener was never assigned.
		Destroy(m_Listener);
		Destroy(gameObject);
	}
}
