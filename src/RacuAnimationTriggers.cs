/*
 * Switches Racu's animation on Messenger events, cross-fading over half a second to idle
 * breathing, intro speech, talk loop or thumbs up. Listeners are added in Awake. All five are
 * removed on CyronRemoveListeners, which CyronShipTrigger broadcasts before loading its next
 * scene.
 */
using UnityEngine;

public class RacuAnimationTriggers : MonoBehaviour {

	void Awake() {
		Messenger.AddListener("CyronRacuIdle", OnRacuIdle);
		Messenger.AddListener("CyronRacuIntro", OnRacuIntro);
		Messenger.AddListener("CyronRacuTalk", OnRacuTalk);
		Messenger.AddListener("CyronRacuThumbsUp", OnRacuThumbsUp);
		Messenger.AddListener("CyronRemoveListeners", OnRemoveListeners);
	}
	
	/*---------------------------------------------------------*/
	// Responses to animation changes
	void OnRacuIdle() {
		animation.CrossFade("Idle_Breathing", 0.5f);
	}
	
	void OnRacuIntro() {
		animation.CrossFade("Intro_Speach", 0.5f);
	}
	
	void OnRacuTalk() {
		animation.CrossFade("talk_loop", 0.5f);

	}
	
	void OnRacuThumbsUp() {
		animation.CrossFade("Racu_Thumbs_up", 0.5f);
	}
	
	void OnRemoveListeners() {
		Messenger.RemoveListener("CyronRacuIdle", OnRacuIdle);
		Messenger.RemoveListener("CyronRacuIntro", OnRacuIntro);
		Messenger.RemoveListener("CyronRacuTalk", OnRacuTalk);
		Messenger.RemoveListener("CyronRacuThumbsUp", OnRacuThumbsUp);		
		Messenger.RemoveListener("CyronRemoveListeners", OnRemoveListeners);
	}
}
