/*
 * Bridges the hosting web page and AchievementUtil. On Awake the component is kept across scene
 * loads and asks the page for addresses through ExternalCall. Its three public setters forward
 * each string to the matching AchievementUtil setter.
 */
using UnityEngine;

public class IpPortUtility : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad( this );
        GetURL();
    }

    void GetURL()
    {
        Application.ExternalCall( "getIPForUnity" );
    }

    public void SetURL( string pURL )
    {
        Debug.Log( "setting base url" );
        AchievementUtil.UpdateBaseURL( pURL );
    }

    public void SetAchievementListURL( string pURL )
    {
        Debug.Log( "setting list url" );
        AchievementUtil.UpdateAchievementListURL( pURL );
    }

    public void SetAddAchievementURL( string pURL )
    {
        Debug.Log( "setting add url" );
        AchievementUtil.UpdateAddAchievementURL( pURL );
    }
}
