/*
 * Sets up the external interface for the "flash_content" element at start, and keeps a test that
 * dispatches a "urlRequest" event.
 */
using UnityEngine;

public class OpenOsit : MonoBehaviour
{
	#region Attributes
	string m_EvtToCall;
	string m_Parameters;
	string m_FlashId;
	#endregion Attributes
	

	#region Unity Defaults
	void Start()
	{
		m_EvtToCall = "";
		m_Parameters = "";
		m_FlashId = "flash_content";

		ExternalInterface.Initialize( m_FlashId );
	}
	#endregion Unity Defaults


	#region Testing Functions
	void SendTest()
	{
		m_EvtToCall = "urlRequest";
		m_Parameters = "index_Q1.html";
		// Parameters are split on commas, so this single value goes out as a one-element array.
		ExternalInterface.DispatchFlashEvent( m_EvtToCall, m_Parameters.Split(','));

	}
	#endregion
}
