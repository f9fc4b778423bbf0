/*
 * Plays one timed reward on the player character at a time, chosen by the card name that arrives
 * through the Messenger event "RfidCardSwiped". Awake registers the listeners, and Start looks up
 * the player's objects by hierarchy path and gets its ThirdPersonController. Each reward is a
 * coroutine that sets AnimationPlaying and RewardType, changes the player (hiding its skins behind
 * an instantiated model, swapping its material, or fitting boots with higher speeds), waits a
 * fixed time, and then undoes its changes only if those fields still show it as running. An
 * ABORT_REWARD message steps the running coroutine straight to its ending, and "P429SceneUnload"
 * removes all three listeners.
 */
using UnityEngine;
using System.Collections;

public class RewardCards : MonoBehaviour {

	private GameObject m_Player;
	private GameObject m_Skin1;
	private GameObject m_Skin2;
	private GameObject m_Leftleg;
	private GameObject m_Rightleg;
	private GameObject m_Leftheel;
	private GameObject m_Rightheel;
	private GameObject m_Rewards;
	private GameObject m_Rewards2;
	private GameObject m_hotFootL;
	private GameObject m_hotFootR;
	
	private ThirdPersonController m_Controller;
	
	/// <summary>
	/// Set to true when a reward starts and back to false by its ending; together with RewardType
	/// it stops a second card from starting anything until then.
	/// </summary>
	private bool AnimationPlaying;
	/// <summary>
	/// Counts Jetpack starts whose ending has not run yet; only Jetpack changes it.
	/// </summary>
	private int RewardsBegun;
	/// <summary>
	/// "NoReward" is the idle value; each reward's ending compares this against its own name before
	/// restoring anything.
	/// </summary>
	private string RewardType = "NoReward";
	// The running reward's coroutine, so ABORT_REWARD can run its ending early.
	private IEnumerator m_RunningReward;
	
	private AudioSource m_RewardAudioSource;
    public AudioClip m_TitaniumSuitAudio;
	public AudioClip m_RocketAudio;
	
	/// <summary>
	/// Filled in SetReferences with exactly two materials, so m_CurrentMaterialIndex toggles
	/// between 0 and 1.
	/// </summary>
	private Material[] m_PlayerMaterialArray;
	private int m_CurrentMaterialIndex;
	
	public const string ABORT_REWARD = "ABORT_REWARD";
	
	
	void Awake()
	{
		// Listeners are added once per instance here and taken off only by the scene-unload
		// message.
		AddListeners();
		RewardsBegun = 0;
		
	}
	
	// Use this for initialization
	void Start () 
	{
		// Must run before the next line, because m_Player is only found inside SetReferences.
		SetReferences();
	
		m_Controller = m_Player.GetComponent<ThirdPersonController>();
		m_Controller.SetSpeed(0);
			
		AnimationPlaying = false;
	}
	
	// Callback for swiping a card
	void onRfidCardSwiped (string pRFID, string pTag)
	{
		Debug.Log ("pRFID: " + pRFID + " " + pTag);
		
		// Cards are ignored while this component is disabled; every branch also needs an idle
		// state and an enabled controller, so a busy state or an unmatched card name does nothing.
		if(enabled)
		{
			if(pRFID == "Reward 1" && !AnimationPlaying && m_Controller.enabled && RewardType == "NoReward")
			{
				// The assignment inside the call stores the same enumerator that Unity runs, so
				// AbortReward steps this exact instance.
				StartCoroutine(m_RunningReward = Jetpack());	
			}
			else if(pRFID == "Reward 2" &&  !AnimationPlaying && m_Controller.enabled && RewardType == "NoReward")
			{
				StartCoroutine(m_RunningReward = TitaniumSuit());
			}
			else if(pRFID == "Reward 3"  && !AnimationPlaying && m_Controller.enabled && RewardType == "NoReward")
			{
				StartCoroutine(m_RunningReward = Dance());
			}
			else if(pRFID == "Reward 4"  && !AnimationPlaying && m_Controller.enabled && RewardType == "NoReward")
			{
				StartCoroutine(m_RunningReward = Boots());
			}
			else if(pRFID == "Reward 5" && !AnimationPlaying && m_Controller.enabled && RewardType == "NoReward")
			{
				StartCoroutine(m_RunningReward = Flibutar());
				
			}
		}
	}
	
