// Plain stand-in for the SmartFox client library and its game server, written from what the scripts
// call (src/AutomatedLogin.cs, src/SmartFox.cs). Everything runs in process: no socket is opened, and
// the "server" is the small GameServer class at the bottom, which keeps zones, rooms and users.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

namespace SmartFoxClientAPI
{
    public class SmartFoxClient
    {
        /// <summary>When true, events wait in a queue until ProcessEventQueue; otherwise they fire at once.</summary>
        public bool runInQueueMode;

        readonly bool m_Debug;
        readonly Queue<Action> m_Events = new Queue<Action>();
        bool m_Connected;

        public SmartFoxClient( bool debug )
        {
            m_Debug = debug;
        }

        /// <summary>Connects to a well-formed IPv4/IPv6 address and a port in 1..65535; anything else fails.
        /// A new call drops the previous connection (and its login) first.</summary>
        public void Connect( string ip, int port )
        {
            GameServer.Leave( this );
            m_Connected = false;
            string error = null;
            if( !IsWellFormedAddress( ip ) )
                error = "Invalid server address: " + ip;
            else if( port < 1 || port > 65535 )
                error = "Invalid server port: " + port;

            m_Connected = error == null;
            Trace( m_Connected ? "Connected to " + ip + ":" + port : "Connection failed: " + error );
            Post( () => SFSEvent.RaiseConnection( error == null, error ?? "" ) );
        }

        public bool IsConnected()
        {
            return m_Connected;
        }

        /// <summary>Fires the queued events in order, including any queued by the handlers themselves.</summary>
        public void ProcessEventQueue()
        {
            while( m_Events.Count > 0 )
                m_Events.Dequeue()();
        }

        /// <summary>Answers onLogin, then (on success) onRoomListUpdate with the zone's rooms.</summary>
        public void Login( string zone, string name, string pass )
        {
            string error = !m_Connected ? "Not connected to the server"
                : string.IsNullOrEmpty( zone ) ? "Zone name is missing" : null;
            Trace( "Login " + name + " to zone " + zone + ( error == null ? "" : ": " + error ) );
            if( error != null )
            {
                Post( () => SFSEvent.RaiseLogin( false, name, error ) );
                return;
            }
            Hashtable rooms = GameServer.Join( this, zone, name );
            Post( () => SFSEvent.RaiseLogin( true, name, "" ) );
            Post( () => SFSEvent.RaiseRoomListUpdate( rooms ) );
        }

        // An IPv6 address, or an IPv4 one written out in full (IPAddress alone also takes short forms like "1.2").
        static bool IsWellFormedAddress( string ip )
        {
            IPAddress address;
            return IPAddress.TryParse( ip, out address ) && ( ip.Contains( ":" ) || address.ToString() == ip );
        }

        void Trace( string message )
        {
            if( m_Debug )
                Post( () => SFSEvent.RaiseDebugMessage( message ) );
        }

        void Post( Action raise )
        {
            if( runInQueueMode )
                m_Events.Enqueue( raise );
            else
                raise();
        }
    }

    public delegate void OnConnectionDelegate( bool success, string error );
    public delegate void OnConnectionLostDelegate();
    public delegate void OnLoginDelegate( bool success, string name, string error );
    public delegate void OnRoomListUpdateDelegate( Hashtable roomList );
    public delegate void OnDebugMessageDelegate( string message );

    /// <summary>The client's events, shared by every client (the scripts subscribe to them statically).</summary>
    public static class SFSEvent
    {
        public static event OnConnectionDelegate onConnection;
        /// <summary>Declared for the scripts' subscriptions; the in-process server never drops a connection.</summary>
#pragma warning disable 0067
        public static event OnConnectionLostDelegate onConnectionLost;
#pragma warning restore 0067
        public static event OnLoginDelegate onLogin;
        public static event OnRoomListUpdateDelegate onRoomListUpdate;
        public static event OnDebugMessageDelegate onDebugMessage;

        internal static void RaiseConnection( bool success, string error ) { onConnection?.Invoke( success, error ); }
        internal static void RaiseLogin( bool success, string name, string error ) { onLogin?.Invoke( success, name, error ); }
        internal static void RaiseRoomListUpdate( Hashtable roomList ) { onRoomListUpdate?.Invoke( roomList ); }
        internal static void RaiseDebugMessage( string message ) { onDebugMessage?.Invoke( message ); }
    }

    /// <summary>The game server's side: each zone gets one room ("Lobby", id 1) that its logged-in users join.</summary>
    static class GameServer
    {
        static readonly Dictionary<string, Dictionary<SmartFoxClient, string>> s_Zones =
            new Dictionary<string, Dictionary<SmartFoxClient, string>>();

        /// <summary>Logs the client in to the zone under that name and returns the zone's room list:
        /// room id -> Hashtable { id, name, userCount }.</summary>
        internal static Hashtable Join( SmartFoxClient client, string zone, string name )
        {
            Leave( client );
            Dictionary<SmartFoxClient, string> users;
            if( !s_Zones.TryGetValue( zone, out users ) )
                s_Zones[ zone ] = users = new Dictionary<SmartFoxClient, string>();
            users[ client ] = name;

            Hashtable room = new Hashtable();
            room[ "id" ] = 1;
            room[ "name" ] = "Lobby";
            room[ "userCount" ] = users.Count;
            Hashtable roomList = new Hashtable();
            roomList[ 1 ] = room;
            return roomList;
        }

        internal static void Leave( SmartFoxClient client )
        {
            foreach( Dictionary<SmartFoxClient, string> users in s_Zones.Values )
                users.Remove( client );
        }
    }
}
