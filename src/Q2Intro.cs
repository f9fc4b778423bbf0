/*
 * Plays the zone 2 opening flyby once, when the PlayIntro preference equals 1. Start disables the
 * controller and activity monitor, adds a temporary listener, swaps the player for a dummy and
 * starts the door and dolly animations; otherwise it just turns the flyby camera off. SeePlayer
 * shows the real player again. PlayerStartsQ2 restores cameras, control and GUI, records an
 * achievement and removes this component.
 */
using UnityEngine;

public class Q2Intro : MonoBehaviour
{
	private Camera m_MainCamera;
	private Camera m_FlybyCamera;
	
	private SkinnedMeshRenderer m_PlayersSkin1;
	private SkinnedMeshRenderer m_PlayersSkin2;
	private AudioListener m_PlayerListener;
	private ThirdPersonController m_Controller;
	private GameObject m_PlayerDummy;
	private AudioListener m_Listener;
	private GameObject m_MainGui;
	private Zone2ActivityMonitor m_ActivityMonitor;

	void Awake()
	{
		m_MainGui = GameObject.Find( "/Main GUI" );
		m_ActivityMonitor = GameObject.Find( "/ActivityMonitor" ).GetComponent<Zone2ActivityMonitor>();
	}
	
	private void Start ()
	{	
		SetReferences();
		if ( PlayerPrefs.HasKey( "PlayIntro" ) && PlayerPrefs.GetInt( "PlayIntro" ) == 1 )
		{
			// Removing the key keeps the flyby from replaying on the next load.
			PlayerPrefs.DeleteKey( "PlayIntro" );
			
			m_Controller.enabled = false;
			m_ActivityMonitor.enabled = false;
			// Added because HidePlayer disables the player's listener; PlayerStartsQ2 destroys it.
			m_Listener = gameObject.AddComponent<AudioListener>();
			HidePlayer();
			animation.Play("Q2 Door Open");
			GameObject.Find( "/CameraParent/Dolly" ).animation.Play( "Q2Flyby" );
		}
		else
		{
			m_FlybyCamera.camera.enabled = false;
		}
	}
	
	private void HidePlayer()
	{
		m_MainCamera.enabled = false;
		m_PlayersSkin1.enabled = false;
		m_PlayersSkin2.enabled = false;
		m_PlayerListener.enabled = false;
		
		m_MainGui.SetActiveRecursively(false);
		Messenger.Invoke("MainGuiDisableButtons");
		// The dummy is shown while the player's meshes are hidden; SeePlayer reverses both.
		m_PlayerDummy.SetActiveRecursively(true);
	}
	
	private void SeePlayer()
	{
		m_PlayersSkin1.enabled = true;
		m_PlayersSkin2.enabled = true;
		m_PlayerDummy.SetActiveRecursively(false);
	}
	
	private void PlayerStartsQ2()
	{
		m_MainCamera.enabled = true;
		m_FlybyCamera.camera.enabled = false;
		Destroy( m_Listener );
		m_PlayerListener.enabled = true;
		
		m_Controller.enabled = true;
		m_ActivityMonitor.enabled = true;
		
		// Enable gui.
		m_MainGui.SetActiveRecursively(true);
		Messenger.Invoke("MainGuiEnableButtons");
		FlashCommUtil.showSwfHideUnity();
		// Through AudioManager this message mutes the global listener volume.
		Messenger.Invoke("MainGuiOsitClicked");
		Messenger.Invoke("MainGuiEnableButtons");
		FlashCommUtil.SendToFlash( "openOsit", "missionMessage" );	
		AchievementSaver achSaver = AchievementSaver.Initialize();
		achSaver.Write( 2, 18 );
		
		// Destroying only this component means none of its methods can run again; the game object
		// stays.
		Destroy(this);
	}
	
	/// <summary>
	/// Only the player lookups are checked. A failed check logs once and returns, and Start
	/// continues regardless.
	/// </summary>
	private void SetReferences()
	{
		m_MainCamera = GameObject.Find( "/Main Camera" ).camera;
		m_FlybyCamera = GameObject.Find( "/CameraParent/Dolly/FlybyCamera" ).camera;
		
		GameObject player = GameObject.Find( "/Player" );
		m_PlayerDummy = GameObject.Find( "/PlayerDummy" );

		if ( player != null )
		{
			m_PlayersSkin1 = player.transform.Find( "Skin1" ).GetComponent<SkinnedMeshRenderer>();
			m_PlayersSkin2 = player.transform.Find( "Skin2" ).GetComponent<SkinnedMeshRenderer>();
			m_PlayerListener = player.transform.Find( "HeadBox" ).GetComponent<AudioListener>();
			m_Controller = player.GetComponent<ThirdPersonController>();
			
			if ( m_Controller == null )
			{
				Debug.LogError( "The 'ThirdPersonController' component could not be found on the '/Player' game object." );
				return;
			}
			else if ( m_PlayersSkin1 == null )
			{
				Debug.LogError( "The 'SkinnedMeshRenderer' component could not be found on the '/Player/Skin1' game object." );
				return;
			}
			else if ( m_PlayersSkin2 == null )
			{
				Debug.LogError( "The 'SkinnedMeshRenderer' component could not be found on the '/Player/Skin2' game object." );
				return;
			}
		}
		else
		{
			Debug.LogError( "The '/Player' game object could not be located." );
			return;
		}
	}
}
