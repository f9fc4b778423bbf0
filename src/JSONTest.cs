/*
 * Exercises the login and achievement endpoints once as a coroutine. It logs in with a
 * JSON-encoded LoginRequest. Only if the reply text contains "sessionKey" does it add one
 * achievement and then fetch the achievement list, logging each reply. Each yield waits for that
 * WWW request to finish before its data is read.
 */
using UnityEngine;
using System.Collections;

public class JSONTest : MonoBehaviour
{
    public string url = "http://192.168.2.5:8080";

	// Use this for initialization
	IEnumerator Start() {
        // login
        LoginRequest _loginRequest = new LoginRequest();
        _loginRequest.Username = "testuser";
        _loginRequest.Password = "<password>";

        string _json = JSON.JsonEncode( _loginRequest.ConvertToHashtable() );
        string _url = url + "/login?json=" + WWW.EscapeURL( _json );

        Debug.Log( url + "/login" );

        WWW _www = new WWW( _url );
        yield return _www;

        Debug.Log( "login successful?\n" + _www.data );

        //add achievement
        if( _www.data.Contains( "sessionKey" ) )
        {
            AchievementRequest _achievement = new AchievementRequest();
            _achievement.Id = 3;
            // QuestId 55 lies outside the 0 to 6 branches of StockTheVutron, so an entry like this
            // would be skipped there.
            _achievement.QuestId = 55;

            _json = JSON.JsonEncode( _achievement.ConvertToHashtable() );
            _url = url + "/session/achievement?json=" + WWW.EscapeURL( _json );
            Debug.Log( url + "/session/achievement?json=" + _json );
            Debug.Log( _url  );

            _www = new WWW( _url );
            yield return _www;

            Debug.Log( "Achievement Added?\n" + _www.data );

            //check that the achievement was added
            _www = new WWW( url + "/session/achievement/list" );
            yield return _www;

            Debug.Log( "Achievement List:\n" + _www.data );
        }
	}
}