	void AddListeners()
	{
		Messenger< string, string >.AddListener( "RfidCardSwiped", onRfidCardSwiped );
		// The unload handler removes itself along with the other two listeners.
		Messenger.AddListener("P429SceneUnload", RemoveListeners);
	
		Messenger.AddListener(ABORT_REWARD, AbortReward);
	}
	
	void RemoveListeners()
	{
		Messenger< string, string >.RemoveListener( "RfidCardSwiped", onRfidCardSwiped );
		Messenger.RemoveListener("P429SceneUnload", RemoveListeners);	
		
		Messenger.RemoveListener(ABORT_REWARD, AbortReward);
	}
	
	
	IEnumerator Jetpack()
	{
		Debug.Log("Jetpack Beginning");
		
		Messenger.Invoke("MainGuiDisableButtons");	// Disable the buttons in the GUIs

		// With one Jetpack running this goes from 0 to 1, so the ending's test for exactly 1 holds
		// and the player is restored.
		RewardsBegun++;
		Debug.Log(RewardsBegun);
		
		AnimationPlaying = true;
		RewardType = "Jetpack";
		
		m_Skin1.SetActiveRecursively(false);
		m_Skin2.SetActiveRecursively(false);
		
		m_Controller.enabled = false;
		
		m_Rewards = Instantiate(Resources.Load("Rewards/MaleJetpack"), m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		m_Rewards.name = "MaleJetpack";
		
		// Turns the reward model 180 degrees about the y axis relative to the player's facing;
		// Dance and Flibutar do the same.
		m_Rewards.transform.Rotate(0, 180, 0);	
		
		yield return new WaitForSeconds(12.9f);
		
		Debug.Log("AnimationPlaying is " + AnimationPlaying);
		
		// Example: a single Jetpack leaves the counter at 1, so this branch runs and returns it to
		// 0.
		if(AnimationPlaying == true && RewardType == "Jetpack" && RewardsBegun == 1)
		{
			Debug.Log("Jetpack Ending");
			
			Messenger.Invoke("MainGuiEnableButtons");
			
			RewardsBegun--;
			Debug.Log(RewardsBegun);
			AnimationPlaying = false;
			// Detaches the player from any parent it was given while the reward played.
			m_Player.transform.parent = null;
			Destroy(m_Rewards);
			
			m_Skin1.SetActiveRecursively(true);
			m_Skin2.SetActiveRecursively(true);
			
			m_Controller.enabled = true;
			
			m_Rewards = null;
			
			RewardType = "NoReward";
		}
		else if(AnimationPlaying == true && RewardType == "Jetpack" && RewardsBegun != 1)
		{
			// When the counter is not 1, this branch only decrements it and restores nothing.
			RewardsBegun--;
			Debug.Log(RewardsBegun);
		}
	}
	
	IEnumerator TitaniumSuit()
	{
		Debug.Log("Titanium Suit Beginning");
		
		AnimationPlaying = true;
		RewardType = "TitaniumSuit";
		
		// Example: index 0 becomes (0 + 1) % 2 = 1, showing the second loaded material.
		m_CurrentMaterialIndex = (m_CurrentMaterialIndex + 1) % m_PlayerMaterialArray.Length;
		m_Skin1.renderer.material = m_PlayerMaterialArray[m_CurrentMaterialIndex];
		
		GameObject Reward = Instantiate(Resources.Load("Rewards/TitaniumFX"), m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		Reward.transform.parent = m_Player.transform;
		Reward.name = "TitaniumFX";
				
		// add an audio source, set the clip, and run the fx
		m_RewardAudioSource = m_Player.AddComponent<AudioSource>();
		// A new AudioSource is added to the player for each run; the ending destroys it.
		m_RewardAudioSource.playOnAwake = false;
		m_RewardAudioSource.volume = 0.6f;
		m_RewardAudioSource.clip = m_TitaniumSuitAudio;
		m_RewardAudioSource.Play();
		
		// Unlike Jetpack, Dance and Flibutar, this reward leaves the controller enabled and the
		// GUI buttons alone, so the player can keep moving.
		yield return new WaitForSeconds(30);
		
		Debug.Log("AnimationPlaying is " + AnimationPlaying);
		
		if(AnimationPlaying == true && RewardType == "TitaniumSuit")
		{
			Debug.Log("Titanium Suit Ending");
			
			AnimationPlaying = false;

			// Example: index 1 becomes (1 + 1) % 2 = 0, returning the skin to the first material.
			m_CurrentMaterialIndex = (m_CurrentMaterialIndex + 1) % m_PlayerMaterialArray.Length;
			m_Skin1.renderer.material = m_PlayerMaterialArray[m_CurrentMaterialIndex];
			
			// This second effect is parented to the player, and its reference is cleared below
			// without destroying it.
			m_Rewards2 = Instantiate(Resources.Load("Rewards/TitaniumFX"), m_Player.transform.position, m_Player.transform.rotation) as GameObject;
			m_Rewards2.transform.parent = m_Player.transform;
			m_Rewards2.name = "TitaniumFX2";
			
			m_Rewards = null;
			m_Rewards2 = null;
			
			RewardType = "NoReward";
						
			// Destroys only the AudioSource component, not the player object it was added to.
			Destroy(m_RewardAudioSource);
		}
	}
	
	IEnumerator Dance()
	{
		Debug.Log("Dance Beginning");
		
		Messenger.Invoke("MainGuiDisableButtons");
		
		AnimationPlaying = true;
		RewardType = "Dance";
		
		m_Skin1.SetActiveRecursively(false);
		m_Skin2.SetActiveRecursively(false);
		
		m_Controller.enabled = false;
		
		m_Rewards = Instantiate(Resources.Load("Rewards/MaleDance"), m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		m_Rewards.name = "MaleDance";
		
		m_Rewards.transform.Rotate(0, 180, 0);		
				
		yield return new WaitForSeconds(13);
		
		Debug.Log("AnimationPlaying is " + AnimationPlaying);
		
		if(AnimationPlaying == true && RewardType == "Dance")
		{
			Debug.Log("Dance Ending");
			
			Messenger.Invoke("MainGuiEnableButtons");
			
			AnimationPlaying = false;
			
			// Dance does not unparent the player before restoring it.
			Destroy(m_Rewards);
			
			m_Controller.enabled = true;
			
			m_Skin1.SetActiveRecursively(true);
			m_Skin2.SetActiveRecursively(true);
		
			RewardType = "NoReward";
		}
	}
		
	IEnumerator Boots()
	{
		Debug.Log("Boots Beginning");

		AnimationPlaying = true;
		RewardType = "Boots";
		
		// Speeds are set to fixed values, and the ending sets them to 6 without reading what they
		// were before.
		m_Controller.walkSpeed = 30;
		m_Controller.trotSpeed = 30;
		m_Controller.runSpeed = 30;
		
		// Boots are placed at the leg positions first; the lines below parent them to the leg
		// bones and then set their scale and position relative to those bones.
		m_Rewards = Instantiate (Resources.Load ("Rewards/Boot"), m_Leftleg.transform.position, m_Player.transform.rotation) as GameObject;
		m_Rewards2 = Instantiate (Resources.Load ("Rewards/Boot"), m_Rightleg.transform.position, m_Player.transform.rotation) as GameObject;
		m_hotFootL = Instantiate (Resources.Load ("Rewards/HotFoot"), m_Leftheel.transform.position, m_Leftheel.transform.rotation) as GameObject;
		m_hotFootR = Instantiate (Resources.Load ("Rewards/HotFoot"), m_Rightheel.transform.position, m_Rightheel.transform.rotation) as GameObject;
		
		m_Rewards.transform.parent = m_Leftleg.transform;	// Parent to Left Leg
		m_Rewards.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);	// change scale
		m_Rewards.transform.localPosition = new Vector3(-0.001725858f, 0.005657178f, 0.001640495f); //change position
		
		m_Rewards2.transform.parent = m_Rightleg.transform;	// Parent to Right Leg
		// The negative x scale mirrors the same boot model for the right leg.
		m_Rewards2.transform.localScale = new Vector3(-1.1f, 1.1f, 1.1f);	// change scale
		m_Rewards2.transform.localPosition = new Vector3(-0.001615126f, 0.005536166f, -0.00158811f);	// change position
		
		m_hotFootL.transform.parent = m_Player.transform;
		m_hotFootR.transform.parent = m_Player.transform;
		
		m_Rewards.name = "BootL";
		m_Rewards2.name = "BootR";
		m_hotFootL.name = "HotFootL";
		m_hotFootR.name = "HotFootR";
		
		// add an audio source, set the clip, and run the fx
		m_RewardAudioSource = m_Player.AddComponent<AudioSource>();
		m_RewardAudioSource.playOnAwake = false;
		m_RewardAudioSource.clip = m_RocketAudio;
		m_RewardAudioSource.Play();
		
		yield return new WaitForSeconds(20);
		
		Debug.Log("AnimationPlaying is " + AnimationPlaying);
		
		if(AnimationPlaying == true && RewardType == "Boots")
		{
			Debug.Log("Boots Ending");
			
			AnimationPlaying = false;
			
			Destroy(m_Rewards);
			Destroy(m_Rewards2);
			
			// The hot-foot objects only stop emitting; they stay parented to the player, and their
			// references are cleared.
			m_hotFootL.particleEmitter.emit = false;
			m_hotFootR.particleEmitter.emit = false;
			
			m_Controller.walkSpeed = 6;
			m_Controller.trotSpeed = 6;
			m_Controller.runSpeed = 6;
			
			m_Rewards = null;
			m_Rewards2 = null;
			m_hotFootL = null;
			m_hotFootR = null;
			
			RewardType = "NoReward";
			
			Destroy(m_RewardAudioSource);
		}
	}
	
	IEnumerator Flibutar()
	{
		Debug.Log("Flibutar Beginning");
	
		Messenger.Invoke("MainGuiDisableButtons");
		
		AnimationPlaying = true;
		RewardType = "Flibutar";
		
		m_Skin1.SetActiveRecursively(false);
		m_Skin2.SetActiveRecursively(false);
		
		m_Controller.enabled = false;
		
		m_Rewards = Instantiate (Resources.Load ("Rewards/MaleFlibutar"), m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		m_Rewards.name = "MaleFlibutar";
	
		m_Rewards.transform.Rotate(0, 180, 0);
		
		yield return new WaitForSeconds(10.3f);
		
		Debug.Log("AnimationPlaying is " + AnimationPlaying);
		
		if(AnimationPlaying == true && RewardType == "Flibutar")
		{
			Debug.Log("Flibutar Ending");
			
			AnimationPlaying = false;
			
			Destroy (m_Rewards);

			m_Controller.enabled = true;
			
			m_Skin1.SetActiveRecursively(true);
			m_Skin2.SetActiveRecursively(true);
			
			m_Rewards = null;
			
			RewardType = "NoReward";
			
			// Flibutar re-enables the GUI buttons last, after the player has been restored.
			Messenger.Invoke("MainGuiEnableButtons");
			
		}
	}
	
	// Steps the running reward past its wait, so its own ending runs now and its coroutine has
	// nothing left when the wait is over. An ended reward steps no further, so nothing happens.
	void AbortReward()
	{
		if(m_RunningReward != null)
			m_RunningReward.MoveNext();
	}
		
	void SetReferences()
	{
		// A leading slash makes Find match only root-level objects, so the scene must contain
		// these exact paths through the player's bone hierarchy.
		m_Player = GameObject.Find ("/Player");
		
		m_Skin1 = GameObject.Find("/Player/Skin1");
		m_Skin2 = GameObject.Find("/Player/Skin2");
		m_Leftleg = GameObject.Find("/Player/Root/LHip/LLeg1/LLeg2/LLeg3Knee/LLeg4");
		m_Rightleg = GameObject.Find("/Player/Root/RHip/RLeg1/RLeg2/RLeg3Knee/RLeg4");
		m_Leftheel = GameObject.Find("/Player/Root/LHip/LLeg1/LLeg2/LLeg3Knee/LLeg4/LLeg5/LAnkle/LBall");
		m_Rightheel = GameObject.Find("/Player/Root/RHip/RLeg1/RLeg2/RLeg3Knee/RLeg4/RLeg5/RAnkle/RBall");
	
	
		// Index 0 must be the normal material, because the index starts at 0 and the Titanium Suit
		// toggles away from it and back.
		m_PlayerMaterialArray = new Material[2];	// set as 2 materials/skins
		m_PlayerMaterialArray[0] = Resources.Load("Rewards/MaleNormal") as Material;
		m_PlayerMaterialArray[1] = Resources.Load("Rewards/MaleTitanium") as Material;
		
		m_CurrentMaterialIndex = 0;
		
	}

}
