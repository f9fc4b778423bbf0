using UnityEngine;
using System.Collections;

public class Button : Touchable {

	public string buttonName;
	public Texture2D upTextureId;
	public Texture2D downTextureId;
	public Texture2D disabledTextureId;
	public bool twoStates;

	public bool radio;

	private bool pressed;

	public override string GetTouchableType ()
	{
		return "button";
	}

	/// <summary>
	/// Resets both button either down or up status.
	/// </summary>
	public override void Reset(){
		nukontroller.SetStatus(buttonName, "false");
	}

	/// <summary>
	/// Gets the descriptor.
	/// </summary>
	/// <returns>The descriptor.</returns>
	public override Hashtable GetDescription(){
		Hashtable res = base.GetDescription();
		res.Add("buttonName", buttonName);
		// The up and down textures must be set; only the disabled one may be left null.
		res.Add("upTextureId", upTextureId.name);
		res.Add("downTextureId", downTextureId.name);
		if(null != disabledTextureId){
			res.Add("disabledTextureId", disabledTextureId.name);
		}
		res.Add("twoStates", twoStates);

		return res;
	}
	
	/// <summary>
	/// Updates the status.
	/// Callback from MessageHub
	/// </summary>
	/// <param name="jsonObject">JSON object.</param>
	public override void UpdateStatus(Hashtable jsonObject){
		// A missing or non-string "pressed" counts as released.
		string newStatus = jsonObject["pressed"] as string;
		bool currentState = newStatus == "true";
		// If the button was pressed
		if(pressed && !currentState){
			// It was just released.
			// We have to use this method so the events will be sent from the main thread
			nukontroller.SetButtonUp(buttonName);
		}
		// If the button wasn't pressed
		else if(!pressed){
			// And just became pressed
			// setting the down state
			if(currentState){
				nukontroller.SetButtonDown(buttonName);
			}
		}
		// Finally, we store the internal current status as the current status.
		pressed = currentState;
		// Stored as received, so a missing value is stored as null and GetButton reads false.
		nukontroller.SetStatus(buttonName, newStatus);
	}
}
