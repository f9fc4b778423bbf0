/*
 * Runs a 37.9 second jetpack reward, started by Keypad6 or by a card swipe whose first argument is
 * "Reward 1"; the key needs Skin1 visible, the card only needs no run active. JetpackTakeoff hides
 * the skins, disables the controller, spawns the jetpack prefab at the player's pose and parents
 * the player under it, so the player's transform follows the prefab until it is detached and the
 * prefab destroyed.
 */
using UnityEngine;
using System.Collections;

public class MaleJetpack : MonoBehaviour {
	
	private GameObject		m_Player;
	private GameObject      m_Skin1;
	private GameObject      m_Skin2;
	private ThirdPersonController	m_Controller;
	
	/// <summary>
	/// Guards against nested runs; set at the start of JetpackTakeoff and cleared at its end.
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
		m_Controller.SetSpeed(5.0f);
	
		AnimationPlaying = false;	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Keypad6) && !AnimationPlaying && m_Skin1.active)
		// key "Keypad6"
        {
            StartCoroutine(JetpackTakeoff());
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
        if (pRFID == "Reward 1" && !AnimationPlaying)
        {
            StartCoroutine(JetpackTakeoff());
        }
    }
	
	IEnumerator JetpackTakeoff() {
		AnimationPlaying = true;
		
		m_Skin1.SetActiveRecursively(false);
		m_Skin2.SetActiveRecursively(false);
		m_Controller.enabled = false;
		Debug.Log("Point me to the sky above");
		
		var MaleJetpackWings = Instantiate(Resources.Load("Rewards/MaleJetpack"), m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		m_Player.transform.parent = MaleJetpackWings.transform;
		MaleJetpackWings.name = "MaleJetpack";
		
		yield return new WaitForSeconds(37.9f);		

		// Detaching must come before Destroy: destroying a parent destroys its children, so the
		// player would be removed along with the prefab.
		m_Player.transform.parent = null;
		Destroy(MaleJetpackWings);
	
		m_Skin1.SetActiveRecursively(true);
		m_Skin2.SetActiveRecursively(true);
		m_Controller.enabled = true;	
		AnimationPlaying = false;	
	}
}
