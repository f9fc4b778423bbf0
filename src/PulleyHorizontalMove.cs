/*
 * Plays the horizontal pulley animations on Messenger events: PulleyMoveAway plays Front to Back,
 * and PulleyMoveForward plays Back to Front. Listeners are added in Start.
 */
using UnityEngine;

public class PulleyHorizontalMove : MonoBehaviour {
	
	void Start() {
		AddListeners();
	}
	
	void AddListeners() {
		Messenger.AddListener("PulleyMoveAway", OnMovePulleyAway);
		Messenger.AddListener("PulleyMoveForward", OnMovePulleyForward);
		Messenger.AddListener("PulleyRemoveListeners", OnRemovePulleyListeners);
	}
	
	void RemoveListeners() {
		Messenger.RemoveListener("PulleyMoveAway", OnMovePulleyAway);
		Messenger.RemoveListener("PulleyMoveForward", OnMovePulleyForward);
		Messenger.RemoveListener("PulleyRemoveListeners", OnRemovePulleyListeners);
	}
	
	void OnMovePulleyForward() {
		animation.Play("Back to Front");
	}
	
	void OnMovePulleyAway() {
		animation.Play("Front to Back");
	}
	
	/// <summary>
	/// Unsubscribes all three handlers, this one included, so later pulley events no longer move
	/// this object.
	/// </summary>
	void OnRemovePulleyListeners() {
		RemoveListeners();
	}
}
