using System;

using UnityEngine;

/// <summary>
/// Input component that allows communication to
/// native Input class and Nukontroller class
/// </summary>
public class InputManager : Input
{
    //possible input types
	public enum InputType
	{
		CLASSIC = 0,
		NUKONTROLLER = 1,
		NUKOTOUCH = 2
	}
	
	//The nukontroller that was enstantiated on Nukontroller script
	//gets stored here and is used as single instance
	public static Nukontroller nukontroller;
	
	//whenever we plug nukontroller into android device, this event is fired
	//we store reference to nukontroller and will use it to call gamepad functions
	//whenever we need them
	public void OnNukontrollerConnected( Nukontroller aNukontroller )
	{
		// The instance is static, so the most recently connected gamepad serves every caller.
		nukontroller = aNukontroller;
	}
	
	//if we unplug nukontroller, we need to set the instance to null
	public void OnNukontrollerDisconnected( Nukontroller aNukontroller )
	{
		// This clears the stored instance even when the argument is a different gamepad.
		nukontroller = null;
	}
	
	//gets the current input type
	public static InputType GetInputType()
	{
		// This only returns CLASSIC or NUKONTROLLER; NUKOTOUCH is never produced here.
		return nukontroller != null ? InputType.NUKONTROLLER : InputType.CLASSIC;
	}
	
	//this replaces native Input.GetAxis, gets input from mousewheel
    //or "w", "a", "s", "d" buttons + nukontroller thumbsticks and d-pad
	public new static float GetAxis( string axisName )
	{
		if( nukontroller != null )
		{			
		    //reads input from nukontroller
			float axis = nukontroller.GetAxis( axisName );
			// A gamepad axis at rest falls back to keyboard or mouse, so both work while plugged
			// in; any nonzero gamepad value wins.
			return Mathf.Approximately( axis, 0.0f ) ? Input.GetAxis( axisName ) : axis;
		}
		
		//reads input from mousewheel or from and "w", "a", "s", "d" buttons
		return Input.GetAxis( axisName );
	}
	
	/// <summary>
	/// Gets the axis raw. FOr some reason we were using "GetAxisRaw" to get d-pad input
	/// on android. This calls to above mehtod to get the same input, but nukontroller
	/// generally doesn't put input as raw value like, native input.
	/// </summary>
	/// <returns>
	/// The axis raw.
	/// </returns>
	/// <param name='axisName'>
	/// Axis name.
	/// </param>
	public new static float GetAxisRaw( string axisName )
	{
		// This returns the same value as GetAxis, so callers don't get the unsmoothed -1, 0 or 1
		// that Input.GetAxisRaw gives for keys.
		return GetAxis( axisName );
	}
	
	//this replaces native Input.GetButton, if we use keyboard button name
	//returns it from native Input manager
	//if we use nukontroller button, returns it from nukontroller implementation
	public new static bool GetButton( string buttonName )
	{
        // An exception from either source, such as one for a button name the input settings lack,
        // reads as not pressed.
        try
		{			
			if( nukontroller != null )
			{	
				//reads input from nukontroller, if nukontroller instance is not null
				//besides nukontroller button, we also catch native keyboard buttons
				return nukontroller.GetButton( buttonName ) || Input.GetButton( buttonName );
			}
			
			//reads input from native Input
			return Input.GetButton( buttonName );
		}
		catch(Exception e)
        {
        	return false;
        }
	}
	
	//acts as GetButton, just gets input whenever button state changes
	public new static bool GetButtonUp( string buttonName )
	{
        try
        {
			if( nukontroller != null )
			{	
				return nukontroller.GetButtonUp( buttonName ) || Input.GetButtonUp( buttonName );
			}
			
			return Input.GetButtonUp( buttonName );
		}
		catch(Exception e)
        {
        	return false;
        }
	}
	
    //acts as GetButton, just gets input whenever button state changes
	public new static bool GetButtonDown( string buttonName )
	{
        try
        {
			if( nukontroller != null )
			{	
				return nukontroller.GetButtonDown( buttonName ) || Input.GetButtonDown( buttonName );
			}
			
			return Input.GetButtonDown( buttonName );
		}
		catch(Exception e)
        {
        	return false;
        }
	}
}
