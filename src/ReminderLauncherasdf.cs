/*
 * Dispatches the external event "openOsit" with the single parameter "palMessage" whenever any
 * collider enters this object's trigger. CompleteObjective does the same, but only for a collider
 * named "Player".
 */
using System;
using UnityEngine;


public class ReminderLauncherasdf : MonoBehaviour
{
	private string m_TmpEvtToCall;
	private string m_TmpParameters;

	
	private void  OnTriggerEnter(  Collider pCollider )
	{
		Debug.Log ( "Launching PAL Reminder" );
		m_TmpEvtToCall = "openOsit";
		m_TmpParameters = "palMessage";
		// Splitting on commas turns the one-word string into a one-element parameter array.
		ExternalInterface.DispatchFlashEvent( m_TmpEvtToCall, m_TmpParameters.Split(',') );
	}

	
	private void  CompleteObjective(  Collider pCollider  )
	{
		if ( pCollider.name == "Player" )
		{
			Debug.Log ( "Launching PAL Reminder" );
			m_TmpEvtToCall = "openOsit";
			m_TmpParameters = "palMessage";
			ExternalInterface.DispatchFlashEvent( m_TmpEvtToCall, m_TmpParameters.Split(',') );
		}
	}
	
}
