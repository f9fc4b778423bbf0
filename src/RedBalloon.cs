/*
 * Grows this object while expansion is switched on, and pops it once it passes a size limit.
 * Expand sets the flag and Update scales the object each frame. At the limit it broadcasts
 * Red_Ballon_Popped, shrinks the balloon to nothing and spawns confetti. On the first pop it also
 * reveals the machine part that Awake cached and hid, and plays the win sound through an
 * AudioSource that Start adds to the Player.
 */
using UnityEngine;
using System.Collections;

public class RedBalloon : MonoBehaviour
{
    #region Private Variables

    private bool m_ExpandingBalloon;
    private GameObject m_SplorbObject;
    private AudioSource m_FeedbackAudioSource;
    
    #endregion
    
    #region Public Variables
    
    public AudioClip m_WinAudio;
    
    #endregion
    
    #region Initialization
    
    public void Awake()
    {
        m_SplorbObject = GameObject.Find( "/Balloon Machine Part" );
        // Hidden here so the part appears only when the balloon first pops; the active check in
        // Update relies on this starting state.
        m_SplorbObject.SetActiveRecursively( false );
        m_ExpandingBalloon = false;
    }
    
    public void Start()
    {
        m_FeedbackAudioSource = GameObject.Find( "/Player" ).AddComponent<AudioSource>();
    }
    
    #endregion
    
    #region Public Methods
    
    public void Expand(bool pExpand)
    {
        m_ExpandingBalloon = pExpand;
    }
    
    #endregion
    
    #region MonoBehaviour Overrides
    
    private void Update()
    {
        if( m_ExpandingBalloon )
        {
            // Growth is 0.1 per frame, so it depends on frame rate: from a scale of 1 it takes
            // about 140 frames to pass 15. Only the x axis is read, so the scale is always
            // rewritten as uniform.
            float _scale = transform.localScale.x + 0.1f;
            transform.localScale = new Vector3( _scale, _scale, _scale );
            
            if( _scale > 15.0f )
            {
                Messenger.Invoke( "Red_Ballon_Popped" );
                // Zero out the scale to make the balloon disappear
                transform.localScale = new Vector3( 0.0f, 0.0f, 0.0f );
                m_ExpandingBalloon = false;
                
                // Trigger particleEffect
                Object _Prefab = Resources.Load("ClownSquirtGame/Confetti");
                Vector3 _Position = new Vector3(16.10346f, 10.06838f, -41.9958f);

                GameObject _ParticleEffect = Instantiate( _Prefab, _Position, Quaternion.Euler(Vector3.zero) ) as GameObject;
                
                // A balloon expanded again after popping grows from zero and pops anew, but this
                // check limits the reveal, sound and animations to the first pop.
                if( m_SplorbObject.active == false )
                {
                    m_SplorbObject.SetActiveRecursively( true );
                    StartCoroutine( PlayAnimations() );
                }
                
                _ParticleEffect.name = "PopParticles";
            }
        }
    }
    
    #endregion
    
    #region Public Methods
    
    /**
     * Handles starting the Splorb animations
     */
    private IEnumerator PlayAnimations()
    {
        m_FeedbackAudioSource.clip = m_WinAudio;
        m_FeedbackAudioSource.Play();
        m_SplorbObject.animation.Play( "BalloonMachinePieceHop" );
        
        yield return new WaitForSeconds( 1.5f );
        
        m_SplorbObject.animation.wrapMode = WrapMode.Loop;
        m_SplorbObject.animation.Play( "BalloonMachinePieceSpin" );
    }
    
    #endregion
}
