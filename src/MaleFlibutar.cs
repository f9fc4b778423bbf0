/*
 * Plays a 10.3 second music reward, started by Keypad9 or by a card swipe whose first argument is
 * "Reward 5", while no run is active and Skin1 is visible. MusicTime hides both skins, disables
 * the controller and spawns the MaleFlibutar prefab, then destroys it and restores the player in
 * reverse order.
 */
using UnityEngine;
using System.Collections;

public class MaleFlibutar : MonoBehaviour {
	
	private GameObject		m_Player;
	private GameObject      m_Skin1;
	private GameObject      m_Skin2;
	private ThirdPersonController	m_Controller;
	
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
		// key "Keypad9"
        if (Input.GetKeyDown(KeyCode.Keypad9) && !AnimationPlaying && m_Skin1.active)
        {
            StartCoroutine(MusicTime());
        }
	}
	
    void AddListeners()
    {
        Messenger<string, string>.AddListener("RfidCardSwiped", onRfidCardSwiped);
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
        // Skin1 is inactive while this or another script here has hidden the skins, so this check
        // also blocks starting during those runs.
        if (pRFID == "Reward 5" && !AnimationPlaying && m_Skin1.active)
        {
            StartCoroutine(MusicTime());
        }
    }
	
	IEnumerator MusicTime() {
		AnimationPlaying = true;
		
		m_Skin1.SetActiveRecursively(false);
		m_Skin2.SetActiveRecursively(false);
		m_Controller.enabled = false;
		
		Debug.Log("Play that funky music white boy!!");
		
		var MaleFlibutar = Instantiate(Resources.Load("Rewards/MaleFlibutar"), m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		MaleFlibutar.name = "MaleFlibutar";
		
		
		// WaitForSeconds uses scaled time, so a changed Time.timeScale lengthens or shortens the
		// run.
		yield return new WaitForSeconds(10.3f);		
		
		Debug.Log("Who killed the funk??");
		Destroy(MaleFlibutar);	
		
		// AnimationPlaying is cleared only after everything is restored, so the next trigger finds
		// the player in its normal state.
		m_Controller.enabled = true;	
		m_Skin1.SetActiveRecursively(true);
		m_Skin2.SetActiveRecursively(true);
		AnimationPlaying = false;
	
	}	
}
