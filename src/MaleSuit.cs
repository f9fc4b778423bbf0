/*
 * Swaps the player's Skin1 material between a normal and a titanium material on Keypad4 (with
 * Skin1 visible) or on a card swipe whose first argument is "Reward 2". TitaniumSwap advances to
 * the next material with a TitaniumFX effect parented to the player, waits 30 seconds, then
 * advances again with a second effect, so the two steps return to the starting material. It
 * neither hides the skins nor touches the controller.
 */
using UnityEngine;
using System.Collections;

public class MaleSuit : MonoBehaviour {
	
	private GameObject			m_Player;
	private GameObject		    m_Skin1;
	private Material[]			m_PlayerMaterialArray;
	/// <summary>
	/// Index into m_PlayerMaterialArray of the material now on Skin1; starts at 0, the normal
	/// material.
	/// </summary>
	private int					m_CurrentMaterialIndex;
	
	private bool				AnimationPlaying;
	
	void Awake()
    {
		m_Player = GameObject.Find("/Player");
        m_Skin1 = GameObject.Find("/Player/Skin1");
		m_PlayerMaterialArray = new Material[2];
		m_PlayerMaterialArray[0] = Resources.Load("Rewards/MaleNormal") as Material;
		m_PlayerMaterialArray[1] = Resources.Load("Rewards/MaleTitanium") as Material;
		m_CurrentMaterialIndex = 0;
		AddListeners();
    }
		
	// Use this for initialization
	void Start () {
		AnimationPlaying = false;	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Keypad4) && !AnimationPlaying && m_Skin1.active)
		// key "Keypad4"
		{
            StartCoroutine(TitaniumSwap());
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
        if (pRFID == "Reward 2" && !AnimationPlaying)
        {
            StartCoroutine(TitaniumSwap());
        }
    }
	
	IEnumerator TitaniumSwap() {
		AnimationPlaying = true;
		
		// With two materials, (0 + 1) % 2 = 1 selects titanium, and the second step gives (1 + 1)
		// % 2 = 0, back to normal.
		m_CurrentMaterialIndex = (m_CurrentMaterialIndex + 1) % m_PlayerMaterialArray.Length;
        m_Skin1.renderer.material = m_PlayerMaterialArray[m_CurrentMaterialIndex];
		var TitaniumFX = Instantiate(Resources.Load("Rewards/TitaniumFX"), m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		TitaniumFX.transform.parent = m_Player.transform;
		TitaniumFX.name = "TitaniumFX";
		
		yield return new WaitForSeconds(30.0f);		
		
		// Clearing the flag lets the next trigger start a new swap; since each run adds two steps,
		// the index ends where the run began.
		AnimationPlaying = false;
		m_CurrentMaterialIndex = (m_CurrentMaterialIndex + 1) % m_PlayerMaterialArray.Length;
        m_Skin1.renderer.material = m_PlayerMaterialArray[m_CurrentMaterialIndex];
		var TitaniumFX2 = Instantiate(Resources.Load("Rewards/TitaniumFX"), m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		TitaniumFX2.transform.parent = m_Player.transform;
		TitaniumFX2.name = "TitaniumFX2";
		
	}
}
