/*
 * Runs the zone 1 opening cutscene once, when the PlayIntro preference equals 1. Start finds the
 * scene objects and then takes one of two branches. With an intro pending it freezes and hides the
 * player, hides the GUI and adds a temporary listener. Otherwise it marks the intro as skipped and
 * goes straight to the main camera. BeginIntro then starts a coroutine that plays three dialog
 * clips from the ship camera and hands control back through PlayerExitsShip; m_SkipMethod is the
 * shared flag that makes both of those later steps do nothing after the skip branch.
 */
using UnityEngine;
using System.Collections;

public class CarnivalIntro : MonoBehaviour
{
	private Camera m_MainCamera;
	private Camera m_ShipCamera;
	private AudioListener m_Listener;
	private Billboard m_ShipGlow;
	
	public AudioClip[] m_PalAudioClips;
	
	private bool m_SkipMethod = false;
	
	private SkinnedMeshRenderer m_PlayersSkin1;
	private SkinnedMeshRenderer m_PlayersSkin2;
	private AudioListener m_PlayerListener;
	private ThirdPersonController m_Controller;
	private SplorbItemInstantiator m_SplorbInstantiator;
	private GameObject m_MainGui;
	private ActivityMonitor m_ActivityMonitor;

	/// <summary>
	/// Awake runs before Start, so the GUI and activity monitor are found before Start disables
	/// them.
	/// </summary>
	void Awake()
	{
		m_MainGui = GameObject.Find( "/Main GUI" );
		m_ActivityMonitor = GameObject.Find( "/ActivityMonitor" ).GetComponent<ActivityMonitor>();
	}
	
	private void Start ()
	{	
		SetReferences();
		m_SkipMethod = false;
		
		//Play zone 1 intro
		if ( PlayerPrefs.HasKey( "PlayIntro" ) && PlayerPrefs.GetInt( "PlayIntro" ) == 1 )
		{
			// Deleting the key means the intro plays only once; a later load takes the skip
			// branch.
			PlayerPrefs.DeleteKey( "PlayIntro" );
			
			m_Controller.SetSpeed( 0.0f );
			m_Controller.enabled = false;
			m_SplorbInstantiator.enabled = false;
			m_ActivityMonitor.enabled = false;
			m_PlayersSkin1.enabled = false;
			m_PlayersSkin2.enabled = false;
			m_PlayerListener.enabled = false;
			
			Messenger.Invoke("MainGuiDisableButtons");
			m_MainGui.SetActiveRecursively(false);
			
			// The player's head listener was just disabled, so this temporary listener on this
			// object keeps the cutscene audible; PlayerExitsShip destroys it.
			m_Listener = gameObject.AddComponent<AudioListener>();
		}
		else
		{
			m_SkipMethod = true;
			m_MainCamera.enabled = true;
			m_ShipCamera.enabled = false;
			
			m_MainCamera.GetComponent<AudioSource>().Play();
		}
	}
	
	private void BeginIntro()
	{
		if ( m_SkipMethod == false )
		{
			StartCoroutine( BeginShipDialog() );
		}
	}

	IEnumerator BeginShipDialog()
	{
		m_ShipGlow.m_Target = m_ShipCamera.transform;
		
		m_ShipCamera.enabled = true;
		m_MainCamera.enabled = false;
		
		AudioSource audio = gameObject.AddComponent<AudioSource>();
		
		/// First Speech line begins
		audio.clip = m_PalAudioClips[ 0 ];
		audio.Play();
		// Each of the first two lines waits the clip length plus half a second, e.g. a 3.2 s clip
		// waits 3.7 s; the third line has no pause. At least three clips must be assigned.
		yield return new WaitForSeconds( m_PalAudioClips[ 0 ].length + 0.5f );
		
		/// Second Speech line begins
		audio.clip = m_PalAudioClips[ 1 ];
		audio.Play();
		yield return new WaitForSeconds( m_PalAudioClips[ 1 ].length + 0.5f );
		
		/// Third Speech line begins
		audio.clip = m_PalAudioClips[ 2 ];
		audio.Play();
		yield return new WaitForSeconds( m_PalAudioClips[ 2 ].length );
		
		Destroy( audio );
		/// Player gets his controls back 
		PlayerExitsShip();
	}

	private void PlayerExitsShip()
	{
		if ( m_SkipMethod == false )
		{
			//Enable the controls
			m_ActivityMonitor.enabled = true;
			m_MainCamera.enabled = true;
			m_ShipCamera.enabled = false;
			// The temporary listener is removed and the player's own listener re-enabled, so only
			// one listener stays active.
			Destroy( m_Listener );
			m_PlayersSkin1.enabled = true;
			m_PlayersSkin2.enabled = true;
			m_PlayerListener.enabled = true;
			
			m_Controller.SetSpeed( 0.0f );
			m_Controller.enabled = true;
			m_ShipGlow.m_Target = m_MainCamera.transform;
			m_SplorbInstantiator.enabled = true;
			
			m_MainCamera.GetComponent<AudioSource>().Play();
			
			// Enable gui.
			m_MainGui.SetActiveRecursively(true);
			Messenger.Invoke("MainGuiEnableButtons");
			// Through AudioManager this message sets the global listener volume to zero.
			Messenger.Invoke( "MainGuiOsitClicked" );
			FlashCommUtil.SendToFlash( "openMap", "" );	
		}
	}
	
	/// <summary>
	/// Errors are only logged. The first failed check returns, so later checks are skipped, and
	/// Start still continues with whatever was found.
	/// </summary>
	private void SetReferences()
	{
		GameObject player = GameObject.Find( "/Player" );
		m_MainCamera = GameObject.Find( "/Main Camera" ).camera;
		m_ShipCamera = GameObject.Find( "/ShipCamera" ).camera;
		m_ShipGlow = GameObject.Find( "/Environment/go_miscellaneous/Ship_Land/Outer_glow" ).GetComponent<Billboard>();

		if ( player != null )
		{
			m_PlayersSkin1 = player.transform.Find( "Skin1" ).GetComponent<SkinnedMeshRenderer>();
			m_PlayersSkin2 = player.transform.Find( "Skin2" ).GetComponent<SkinnedMeshRenderer>();
			m_PlayerListener = player.transform.Find( "HeadBox" ).GetComponent<AudioListener>();
			m_Controller = player.GetComponent<ThirdPersonController>();
			m_SplorbInstantiator = player.GetComponent<SplorbItemInstantiator>();
			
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
			
		if ( m_MainCamera == null )
		{
			Debug.LogError( "The '/Main Camera' game object could not be located." );
			return;
		}
		
		
		if ( m_ShipCamera == null )
		{
			Debug.LogError( "The '/ShipCamera' game object could not be located." );
			return;
		}
		
		if ( m_ShipGlow == null )
		{
			Debug.LogError( "The 'Glow' game object of the ship could not be located.");
			return;
		}
	}
}
