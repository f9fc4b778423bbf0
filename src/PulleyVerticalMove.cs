/*
 * Maps four Messenger events to vertical pulley animations on this object: bottom to top, middle
 * to bottom, top to bottom and top to middle. Subscriptions are added in Start, and all five are
 * removed together on PulleyRemoveListeners.
 */
using UnityEngine;

public class PulleyVerticalMove : MonoBehaviour {
	
	void Start() {
		AddListeners();
	}
	
	void AddListeners() {
		Messenger.AddListener("PulleyBottomToTop", OnMoveBottomToTop);
		Messenger.AddListener("PulleyMidToBottom", OnMoveMidToBottom);
		Messenger.AddListener("PulleyTopToBottom", OnMoveTopToBottom);
		Messenger.AddListener("PulleyTopToMid", OnMoveTopToMid);
		Messenger.AddListener("PulleyRemoveListeners", OnRemovePulleyListeners);
	}
	
	void RemoveListeners() {
		Messenger.RemoveListener("PulleyBottomToTop", OnMoveBottomToTop);
		Messenger.RemoveListener("PulleyMidToBottom", OnMoveMidToBottom);
		Messenger.RemoveListener("PulleyTopToBottom", OnMoveTopToBottom);
		Messenger.RemoveListener("PulleyTopToMid", OnMoveTopToMid);
		Messenger.RemoveListener("PulleyRemoveListeners", OnRemovePulleyListeners);
	}
	
	void OnMoveBottomToTop() {
		animation.Play("Bottom to Top");
	}
	
	void OnMoveMidToBottom() {
		animation.Play("Middle to Bottom");
	}
	
	void OnMoveTopToBottom() {
		animation.Play("Top to Bottom");
	}
	
	void OnMoveTopToMid() {
		animation.Play("Top to Middle");
	}
	
	/// <summary>
	/// Unsubscribes all five handlers, including this one, so later pulley events no longer animate
	/// this object.
	/// </summary>
	void OnRemovePulleyListeners() {
		RemoveListeners();
	}
}
