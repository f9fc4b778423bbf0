/*
 * Links Unity with the page that hosts it and its Flash content. Outgoing calls go to
 * ExternalInterface.DispatchFlashEvent. Incoming events arrive at OnFlashEvent, which turns
 * exit-menu choices and character-card swipes into Messenger broadcasts. hideSwfShowUnity and
 * showSwfHideUnity use Application.ExternalCall to switch which of the two views is on screen.
 */
using UnityEngine;


public static class FlashCommUtil
{
	
	/// <summary>
	/// Sends to flash.
	/// </summary>
	/// <param name='pMethodToCall'>
	/// p method to call.
	/// </param>
	/// <param name='pParameters'>
	/// p parameters.
	/// </param>
	public static void SendToFlash(string pMethodToCall, string pParameters)
	{
		// debug on it
		Debug.Log("Invoking Flash: " + pMethodToCall + "( " + pParameters + " )");
		
		// Parameters arrive as one comma-joined string. For example, "a,b" becomes two arguments
		// and an empty string becomes one empty argument.
		ExternalInterface.DispatchFlashEvent( pMethodToCall, pParameters.Split(','));
	}	
	
	/// <summary>
	/// Follows the 'DispatchFlashEvent' format.
	/// 
	/// expression Follows the DispatchFlashEvent format
	/// </summary>
	/// <param name="evt">
	/// If <see cref="System.String"/> is event.
	/// </param>
	/// <param name="data">
	/// If <see cref="System.String[]"/> is data.
	/// </param>
	public static void OnFlashEvent(string evt, string[] data)
	{
		Debug.Log("evt: " + evt);
		Debug.Log("data: " + data);
		
		// Any unrecognised event name falls to the default branch, which only brings the Unity
		// view back.
		switch (evt)
		{
			case "exitMenu":
			{
				FlashExitMenuClick(data);
				break;
			}
			
			// This branch leaves the current view as it is, while the other two branches return to
			// Unity.
			case "swipeCharacterCard":
			{
				FlashCharacterCardSwipe(data);
				break;
			}
			
			default:
			{
				hideSwfShowUnity();
				break;	
			}
		}
	}
	
	public static void hideSwfShowUnity()
	{
		// Shows the Unity container first, then asks the page to hide the SWF.
		Application.ExternalCall("$.u3dobject.show","div_unity");
		Application.ExternalCall("hideSWF");
	}	
	
	public static void showSwfHideUnity()
	{
		// Sends the player position before the view switches over to Flash.
		WaypointUtil.SendFlashPlayerPosition();
		
		Application.ExternalCall("$.u3dobject.hide","div_unity");	
		Application.ExternalCall("showSWF");
	}	
	
	private static void FlashExitMenuClick(string[] pData)
	{
		Debug.Log("data: " + pData);
		
		// Any first value other than "look" counts as a walk choice.
		if(pData[0]=="look")
		{
			Debug.Log("looking");
			Messenger.Invoke("MainGuiLookClicked");
		}
		else
		{ 
			Debug.Log("walking");
			Messenger.Invoke("MainGuiWalkClicked");	
		}
			
		hideSwfShowUnity();
	}		
	
	private static void FlashCharacterCardSwipe(string[] pData)
	{
		// pData[1] holds milliseconds. For example, "2500" gives 2.5 seconds.
		float durationInSeconds = (System.Convert.ToSingle(pData[1]) / 1000.0f);
		Debug.Log("character card has been swiped - " + pData[0]);
		Debug.Log("duration - " + durationInSeconds);
		
		string characterName = pData[0];
		// The match is case-sensitive, and an unknown name sends no broadcast. Each known key is
		// sent under its display name, so "sirRacu" becomes "Sir Racu".
		switch(characterName)
		{
			case("gylnert"):
			{
				Messenger<string,float>.Invoke("CHARACTER_HELP","Gylnert",durationInSeconds);
				break;
			}		
			
			case("zornat"):
			{
				Messenger<string,float>.Invoke("CHARACTER_HELP","Zornat",durationInSeconds);
				break;	
			}		
			
			case("xempra"):
			{
				Messenger<string,float>.Invoke("CHARACTER_HELP","Xempra",durationInSeconds);
				break;	
			}		
			
			case("lyria"):
			{
				Messenger<string,float>.Invoke("CHARACTER_HELP","Lyria",durationInSeconds);
				break;	
			}		
			
			case("sirRacu"):
			{
				Messenger<string,float>.Invoke("CHARACTER_HELP","Sir Racu",durationInSeconds);
				break;	
			}					
			
		}
	}		
}
