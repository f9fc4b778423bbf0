/*
 * Stages the rocket ride in zone 2 from two preferences. With PlayIntro at 2 it plays the spin-up
 * cinematic once, hiding and freezing the player behind a temporary listener. It also sets
 * SpinRocketRide so later loads just show the ride looping slowly; with neither preference set it
 * deactivates its own object. RideStart and Closeup step the view from the main camera to the far
 * and close cameras. OnExitCamera returns control to the player and removes this component, and
 * OnGUI draws the congratulations texture while its flag is set.
 */
using UnityEngine;
using System.Collections;

public class RocketCinematic : MonoBehaviour
{
	private Camera m_MainCamera;
	private Camera m_FarAwayCam;
	private Camera m_CloseUpCam;
	private Camera m_FlingCam;
	private GameObject m_Freakout;
	private GameObject m_RideArm;
	private GameObject m_RocketRide;
	
	private SkinnedMeshRenderer m_PlayersSkin1;
	private SkinnedMeshRenderer m_PlayersSkin2;
	private AudioListener m_PlayerListener;
	private ThirdPersonController m_Controller;
	private Animation m_RideStart;
	private Animation m_FastLoop;
	private GameObject m_Fling;
	private AudioListener m_Listener;
	private const float TEXTURE_WIDTH = 1024.0f;
	private const float TEXTURE_HEIGHT = 573.0f;
	private Zone2ActivityMonitor m_ActivityMonitor;
	public Texture m_CongratsTexture;
	private Vector2 m_TexturePos;
	
	
	private bool m_DisplayTexture;
	
	/// <summary>
	/// Awake runs before Start, so the scene references are ready when Start branches.
	/// </summary>
	void Awake()
	{
		m_DisplayTexture = false;
		SetReferences();
	}
	
	private void Start ()
	{	
	
		SetPlayerReferences();
		
		if ( PlayerPrefs.HasKey( "PlayIntro" ) && PlayerPrefs.GetInt( "PlayIntro" ) == 2 )
		{
			// Playing rocket ride intro.
			PlayerPrefs.DeleteKey( "PlayIntro" );
			// Persists so that later loads take the SpinRocketRide branch instead of replaying the
			// intro.
			PlayerPrefs.SetInt( "SpinRocketRide", 1 );

			// Needed because the player's listener is disabled below; OnExitCamera destroys it.
			m_Listener = gameObject.AddComponent<AudioListener>();
			m_Freakout.SetActiveRecursively(false);
			m_RideArm.SetActiveRecursively( false );
			m_RocketRide.SetActiveRecursively( true );
			m_PlayersSkin1.enabled = false;
			m_PlayersSkin2.enabled = false;
			m_PlayerListener.enabled = false;
			m_Controller.enabled = false;
			m_ActivityMonitor.enabled = false;
			
			//Play the rocket ride rising to max turning rate.
			m_RideStart.Play( "spin upDUPE" );	
		}
		else if ( PlayerPrefs.HasKey("SpinRocketRide") && PlayerPrefs.GetInt( "SpinRocketRide" ) == 1)
		{
			// Player has entered zone 2 again.
			m_Freakout.SetActiveRecursively(false);
			m_RideArm.SetActiveRecursively( false );
			m_RocketRide.SetActiveRecursively( true );
			
			m_FarAwayCam.enabled = false;
			m_Fling.SetActiveRecursively( false );
			
			// Returning players see the ride already spinning, without the spin-up.
			m_RideStart.Play("slower loop");
		}
		else
		{
			m_FarAwayCam.enabled = false;
			m_Fling.SetActiveRecursively( false );
			// Deactivating its own object also stops this component, so none of the cinematic
			// runs.
			gameObject.SetActiveRecursively(false);
		}
	}
	
	private void OnGUI()
	{
		if(m_DisplayTexture)
		{
			// The texture is drawn at a fixed 1024 by 573 pixels regardless of screen size, with
			// its top-left corner at m_TexturePos.
			Rect area = new Rect(m_TexturePos.x, m_TexturePos.y, TEXTURE_WIDTH, TEXTURE_HEIGHT );
			
			GUI.DrawTexture( area, m_CongratsTexture);
		}
	}
	
	private void RideStart()
	{	
		// Switch from main cam to FarAway cam.
		m_MainCamera.enabled = false;
		m_FarAwayCam.enabled = true;
	}
	
	private void Closeup()
	{
		// Switch from FarAway cam to Closeup cam.
		m_FarAwayCam.enabled = false;
		m_CloseUpCam.enabled = true;
	}
	
	IEnumerator Fling()
	{	
		yield break;
	}
	
	private void OnExitCamera()
	{
		m_MainCamera.enabled = true;
		m_FlingCam.camera.enabled = false;
		// The temporary listener is destroyed and the player's re-enabled, leaving one active
		// listener.
		Destroy( m_Listener );
		m_Controller.SetSpeed( 0.0f );
		m_Controller.enabled = true;
		m_PlayersSkin1.enabled = true;
		m_PlayersSkin2.enabled = true;
		m_PlayerListener.enabled = true;
		m_ActivityMonitor.enabled = true;

		// Removing the component ends the cinematic; it cannot run again on this load.
		Destroy( this );
	}
	
	private void SetReferences()
	{ 
		m_MainCamera = GameObject.Find( "/Main Camera" ).camera;
		m_CloseUpCam = GameObject.Find( "/RocketRide/RideAndRiders/CloseUpCam" ).camera;
		m_FarAwayCam = GameObject.Find( "/FarAwayCam" ).camera;
		m_FlingCam = GameObject.Find( "/FlingCam" ).camera;
		
		m_Fling = GameObject.Find( "/FlingGroup" );
		m_FastLoop = GameObject.Find( "/RocketRide" ).animation;
		
		m_Freakout = GameObject.Find( "/Freakout" );
		
		m_RideArm = GameObject.Find("/Environment/zone2/Carn_Zone_2/Rocket_ride/RideArm");
		m_RocketRide = GameObject.Find("/RocketRide");
		
		
		
		// Same Animation component as m_FastLoop; both come from /RocketRide.
		m_RideStart = GameObject.Find( "/RocketRide" ).animation;
		
		m_ActivityMonitor = GameObject.Find( "/ActivityMonitor" ).GetComponent<Zone2ActivityMonitor>();
	}

	private void SetPlayerReferences()
	{
		GameObject player = GameObject.Find( "/Player" );

		if ( player != null )
		{
			m_PlayersSkin1 = player.transform.Find( "Skin1" ).GetComponent<SkinnedMeshRenderer>();
			m_PlayersSkin2 = player.transform.Find( "Skin2" ).GetComponent<SkinnedMeshRenderer>();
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

			// Reached only when all three checks pass, so the player listener stays null after any
			// logged error.
			m_PlayerListener = GameObject.Find( "/Player/HeadBox" ).GetComponent<AudioListener>();
		}
		else
		{
			Debug.LogError( "The '/Player' game object could not be located." );
			return;
		}
	}
}
