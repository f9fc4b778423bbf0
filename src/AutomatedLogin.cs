using System;
using UnityEngine;
using SmartFoxClientAPI;
using System.Collections;

/// <summary>
/// Connects to the multiplayer server and logs in under a name built from clock ticks, retrying the
/// login whenever it fails.
/// </summary>
public class AutomatedLogin : MonoBehaviour
{
    SmartFoxClient smartFox;
    bool shuttingDown = false;
    private bool m_LoggingIn;
    private bool connectionAttempt = false;

    public string serverIP = "127.0.0.1";
    string serverPort = "9339";
    public string zone = "nukoTest";

    public bool debug = true;

    /// <summary>
    /// A tick count makes every run log in under a different name, so no password is sent.
    /// </summary>
    String username = DateTime.Now.Ticks.ToString();
    string loginErrorMessage = "";

    void OnApplicationQuit()
    {
        shuttingDown = true;
    }

    // A scene unloaded before the room list arrives leaves no handler on the dead component.
    void OnDestroy()
    {
        UnregisterSFSSceneCallbacks();
    }

    public void SetIP( string pServerIP )
    {
        Debug.Log( "SetIP" );
        serverIP = pServerIP;

        connectionAttempt = true;
        // Each call opens a new connection attempt. The host page may call this again with its own
        // address after getIP.
        smartFox.Connect( serverIP, Convert.ToInt32( serverPort ) );
    }

    void Awake()
    {
        Application.runInBackground = true;
        // Starts as true so FixedUpdate doesn't try to log in before OnConnection reports success.
        m_LoggingIn = true;

        // Reuses the shared connection if an earlier scene has already made one.
        if( SmartFox.IsInitialized() )
        {
            smartFox = SmartFox.Connection;
        }
        else
        {
            try
            {
                smartFox = new SmartFoxClient( debug );
                // Queue mode holds events until ProcessEventQueue runs, so the handlers run on the
                // main thread inside FixedUpdate.
                smartFox.runInQueueMode = true;
            }
            catch( Exception e )
            {
                loginErrorMessage = e.ToString();
            }
        }

        //register callback delegates
		SFSEvent.onConnection += OnConnection;
		SFSEvent.onConnectionLost += OnConnectionLost;
		SFSEvent.onLogin += OnLogin;
		SFSEvent.onRoomListUpdate += OnRoomList;
		SFSEvent.onDebugMessage += OnDebugMessage;

        Debug.Log( "gettingIP" );
        Application.ExternalCall( "getIP" );

        SetIP( serverIP );
    }

    void FixedUpdate()
    {
        smartFox.ProcessEventQueue();


        if( smartFox.IsConnected() && !m_LoggingIn )
        {
            // Login goes out once per connection; a failed login resets the flag so the next
            // FixedUpdate tries again.
            smartFox.Login( zone, username, "" );
            m_LoggingIn = true;
        }
    }

    /**
     * UnregisterSFSSceneCallbacks removes all of the event listeners we added in Awake().
     */
    void UnregisterSFSSceneCallbacks()
    {
        // remove all delegate callbacks registered in Awake() so we will not get further notifications on behalf of this scene
		SFSEvent.onConnection -= OnConnection;
		SFSEvent.onConnectionLost -= OnConnectionLost;
		SFSEvent.onLogin -= OnLogin;
		SFSEvent.onRoomListUpdate -= OnRoomList;
		SFSEvent.onDebugMessage -= OnDebugMessage;
    }

    #region SmartFoxClientAPI delegate event

    // we override SmartFox server connection with OnConnection() method to be run when server responses with connection success/failure
    void OnConnection( bool success, string error )
    {
        if( success )
        {
            Debug.Log( "successful connection..." );
            SmartFox.Connection = smartFox;
            // Publishing the connection lets later scenes reuse it. Clearing the flag lets
            // FixedUpdate send the login.
            m_LoggingIn = false;
        }
        else
        {
            Debug.Log( "successful failed..." + error );
            loginErrorMessage = error;
        }
    }

    // connection to server has been lost for some reason, whether timeout, crash, etc.. record and log the error
    void OnConnectionLost()
    {
        loginErrorMessage = "Connection lost / no connection to server";

        Debug.Log( "error: " + loginErrorMessage );
    }

    // server-side trace log
    public void OnDebugMessage( string message )
    {
        Debug.Log( "[SFS DEBUG] " + message );
    }

    //call back for any login errors during login step
    public void OnLogin( bool success, string name, string error )
    {
        if( success )
        {
            Debug.Log( "Logged In" );
        }
        else
        {
            loginErrorMessage = error;
            // Clearing the flag makes FixedUpdate retry the login on the next physics step.
            m_LoggingIn = false;
        }
    }

    void OnRoomList( Hashtable roomList )
    {
        Debug.Log( "OnRoomList " + roomList );

        // we don't need to know about this event for this scene... unregister all of the delegates so we don't get future callbacks
        UnregisterSFSSceneCallbacks();
    }
    #endregion
}
