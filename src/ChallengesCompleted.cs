/*
 * Tracks the green and purple balloon-popped messages, saves an achievement for each, and once
 * both are popped and the combined award is not yet saved, plays a win clip, saves a third
 * achievement and notifies the GUI and the Flash side. Awake seeds the popped and awarded flags
 * from PlayerData and subscribes the handlers. Start attaches the win audio to the player.
 * Listeners are removed again by the "P429SceneUnload" message.
 */
using UnityEngine;


/*
	This component is in charge of the sound and the achievement saving process once the 
	2 challenges of zone2 were completed
	
*/
public class ChallengesCompleted : MonoBehaviour
{
	
	private bool m_SplorbAwarded;
	private GreenShootGui m_GreenGui;
	private PurpleShootGui m_PurpleGui;
	
	private AudioSource m_FeedbackAudioSource = null;
	
	public AudioClip m_WinAudio = null;
	
	private bool m_GreenBalloonPopped;
	private bool m_PurpleBalloonPopped;
	
	
	
	public ChallengesCompleted()
	{}
	
	
	
	public void Awake() {
		
		m_GreenGui = GameObject.Find("/Challenges/GreenChallenge/Colliders/ShootGuiCollider").GetComponent<GreenShootGui>();
		m_PurpleGui = GameObject.Find("/Challenges/PurpleChallenge/Colliders/ShootGuiCollider").GetComponent<PurpleShootGui>();
		
		if( m_GreenGui == null || m_PurpleGui == null ){
			Debug.LogError("Could not locate a ShootGui component.");
			return;
		}
		
		PlayerData.Initialize();
		
		// Seeding from saved achievements means popping only the remaining balloon on a later
		// visit still completes the pair.
		m_GreenBalloonPopped = PlayerData.HasAchievement( 5, 6 );
		m_PurpleBalloonPopped = PlayerData.HasAchievement( 5, 7 );
				
		// Guards against granting the combined award twice when it was already saved.
		m_SplorbAwarded = PlayerData.HasAchievement( 5, 2 );
		
		
		AddListeners();
			
				
	}
	
	private void AddListeners(){
		
		Messenger.AddListener("Green_Ballon_Popped", this.OnGreenBalloonPopped );		
		Messenger.AddListener("Purple_Ballon_Popped", this.OnPurpleBalloonPopped );		
		// RemoveListeners unregisters itself as well, so the unload message clears all three
		// subscriptions.
		Messenger.AddListener("P429SceneUnload", this.RemoveListeners);
		
	}
	
	private void RemoveListeners(){
		
		
		Messenger.RemoveListener("Green_Ballon_Popped", this.OnGreenBalloonPopped );		
		Messenger.RemoveListener("Purple_Ballon_Popped", this.OnPurpleBalloonPopped );			
		Messenger.RemoveListener("P429SceneUnload", this.RemoveListeners);
		
	}
	
	private void Start(){
		
		// A new AudioSource is added to the player object, and its clip is set here so
		// OnBalloonPopped only has to call Play.
		m_FeedbackAudioSource 			= 	GameObject.Find("/Player").AddComponent<AudioSource>();
		m_FeedbackAudioSource.playOnAwake = false;
		m_FeedbackAudioSource.clip 		= m_WinAudio;
		
	}
	
	
	
	private void OnGreenBalloonPopped(){
		
		// Unsubscribing first means a repeated popped message writes the achievement only once.
		Messenger.RemoveListener("Green_Ballon_Popped", this.OnGreenBalloonPopped );
		
		AchievementSaver achievements = AchievementSaver.Initialize();
		achievements.Write( 5, 6 );
		
		m_GreenBalloonPopped = true;
		
		// Only the handler whose pop completes the pair disables its own challenge GUI.
		if( !m_SplorbAwarded && BothBalloonPopped() ){
			OnBalloonPopped();
			m_GreenGui.enabled = false;
		}
		
	}
	
	
	private void OnPurpleBalloonPopped(){
		
		Messenger.RemoveListener("Purple_Ballon_Popped", this.OnPurpleBalloonPopped );
		
		AchievementSaver achievements = AchievementSaver.Initialize();
		achievements.Write( 5, 7 );
		
		m_PurpleBalloonPopped = true;
		
		if( !m_SplorbAwarded && BothBalloonPopped() ){
			OnBalloonPopped();
			m_PurpleGui.enabled = false;
		}
		
	}
	
	
	private void OnBalloonPopped(){
		
		m_FeedbackAudioSource.Play();
		
		m_SplorbAwarded = true;
		
		//send the event to the flash communication
		//to be able to display the splorb item added noncanoncial window
		Messenger<string>.Invoke( "SplorbItemScanned", "screwGun" );
		
		AchievementSaver achievements = AchievementSaver.Initialize();
		achievements.Write( 5, 2 );
		
		Messenger.Invoke("MainGuiOsitClicked");
		
		FlashCommUtil.SendToFlash( "openSplorb", "screwGun" );
		
	}
	
	private bool BothBalloonPopped(){
			
		return m_PurpleBalloonPopped && m_GreenBalloonPopped;	
		
	}
	
}
