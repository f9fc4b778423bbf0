/*
 * Sets up the male jetpack. Awake caches the controller, animation, character controller and audio
 * components on this object and calls SetSpeed(0). Start then looks up the jet light and three jet
 * objects by absolute path under MaleJetpack and switches the light off. Collide is a coroutine
 * that moves the character controller's center 0.7 seconds after it starts.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Jet pack script for the male character.
/// Controls the animation play back for the jet pack.
/// </summary>
public class JetpackMoveUp : MonoBehaviour {

	private ThirdPersonController		m_JetpackController;

    private ThirdPersonController       m_Controller;
	
	private GameObject					m_Skin1;
	
	private GameObject					m_Skin2;
	
	private PlayerAnimation				m_JetpackAnim;
    
    private CharacterController         m_Hitbox;

    private Light                       m_JetLight;

    private GameObject                  m_CenterJet;

    private GameObject                  m_LeftJet;

    private GameObject                  m_RightJet;

    private AudioSource                 m_JetpackAudioSource;

    /////////////////////////////////////////
    void Awake () {
        m_JetpackController = GetComponent<ThirdPersonController>();
		m_JetpackController.SetSpeed(0);
		m_JetpackAnim = GetComponent<PlayerAnimation>();
        m_Hitbox = GetComponent<CharacterController>();
        m_JetpackAudioSource = GetComponent<AudioSource>();
     }


    /////////////////////////////////////////
    void Start () {
        // GameObject.Find returns null if this hierarchy is renamed or absent, and reading .light
        // on that null throws here.
        m_JetLight = GameObject.Find("/MaleJetpack/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/JetFX/JetpackLight").light;
		m_JetLight.enabled = false;
		
		m_CenterJet = GameObject.Find("/MaleJetpack/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/JetFX/CenterJet");
		m_LeftJet 	= GameObject.Find("/MaleJetpack/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/JetFX/LeftJet");
		m_RightJet 	= GameObject.Find("/MaleJetpack/Root/Spine1/Spine2/Spine3/Spine4/Spine5/Spine6/JetFX/RightJet");
    }
		
	
	/////////////////////////////////////////
	IEnumerator Collide()
		{
            yield return new WaitForSeconds(0.7f);
            // Only the center changes; the character controller's height and radius stay as they
            // were.
            m_Hitbox.center = new Vector3(0.0f, -0.02561068f, 0.0f);
		}

	// File End	
	}
