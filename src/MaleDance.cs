/*
 * Plays a 13 second dance reward, started by Keypad0 or by a card swipe whose first argument is
 * "Reward 3", while no run is active and Skin1 is visible. DanceTime hides both skins, disables
 * the controller and spawns the dance prefab in their place, then reverses all of it.
 */
using UnityEngine;
using System.Collections;

public class MaleDance : MonoBehaviour {
	
	private GameObject		m_Player;
	private GameObject      m_Skin1;
	private GameObject      m_Skin2;
	private ThirdPersonController	m_Controller;
	
	/// <summary>
	/// Stays true from the first line of DanceTime to its last, so both triggers ignore repeats
	/// during a run.
	/// </summary>
	private bool			AnimationPlaying;
	
	void Awake()
    {
		m_Player = GameObject.Find("/Player");
        m_Skin1 = GameObject.Find("/Player/Skin1");
        m_Skin2 = GameObject.Find("/Player/Skin2");
		AddListeners();
    }
		
	// Use this for initialization
	void Start () {
		m_Controller = m_Player.GetComponent<ThirdPersonController>();
		m_Controller.SetSpeed(0.0f);
	
		AnimationPlaying = false;	
	}
	
	// Update is called once per frame
	void Update () {
		// key "Keypad0"
        if (Input.GetKeyDown(KeyCode.Keypad0) && !AnimationPlaying && m_Skin1.active)
        {
            StartCoroutine(DanceTime());
        }
	}
	
    void AddListeners()
    {
        Messenger<string, string>.AddListener("RfidCardSwiped", onRfidCardSwiped);
        // The unload handler unregisters both callbacks, itself included, so swipes stop reaching
        // this object after the scene unloads.
        Messenger.AddListener("P429SceneUnload", RemoveListeners);
    }

    void RemoveListeners()
    {
        Messenger<string, string>.RemoveListener("RfidCardSwiped", onRfidCardSwiped);
        Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
    }
	
    void onRfidCardSwiped(string pRFID, string pTag)
    {
        Debug.Log("pRFID: " + pRFID + " " + pTag);
        if (pRFID == "Reward 3" && !AnimationPlaying && m_Skin1.active)
        {
            StartCoroutine(DanceTime());
        }
    }
	
	IEnumerator DanceTime() {
		AnimationPlaying = true;
		
		m_Skin1.SetActiveRecursively(false);
		m_Skin2.SetActiveRecursively(false);
		m_Controller.enabled = false;
		Debug.Log("Now it is time to dance!!");
		
		// Spawned at the player's position and rotation so the dancer appears where the hidden
		// skins were.
		var DanceMale = Instantiate(Resources.Load("Rewards/MaleDance"), m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		DanceMale.name = "MaleDance";
		yield return new WaitForSeconds(13.0f);		


		Debug.Log("Dancing time is over!!");
		Destroy(DanceMale);

		m_Controller.enabled = true;	
		m_Skin1.SetActiveRecursively(true);
		m_Skin2.SetActiveRecursively(true);
		AnimationPlaying = false;
	
	}
}
