/*
 * Gives the male player 20 seconds of fast boots. A run starts either from keypad 5 while Skin1 is
 * active or from an RFID swipe reported as "Reward 4" through Messenger. The Boots coroutine
 * raises all three controller speeds to 30 and attaches boot models to both leg bones and hot-foot
 * effects at the heels. After the wait it destroys them and sets the speeds to 6. AnimationPlaying
 * is shared by both triggers and blocks a second run. Listeners are added in Awake and removed
 * when P429SceneUnload arrives.
 */
using System.Collections;

using UnityEngine;

/// <summary>
/// Boots script for male character.
/// Gives the player fast boots for a while. 
/// </summary>
public class MaleBoots : MonoBehaviour 
	{
		private GameObject m_Player;
		private GameObject m_Skin1;
		private GameObject m_Skin2;

		private GameObject m_Leftleg;
		private GameObject m_Rightleg;
		private GameObject m_Leftheel;
		private GameObject m_Rightheel;
		
		private ThirdPersonController m_Controller;
		
		private bool AnimationPlaying;

    /////////////////////////////////////////
	private void Awake()
			{
				m_Player      = GameObject.Find ("/Player");
				m_Skin1 	  = GameObject.Find ("/Player/Skin1");
				m_Skin2 	  = GameObject.Find ("/Player/Skin2");
				m_Leftleg     = GameObject.Find ("/Player/Root/LHip/LLeg1/LLeg2/LLeg3Knee/LLeg4");
				m_Rightleg    = GameObject.Find ("/Player/Root/RHip/RLeg1/RLeg2/RLeg3Knee/RLeg4");
				m_Leftheel    = GameObject.Find ("/Player/Root/LHip/LLeg1/LLeg2/LLeg3Knee/LLeg4/LLeg5/LAnkle/LBall");
				m_Rightheel   = GameObject.Find ("/Player/Root/RHip/RLeg1/RLeg2/RLeg3Knee/RLeg4/RLeg5/RAnkle/RBall");
				
				AddListeners();
			}
		
    /////////////////////////////////////////
	private void Start () 
			{
				m_Controller = m_Player.GetComponent<ThirdPersonController>();
				m_Controller.SetSpeed(0);
				AnimationPlaying = false;
			}

    /////////////////////////////////////////
	private void Update () 
			{	
				// Unlike the RFID path, the key path also requires Skin1 to be active, so it
				// cannot start while a skin-hiding reward is playing.
				if(Input.GetKeyDown(KeyCode.Keypad5) && !AnimationPlaying && m_Skin1.active)
				{
					 StartCoroutine(Boots());
				}
			}
		
    /////////////////////////////////////////
		private void AddListeners()
        {
            Messenger<string, string>.AddListener("RfidCardSwiped"  , onRfidCardSwiped);
            Messenger.AddListener("P429SceneUnload"                 , RemoveListeners);
        }


        /////////////////////////////////////////
        private void RemoveListeners()
        {
            Messenger<string, string>.RemoveListener("RfidCardSwiped", onRfidCardSwiped);
            // The unload handler removes itself as well, so a later unload message does not call
            // it again.
            Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
        }

		
        /////////////////////////////////////////
        private void onRfidCardSwiped(string pRFID, string pTag) {
			Debug.Log ("pRFID: " + pRFID + " " + pTag);
			// The tag is only logged; the card ID alone selects this reward.
			if(pRFID == "Reward 4" && !AnimationPlaying)
			{
				StartCoroutine(Boots());
			}
        }

    /////////////////////////////////////////
    private IEnumerator Boots()
    {
            AnimationPlaying = true;

            // All three gaits get the same value, so the player moves at 30 whichever gait the
            // controller picks.
            m_Controller.walkSpeed = 30;
            m_Controller.trotSpeed = 30;
            m_Controller.runSpeed  = 30;

            Debug.Log("I ran so far away");

            var aBootL = Instantiate(Resources.Load("Rewards/Boot"), m_Leftleg.transform.position,
                                                                     m_Player.transform.rotation) as GameObject;
            var aBootR = Instantiate(Resources.Load("Rewards/Boot"), m_Rightleg.transform.position,
                                                                     m_Player.transform.rotation) as GameObject;
            var aHotFootL = Instantiate(Resources.Load("Rewards/HotFoot"), m_Leftheel.transform.position,
                                                                           m_Leftheel.transform.rotation) as GameObject;
            var aHotFootR = Instantiate(Resources.Load("Rewards/HotFoot"), m_Rightheel.transform.position,
                                                                           m_Rightheel.transform.rotation) as GameObject;

            // Each boot is parented to its leg bone before its scale and local position are set.
            // Those values are therefore relative to the bone, and the boot follows the leg's
            // animation.
            aBootL.transform.parent      = m_Leftleg.transform;
            aBootL.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            aBootL.transform.localPosition = new Vector3(-0.001725858f, 0.005657178f, 0.001640495f);
            aBootR.transform.parent      = m_Rightleg.transform;
            // The negative x scale mirrors the same Boot prefab so it fits the right leg.
            aBootR.transform.localScale = new Vector3(-1.1f, 1.1f, 1.1f);
            aBootR.transform.localPosition = new Vector3(-0.001615126f, 0.005536166f, -0.00158811f);
            // The hot-foot effects hang from the player root rather than the heels, so they keep
            // their spawn offset from the player instead of following the foot animation.
            aHotFootL.transform.parent      = m_Player.transform;
            aHotFootR.transform.parent      = m_Player.transform;

			aBootL.name = "BootL";
			aBootR.name = "BootR";
			aHotFootL.name = "HotFootL";
			aHotFootR.name = "HotFootR";
            
            yield return new WaitForSeconds(20);

            Destroy(aBootL);
            Destroy(aBootR);
            // Emission stops and the hot-foot objects go with the boots, so no reward leaves them
            // under the player.
            aHotFootL.particleEmitter.emit = false;
            aHotFootR.particleEmitter.emit = false;
            Destroy(aHotFootL);
            Destroy(aHotFootR);

            // The speeds are set to 6 rather than restored from saved values, so any speed the
            // controller had before the boots is lost.
            m_Controller.walkSpeed = 6;
            m_Controller.trotSpeed = 6;
            m_Controller.runSpeed  = 6;
            AnimationPlaying = false;
	}


    }
