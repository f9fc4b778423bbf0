// Stand-in for the game's achievement web service (a game's server, not rebuilt), written from the URLs
// the scripts build (AchievementUtil, LoadingScene, AchievementSaver, JSONTest): a small HTTP server on
// http://127.0.0.1:PORT/ keeping one player's achievements in memory. Routes:
//   /login?json={"username":..,"password":..}       -> {"sessionKey":..,"nameFirst":..,"nameLast":..,"groupName":..}
//   /session/achievement?json={"id":..,"questId":..} -> stores "questId-id", answers {"id":..,"questId":..}
//   /session/achievement/list                        -> {"achievements":["questId-id",...]} in the order stored
// No session is checked (the scripts send none). Usage: AchievementService PORT [questId-id ...]
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace AchievementService
{
    public sealed class AchievementServer : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        readonly List<string> m_Achievements = new List<string>();

        int Port { get; }
        /// <summary>"http://127.0.0.1:PORT", the base URL part the page hands to the game.</summary>
        public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }
        public string[] Achievements { get { lock( m_Achievements ) return m_Achievements.ToArray(); } }

        /// <summary>Starts serving on the port (0: a free one) with the seed entries ("questId-id") stored.</summary>
        public static AchievementServer Start( int port, params string[] seed ) { return new AchievementServer( port, seed ); }

        AchievementServer( int port, string[] seed )
        {
            foreach( string s in seed ) Add( Parse( s ) );
            if( port == 0 ) // pick a free one
            {   TcpListener probe = new TcpListener( IPAddress.Loopback, 0 );
                probe.Start(); port = ( (IPEndPoint)probe.LocalEndpoint ).Port; probe.Stop(); }
            Port = port;
            m_Listener.Prefixes.Add( BaseUrl + "/" );
            m_Listener.Start();
            new Thread( Serve ) { IsBackground = true, Name = "AchievementServer" }.Start();
        }

        public void Dispose() { m_Listener.Close(); }

        void Serve()
        {
            while( true )
            {
                HttpListenerContext context;
                try { context = m_Listener.GetContext(); } catch( Exception ) { return; } // stopped
                HttpListenerResponse response = context.Response;
                string body;
                try { body = Answer( context.Request.Url.AbsolutePath, context.Request.Url.Query ); }
                catch( Exception e ) { response.StatusCode = 400; body = JsonSerializer.Serialize( new { error = e.Message } ); } // malformed
                if( body == null ) { response.StatusCode = 404; body = "{\"error\":\"not found\"}"; }
                response.ContentType = "application/json";
                try { response.Close( Encoding.UTF8.GetBytes( body ), false ); } catch( Exception ) { } // the client left, or the server stopped
            }
        }

        string Answer( string path, string query )
        {
            switch( path.TrimEnd( '/' ) )
            {
                case "/session/achievement/list":
                    return JsonSerializer.Serialize( new Dictionary<string, string[]> { { "achievements", Achievements } } );
                case "/session/achievement":
                    JsonElement a = JsonParameter( query );
                    int id = a.GetProperty( "id" ).GetInt32(), questId = a.GetProperty( "questId" ).GetInt32();
                    Add( questId + "-" + id );
                    return JsonSerializer.Serialize( new Dictionary<string, int> { { "id", id }, { "questId", questId } } );
                case "/login":
                    string user = JsonParameter( query ).GetProperty( "username" ).GetString();
                    if( string.IsNullOrEmpty( user ) ) throw new FormatException( "no username" );
                    return JsonSerializer.Serialize( new Dictionary<string, string> {
                        { "sessionKey", Guid.NewGuid().ToString( "N" ) }, { "nameFirst", user }, { "nameLast", "" }, { "groupName", "" } } );
            }
            return null;
        }

        /// <summary>The "json" query parameter (URL-decoded, '+' as space, as WWW.EscapeURL writes it), parsed.</summary>
        static JsonElement JsonParameter( string query )
        {
            foreach( string pair in query.TrimStart( '?' ).Split( '&' ) )
                if( pair.StartsWith( "json=" ) )
                    return JsonDocument.Parse( WebUtility.UrlDecode( pair.Substring( 5 ) ) ).RootElement.Clone();
            throw new FormatException( "missing json parameter" );
        }

        static string Parse( string entry )
        {
            string[] parts = entry.Split( '-' );
            int q, i;
            if( parts.Length != 2 || !int.TryParse( parts[ 0 ], out q ) || !int.TryParse( parts[ 1 ], out i ) )
                throw new ArgumentException( "expected questId-id, got " + entry );
            return q + "-" + i;
        }

        void Add( string entry ) { lock( m_Achievements ) if( !m_Achievements.Contains( entry ) ) m_Achievements.Add( entry ); }
    }

    static class Program
    {
        static int Main( string[] args )
        {
            int port;
            AchievementServer server = null;
            try { if( args.Length > 0 && int.TryParse( args[ 0 ], out port ) ) server = AchievementServer.Start( port, args[ 1.. ] ); }
            catch( ArgumentException e ) { Console.Error.WriteLine( e.Message ); }
            if( server == null ) { Console.Error.WriteLine( "usage: AchievementService PORT [questId-id ...]" ); return 2; }
            using( server )
            {
                Console.WriteLine( "Achievement service on " + server.BaseUrl + "/ (Ctrl+C stops it)" );
                ManualResetEventSlim stop = new ManualResetEventSlim();
                Console.CancelKeyPress += ( s, e ) => { e.Cancel = true; stop.Set(); };
                stop.Wait();
            }
            return 0;
        }
    }
}
