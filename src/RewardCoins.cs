/*
 * Runs a timed reward when the player touches a reward coin, and picks the reward from this coin's
 * own object name. OnTriggerEnter hides the coin and starts one of five coroutines. Each coroutine
 * changes the player and records the reward in AnimationPlaying and RewardType, then waits a fixed
 * time. It undoes those changes only if that state still names its own reward. SetReferences,
 * called from Start, finds the player parts by scene path and loads the two player materials that
 * the Titanium Suit swaps between.
 */
using UnityEngine;
using System.Collections;

public class RewardCoins : MonoBehaviour
{
	//All the objects I need access to
	GameObject m_Player;
	GameObject m_Skin1;
	GameObject m_Skin2;
	GameObject m_Leftleg;
	GameObject m_Rightleg;
	GameObject m_Leftheel;
	GameObject m_Rightheel;
	GameObject m_Rewards;
	GameObject m_Rewards2;
	GameObject m_hotFootL;
	GameObject m_hotFootR;

	/// <summary>
	/// Found on m_Player in Start. Each coroutine either disables it or changes its three speed
	/// fields.
	/// </summary>
	ThirdPersonController m_Controller;
	
	/// <summary>
	/// AnimationPlaying and RewardType together record which reward is running. Each coroutine
	/// checks both after its wait before it undoes its changes.
	/// </summary>
	bool AnimationPlaying;
	private string RewardType = "NoReward";
	/// <summary>
	/// Counts Jetpack coroutines started by this component that have not yet finished. The Jetpack
	/// restore step runs only when this reads 1.
	/// </summary>
	private int RewardsBegun = 0;

	private AudioSource m_RewardAudioSource;
	public AudioClip m_TitaniumSuitAudio;
	public AudioClip m_RocketAudio;
	
	Material[] m_PlayerMaterialArray;
	/// <summary>
	/// Index into m_PlayerMaterialArray. TitaniumSuit advances it modulo the array length.
	/// </summary>
	int m_CurrentMaterialIndex;
	
	void Start()
	{
		// Must run first, because the next line reads m_Player, which SetReferences fills.
		SetReferences();
		
		m_Controller = m_Player.GetComponent<ThirdPersonController>();
		m_Controller.SetSpeed(0);
		
		AnimationPlaying = false;	
	}
	
	void OnTriggerEnter(Collider pCollider)
	{
		// The renderer check makes the coin fire once, because the next line hides it. A coin
		// whose name matches none of the five branches is still hidden but starts nothing.
		if (pCollider.name == "Player" && gameObject.renderer.enabled == true) {
			gameObject.renderer.enabled = false;
			if (gameObject.name == "RewardCoin_Jetpack") {
				StartCoroutine(Jetpack());
			}
			else if (gameObject.name == "RewardCoin_TitaniumSuit") {
				StartCoroutine(TitaniumSuit());
			}
			else if (gameObject.name == "RewardCoin_Dance") {
				StartCoroutine(Dance());
			}
			else if (gameObject.name == "RewardCoin_Boots") {
				StartCoroutine(Boots());
			}
			else if (gameObject.name == "RewardCoin_Flibutar") {
				StartCoroutine(Flibutar());
			}
		}
	}		
	
