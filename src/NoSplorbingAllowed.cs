/*
 * Reacts to a "SplorbFailed" message by playing a clip chosen by splorb type and drawing an icon
 * at screen centre for a short time. Awake subscribes to the messages and disables the component,
 * so Update and OnGUI run only after a failure enables it. Update disables it again once the stop
 * time has passed. The scene-unload message unsubscribes both handlers.
 */
using UnityEngine;

public class NoSplorbingAllowed : MonoBehaviour
{
	#region Constants
	private const float ICON_WIDTH = 71;
	private const float ICON_HEIGHT = 71;
	private const int ICON_DURATION = 2;
	#endregion Constants


	#region Exposed Atttributes
	public AudioClip[] m_AudioClips;
	#endregion Exposed Attributes


	#region Attributes
	private AudioSource m_AudioSource;
	public Texture m_Icon;
	private Vector2 m_IconCoordinates;
	private float m_StopTime;
	#endregion Attributes


	#region Unity Defaults
	void Awake()
	{
		AddListeners();
		enabled = false;
	}

	void Update()
	{
		if( Time.fixedTime > m_StopTime )
			enabled = false;
	}

	void OnGUI()
	{
		Rect iconPosition = new Rect( m_IconCoordinates.x, m_IconCoordinates.y, ICON_WIDTH, ICON_HEIGHT ); 
		
		GUI.DrawTexture( iconPosition, m_Icon );
	}
	#endregion Unity Defaults


	#region Class Methods
	void AddListeners()
	{
		Messenger.AddListener( "P429SceneUnload", RemoveListeners );
		
		Messenger<SplorbTypes>.AddListener( "SplorbFailed", OnFailedSplorbing );
	}
	
	void RemoveListeners()
	{
		Messenger.RemoveListener( "P429SceneUnload", RemoveListeners );
		
		Messenger<SplorbTypes>.RemoveListener( "SplorbFailed", OnFailedSplorbing );
	}
	
	void OnFailedSplorbing( SplorbTypes pSplorb )
	{
		if( m_AudioSource == null )
		{
			// The AudioSource is created on the first failure, attached to the player's head
			// object, and reused after that.
			m_AudioSource = GameObject.Find( "/Player/HeadBox" ).AddComponent<AudioSource>();
			m_AudioSource.playOnAwake = false;

		}
		
		
		// m_AudioClips needs at least five clips, matched by index to the cases in this order; any
		// other type, such as NONE, clears the clip, so Play makes no sound.
		switch( pSplorb )
		{
		case SplorbTypes.LEVER_FULCRUM:
			m_AudioSource.clip = m_AudioClips[ 0 ];
			break;
			
		case SplorbTypes.INCLINE:
			m_AudioSource.clip = m_AudioClips[ 1 ];
			break;
			
		case SplorbTypes.SCREW:
			m_AudioSource.clip = m_AudioClips[ 2 ];
			break;

		case SplorbTypes.PULLEY:
			m_AudioSource.clip = m_AudioClips[ 3 ];
			break;

		case SplorbTypes.WHEEL_AXLE:
			m_AudioSource.clip = m_AudioClips[ 4 ];
			break;

		default:
			m_AudioSource.clip = null;
			break;
		}
	
		m_AudioSource.Play();
		// The icon stands in the middle of the screen for ICON_DURATION seconds.
		m_IconCoordinates = new Vector2( ( Screen.width - ICON_WIDTH ) / 2, ( Screen.height - ICON_HEIGHT ) / 2 );
		// Example: a failure at fixed time 10 keeps the icon up until Update first sees a time
		// past 12.
		m_StopTime = Time.fixedTime + ICON_DURATION;
		enabled = true;
	}
	#endregion Class Methods
}
