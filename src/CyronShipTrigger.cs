/*
 * Drives the ship departure sequence. Entering the trigger freezes and moves the player, switches
 * from the main camera and GUI to the takeoff camera, and starts ExitScene. ExitScene plays three
 * voice clips in turn, then the takeoff animation. It then saves progress, broadcasts unload
 * events so listeners detach, and loads m_SceneToLoad.
 */
using UnityEngine;
using System.Collections;

public class CyronShipTrigger : MonoBehaviour {

	private const float LAUNCH_BUTTON_WIDTH = 116f;
	private const float LAUNCH_BUTTON_HEIGHT = 71f;
	
	public string m_SceneToLoad = "none"; //The scene to change to when Cyron is taking off.
	
	private bool m_DisplayGui;
	
	/// <summary>
	/// Needs at least three clips, because ExitScene uses entries 0 to 2 and waits on each clip's
	/// length.
	/// </summary>
	public AudioClip[] m_PalAudioClips; //An array that holds all Pal's Audio
	public GUIStyle m_LaunchStyle;
	
	private Vector2 m_LaunchButtonPos; //The position of the launch button
	
	// Player and Camera
	private GameObject m_Player;
	private ThirdPersonController m_Controller;
	private GameObject m_MainCamera;
	private GameObject m_ShipCamera;
	private Billboard m_ShipGlow;
	private MainGui m_MainGui;

	// Use this for initialization
	void Start () {
		m_Player = GameObject.Find( "Player" );
		m_Controller = m_Player.GetComponent<ThirdPersonController>();
		m_MainCamera = GameObject.Find( "/Main Camera" );
		m_ShipCamera = GameObject.Find( "/TakeoffCamera" );
		m_ShipGlow = GameObject.Find( "/Ship/Outer_glow" ).GetComponent<Billboard>();
		m_MainGui = GameObject.Find( "/Main GUI" ).GetComponent<MainGui>();
		
		// With this achievement already held, the ship raise and hatch animations play as soon as
		// the scene starts.
		if( PlayerData.HasAchievement( 0, 7 ) ) {
			GameObject.Find( "/Ship" ).animation.Play( "Ship Raise" );
			GameObject.Find( "/Ship Hatch" ).animation.Play( "Ship Hatch" );
		}
	}
	
	
	void OnTriggerEnter( Collider pCollider ) {
		// Set the player object and stop movement
		m_Player = GameObject.Find( "Player" );
		 
		m_Controller = m_Player.GetComponent<ThirdPersonController>();
		m_Controller.SetSpeed( 0.0f );
		// Speed is zeroed before the controller is disabled, so the player stays still for the
		// whole sequence.
		m_Controller.enabled = false;
		
		// Move the player to the takeoff area and set the cameras
		m_Player.transform.position = new Vector3(-57.03947f,9.09728f,-0.04147439f);
		Messenger.Invoke("MainGuiDisableButtons");
		m_MainCamera.active = false;
		// Points the glow at the takeoff camera's transform, because the main camera was just
		// deactivated.
		m_ShipGlow.m_Target = m_ShipCamera.transform;
		m_ShipCamera.camera.enabled = true;		
		m_DisplayGui = false;
		m_MainGui.enabled = false;

		StartCoroutine( ExitScene() );
	}
	
	void OnTriggerExit( Collider pCollider ) {
		//Hide the gui
		m_DisplayGui = false;
	}
	
	IEnumerator ExitScene() {
		AudioSource palAudio = GameObject.Find( "/Player/HeadBox" ).GetComponent<AudioSource>();
		palAudio.clip = m_PalAudioClips[0];
		palAudio.Play();
		yield return new WaitForSeconds( m_PalAudioClips[0].length );
		
		palAudio.clip = m_PalAudioClips[1];
		palAudio.Play();
		yield return new WaitForSeconds( m_PalAudioClips[1].length );
		
		palAudio.clip = m_PalAudioClips[2];
		palAudio.Play();
		// The wait on the third clip is 3 seconds short, so takeoff overlaps the end of the clip;
		// a 10 s clip starts takeoff after 7 s.
		yield return new WaitForSeconds( m_PalAudioClips[2].length - 3.0f );
		
		GameObject.Find( "/Ship" ).animation.Play( "Ship Takeoff" );
		yield return new WaitForSeconds( 5.0f );
		
		// Progress is saved only after the 5 second takeoff wait and before the level changes.
		PlayerPrefs.SetInt( "PlayIntro", 1 );
		AchievementSaver saver = AchievementSaver.Initialize();
		saver.Write( 0, 2 );
		
		// In this code, RacuAnimationTriggers drops its listeners on CyronRemoveListeners, and
		// Objective02Trigger and PulleyMoveTrain drop theirs on P429SceneUnload.
		Messenger.Invoke("MainGuiRemoveListeners");
		Messenger.Invoke("CyronRemoveListeners");
		Messenger.Invoke("P429SceneUnload");
		Application.LoadLevel( m_SceneToLoad );
	}
}