	IEnumerator Jetpack()
	{
		Debug.Log("Jetpack Beginning");
		
		Messenger.Invoke("MainGuiDisableButtons");

		// With a single run the counter goes 0 → 1 here and back to 0 at the restore step. If it
		// reads 2 when the wait ends, this run only decrements it to 1 and leaves the player as it
		// is.
		RewardsBegun ++;
		Debug.Log(RewardsBegun);
		
		AnimationPlaying = true;
		RewardType = "Jetpack";
			
		m_Skin1.SetActiveRecursively(false);
		m_Skin2.SetActiveRecursively(false);
		m_Controller.enabled = false;
		
		m_Rewards = Instantiate(Resources.Load ("Rewards/MaleJetpack"), 
							m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		m_Rewards.name = "MaleJetpack";
		// Turns the spawned model 180 degrees about Y, relative to the player's rotation.
		m_Rewards.transform.Rotate(0, 180, 0);
		
		yield return new WaitForSeconds(12.9f);
		
		Debug.Log("AnimationPlaying is " + AnimationPlaying);
		if (AnimationPlaying == true && RewardType == "Jetpack" && RewardsBegun == 1) {	
		
			Debug.Log("Jetpack Ending");
			
			Messenger.Invoke("MainGuiEnableButtons");	
			
			RewardsBegun --;
			Debug.Log(RewardsBegun);
			
			AnimationPlaying = false;
			m_Player.transform.parent = null;
			Destroy(m_Rewards);
			m_Skin1.SetActiveRecursively(true);
			m_Skin2.SetActiveRecursively(true);
			m_Controller.enabled = true;
			
			m_Rewards = null;
			RewardType = "NoReward";
		}
		
		else if (AnimationPlaying == true && RewardType == "Jetpack" && RewardsBegun != 1) {	
			RewardsBegun--;
			Debug.Log(RewardsBegun);
		}
	}
	
	IEnumerator TitaniumSuit()
	{
		Debug.Log("Titanium Suit Beginning");
		
		AnimationPlaying = true;
		RewardType = "TitaniumSuit";
			
		// With two materials the index goes 0 → 1 here and applies the titanium material. The
		// matching step at the end goes 1 → 0 and puts the normal one back.
		m_CurrentMaterialIndex = (m_CurrentMaterialIndex + 1) % m_PlayerMaterialArray.Length;
		m_Skin1.renderer.material = m_PlayerMaterialArray[m_CurrentMaterialIndex];
			
		// The FX object is kept in a local, so the m_Rewards field is not set here. It is
		// parented to the player and is not destroyed by this method.
		GameObject titaniumFX;
		titaniumFX = Instantiate(Resources.Load("Rewards/TitaniumFX"), 
							m_Player.transform.position, m_Player.transform.rotation) as GameObject;
			
		titaniumFX.transform.parent = m_Player.transform;
		titaniumFX.name = "TitaniumFX";
		
		// A new AudioSource is added to the player for each run and destroyed in the cleanup
		// branch. If that branch is skipped, the source stays on the player.
		m_RewardAudioSource = m_Player.AddComponent<AudioSource>();
		m_RewardAudioSource.playOnAwake = false;
		m_RewardAudioSource.volume = .6f;
		m_RewardAudioSource.clip = m_TitaniumSuitAudio;
		m_RewardAudioSource.Play();
		
		yield return new WaitForSeconds(30.0f);
		
		Debug.Log("AnimationPlaying is " + AnimationPlaying);
		if (AnimationPlaying == true && RewardType == "TitaniumSuit") {	
		
			Debug.Log("Titanium Suit Ending");
			
			AnimationPlaying = false;
			m_CurrentMaterialIndex = (m_CurrentMaterialIndex + 1) % m_PlayerMaterialArray.Length;
			m_Skin1.renderer.material = m_PlayerMaterialArray[m_CurrentMaterialIndex];
	
			// A second FX instance is parented to the player to mark the end of the effect. Its
			// reference is cleared two lines later, so it lives on in the player hierarchy without
			// a handle here.
			m_Rewards2 = Instantiate(Resources.Load("Rewards/TitaniumFX"), 
							m_Player.transform.position, m_Player.transform.rotation) as GameObject;
			m_Rewards2.transform.parent = m_Player.transform;
			m_Rewards2.name = "TitaniumFX2";
			this.m_Rewards = null;
			m_Rewards2 = null;
			RewardType = "NoReward";
			
			Destroy (m_RewardAudioSource);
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
		
		m_Rewards = Instantiate(Resources.Load ("Rewards/MaleDance"), 
							m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		m_Rewards.name = "MaleDance";
		m_Rewards.transform.Rotate(0, 180, 0);
		
		yield return new WaitForSeconds(13.0f);
		
		Debug.Log("AnimationPlaying is " + AnimationPlaying);
		if (AnimationPlaying == true && RewardType == "Dance") {	
		
			Debug.Log("Dance Ending");
			
			Messenger.Invoke("MainGuiEnableButtons");
			
			AnimationPlaying = false;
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
		// All three controller speeds become 30 for the reward. The cleanup sets them to a fixed
		// 6, not to whatever values they had before.
		m_Controller.walkSpeed = 30;
		m_Controller.trotSpeed = 30;
		m_Controller.runSpeed = 30;
		
		m_Rewards = Instantiate (Resources.Load("Rewards/Boot"), 
							m_Leftleg.transform.position, m_Player.transform.rotation) as GameObject;
		m_Rewards2 = Instantiate (Resources.Load("Rewards/Boot"), 
							m_Rightleg.transform.position, m_Player.transform.rotation) as GameObject;
		
		m_hotFootL = Instantiate (Resources.Load("Rewards/HotFoot"), 
							m_Leftheel.transform.position, m_Leftheel.transform.rotation) as GameObject;
		m_hotFootR = Instantiate (Resources.Load("Rewards/HotFoot"), 
							m_Rightheel.transform.position, m_Rightheel.transform.rotation) as GameObject;

	
		// Parenting the boots to the leg bones makes them follow the animation. The fixed local
		// offsets and scale then place them on the bone.
		m_Rewards.transform.parent = m_Leftleg.transform;
		m_Rewards.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		m_Rewards.transform.localPosition = new Vector3(-0.001725858f, 0.005657178f, 0.001640495f);
		m_Rewards2.transform.parent = m_Rightleg.transform;
		// The negative X scale mirrors the right boot so it matches the left one.
		m_Rewards2.transform.localScale = new Vector3(-1.1f, 1.1f, 1.1f);
		m_Rewards2.transform.localPosition = new Vector3(-0.001615126f, 0.005536166f, -0.00158811f);
		

		// The hot-foot effects are parented to the player root, not to the heel bones. They keep
		// the heel position they had when spawned.
		m_hotFootL.transform.parent = m_Player.transform;
		m_hotFootR.transform.parent = m_Player.transform;
		m_Rewards.name = "BootL";
		m_Rewards2.name = "BootR";
		m_hotFootL.name = "HotFootL";
		m_hotFootR.name = "HotFootR";
		
		m_RewardAudioSource = m_Player.AddComponent<AudioSource>();
		m_RewardAudioSource.playOnAwake = false;
		m_RewardAudioSource.clip = m_RocketAudio;
		m_RewardAudioSource.Play();

		yield return new WaitForSeconds(20f);
		
		Debug.Log("AnimationPlaying is " + AnimationPlaying);
		if (AnimationPlaying == true && RewardType == "Boots") {
		
			Debug.Log("Boots Ending");
			
			AnimationPlaying = false;

			Destroy (m_Rewards);
			Destroy (m_Rewards2);
			// The flame objects only stop emitting here and are not destroyed. Their references
			// are then cleared.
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
			
			Destroy (m_RewardAudioSource);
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
		
		m_Rewards = Instantiate(Resources.Load ("Rewards/MaleFlibutar"), 
							m_Player.transform.position, m_Player.transform.rotation) as GameObject;
		// The name must be exactly MaleFlibutar: RockOut's Find paths all begin at a root object
		// called /MaleFlibutar.
		m_Rewards.name = "MaleFlibutar";
		m_Rewards.transform.Rotate(0, 180, 0);
		
		yield return new WaitForSeconds(10.3f);
		
		Debug.Log("AnimationPlaying is " + AnimationPlaying);
		if (AnimationPlaying == true && RewardType == "Flibutar") {	
		
			Debug.Log("Flibutar Ending");
			
			AnimationPlaying = false;
			Destroy(m_Rewards);
			m_Controller.enabled = true;
			m_Skin1.SetActiveRecursively(true);
			m_Skin2.SetActiveRecursively(true);
			m_Rewards = null;
			RewardType = "NoReward";
			
			Messenger.Invoke("MainGuiEnableButtons");
		}		
	}
	
	void SetReferences()
	{
		// A path starting with '/' matches only from the scene root. Any part missing from that
		// exact hierarchy leaves its field null, and the coroutines would then fail where they use
		// it.
		m_Player = GameObject.Find("/Player");
		m_Skin1 = GameObject.Find("/Player/Skin1");
		m_Skin2 = GameObject.Find("/Player/Skin2");
		m_Leftleg = GameObject.Find("/Player/Root/LHip/LLeg1/LLeg2/LLeg3Knee/LLeg4");
		m_Rightleg = GameObject.Find("/Player/Root/RHip/RLeg1/RLeg2/RLeg3Knee/RLeg4");
		m_Leftheel = GameObject.Find("/Player/Root/LHip/LLeg1/LLeg2/LLeg3Knee/LLeg4/LLeg5/LAnkle/LBall");
		m_Rightheel = GameObject.Find("/Player/Root/RHip/RLeg1/RLeg2/RLeg3Knee/RLeg4/RLeg5/RAnkle/RBall");
		
		// Slot 0 holds the normal material and slot 1 the titanium one. This order is what makes
		// the index cycling in TitaniumSuit switch the suit on and then off.
		m_PlayerMaterialArray = new Material[2];
		
		m_PlayerMaterialArray[0] = Resources.Load("Rewards/MaleNormal") as Material;
		m_PlayerMaterialArray[1] = Resources.Load("Rewards/MaleTitanium") as Material;
		
		m_CurrentMaterialIndex = 0;
	}
}
