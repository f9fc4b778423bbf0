/*
 * Keeps the server URLs for achievements and translates between scanned item names and numbered
 * achievements. Three URL setters each store one piece and then check whether all three pieces are
 * non-empty; once they are, URLS_SET is raised through Messenger so listeners know requests can be
 * built. Going out, SaveScannedObject turns an item name into a pair of numbers written through
 * AchievementSaver, and GetAchievementURL turns a request into a URL carrying escaped JSON. Coming
 * back, StockTheVutron walks a list of responses and routes each by QuestId to a per-quest method.
 * Those methods restore local state through PlayerPrefs flags, SplorbData slots set via
 * MimicItemScanned, and DispatchFlashEvent calls.
 */
using UnityEngine;
using System.Collections.Generic;
public static class AchievementUtil
{
    //===================================================
    //for Messages
    public const string URLS_SET = "ACHIEVEMENT_URLS_ARE_SET";

    public const string ACHIEVEMENT_COMPLETE = "achievement_complete";
    //===================================================
    static string m_URL = "";
    /// <summary>
    /// Path piece for the achievement list, appended to m_URL by GetFullAchievementListURL.
    /// </summary>
    static string m_AchievementList = "";
    /// <summary>
    /// Path piece for adding an achievement. GetAchievementURL appends the escaped JSON straight
    /// after it, so it must end where the JSON belongs, the way JSONTest builds
    /// "/session/achievement?json=" by hand.
    /// </summary>
    static string m_AddAchievement = "";

    /// <summary>
    /// Every setter re-checks completeness, so the three pieces may arrive in any order. The
    /// message is sent when the last empty piece is filled, and sent again on every later update
    /// while all three stay non-empty.
    /// </summary>
    public static void UpdateBaseURL( string pNewURL )
    {
        m_URL = pNewURL;
        DispatchUrlsSet();
    }

    public static string GetBaseURL()
    {
        return m_URL;
    }



    public static void UpdateAchievementListURL( string pURL )
    {
        m_AchievementList = pURL;
        DispatchUrlsSet();
    }

    public static string GetAchievementListURL()
    {
        return m_AchievementList;
    }



    public static void UpdateAddAchievementURL( string pURL )
    {
        m_AddAchievement = pURL;
        DispatchUrlsSet();
    }

    public static string GetAddAchievementURL()
    {
        return m_AddAchievement;
    }









    /// <summary>
    /// Plain concatenation: a base of "host/" and a list path of "list" give "host/list", so any
    /// slash must already be in one of the two pieces. While the base is still empty, this returns
    /// only the list path.
    /// </summary>
    public static string GetFullAchievementListURL()
    {
        return m_URL + m_AchievementList;
    }

    private static void DispatchUrlsSet()
    {
        // These are length checks rather than null checks. The fields start as empty strings, but
        // passing null to a setter would make this line throw a NullReferenceException.
        if( m_URL.Length > 0 && m_AchievementList.Length > 0 && m_AddAchievement.Length > 0 )
        {
            Debug.Log( "dispatching set urls." );
            Messenger.Invoke( AchievementUtil.URLS_SET );
        }
    }



    public static string GetAchievementURL( AchievementRequest pAchievement )
    {
        // The request is flattened to a Hashtable, JSON-encoded, then URL-escaped so characters
        // such as quotes and braces survive inside the URL.
        string _json = JSON.JsonEncode( pAchievement.ConvertToHashtable() );
        string _url = m_URL + m_AddAchievement + WWW.EscapeURL( _json );
        return _url;
    }



    /// <summary>
    /// Records a scanned item as an achievement. The first number written matches the QuestId
    /// branches of StockTheVutron, and the second matches the Id cases of that quest's Stock
    /// method. A saved scan is therefore restored by the same path: "workerNote" writes (1, 5), and
    /// StockZone1Achievement case 5 handles "workerNote" and sets the same RollWheelNoteScanned
    /// flag.
    /// </summary>
    public static void SaveScannedObject( string pScannedItem )
    {
        // The saver is obtained before the switch, so it is initialized even when the name matches
        // no case and nothing is written.
        AchievementSaver _saver = AchievementSaver.Initialize();

        // Names are matched exactly and case-sensitively, including the spaces in "Balloon Machine
        // Part". An unknown name matches no case and writes nothing.
        switch( pScannedItem )
        {
            case "signEntrance":
                _saver.Write( 1, 2 );
                break;
            case "signDirectionalMidway":
                _saver.Write( 1, 3 );
                break;
            case "bookGuide":
                _saver.Write( 1, 4 );
                break;
            case "workerNote":
                _saver.Write( 1, 5 );
                // A few items also set a PlayerPrefs flag at once. It is the same flag their Stock
                // case sets when the achievement comes back from the server.
                PlayerPrefs.SetInt( "RollWheelNoteScanned", 1 );
                break;
            case "magazineGame":
                _saver.Write( 1, 6 );
                PlayerPrefs.SetInt( "StrongmanMagazineScanned", 1 );
                break;
            case "leverSeesaw":
                _saver.Write( 1, 7 );
                break;
            case "leverFrog":
                _saver.Write( 1, 8 );
                break;
            case "leverCrowbar":
                _saver.Write( 1, 9 );
                break;
            case "heavyObject":
                _saver.Write( 1, 10 );
                break;
            case "signStrong":
                _saver.Write( 1, 11 );
                break;
            case "mapCarnival":
                _saver.Write( 1, 12 );
                break;
            case "signRocketClosed":
                _saver.Write( 2, 2 );
                break;
            case "wheelCarousel":
                _saver.Write( 2, 3 );
                break;
            case "wheelCarts":
                _saver.Write( 2, 4 );
                break;
            case "wheelFerris":
                _saver.Write( 2, 5 );
                break;
            case "wheelFireworks":
                _saver.Write( 2, 6 );
                break;
            case "pulleyFlag":
                _saver.Write( 2, 7 );
                break;
            case "pulleyTent":
                _saver.Write( 2, 8 );
                break;
            case "pulleyRepair":
                _saver.Write( 2, 9 );
                break;
            case "planeSlide":
                _saver.Write( 2, 10 );
                break;
            case "planeFunhouse":
                _saver.Write( 2, 11 );
                break;
            case "planeRamp":
                _saver.Write( 2, 12 );
                break;
            case "screwClamp":
                _saver.Write( 2, 13 );
                break;
            case "screwJack":
                _saver.Write( 2, 14 );
                break;
            case "screwValve":
                _saver.Write( 2, 15 );
                break;
            case "trainNote":
                _saver.Write( 2, 16 );
                break;
            case "101Uses":
                _saver.Write( 3, 1 );
                PlayerPrefs.SetInt( "RcCar101UsesScanned", 1 );
                break;
            case "signCars":
                _saver.Write( 3, 2 );
                break;
            case "planeRC":
                _saver.Write( 3, 3 );
                break;
            // Item names need not match the Stock case's own strings. "RcCarGear" writes (3, 5),
            // and StockRcCarAchievement case 5 only sets the RcCarGear flag, with no dispatch.
            // Likewise "HoistingRope" (4, 4) comes back as PulleyHoistingRope, and "Balloon
            // Machine Part" (5, 5) as WaterClownGear.
            case "RcCarGear":
                _saver.Write( 3, 5 );
                break;
            case "bigTop":
                _saver.Write( 4, 1 );
                PlayerPrefs.SetInt( "PulleyMagazineScanned", 1 );
                break;
            case "pulleyBigTop":
                _saver.Write( 4, 2 );
                break;
            case "HoistingRope":
                _saver.Write( 4, 4 );
                break;
            case "screwPamphlet":
                _saver.Write( 5, 1 );
                break;
            case "screwGun":
                _saver.Write( 5, 2 );
                break;
            case "balloonNote":
                _saver.Write( 5, 3 );
                PlayerPrefs.SetInt( "WaterShootNoteScanned", 1 );
                break;
            case "signBalloon":
                _saver.Write( 5, 4 );
                break;
            case "Balloon Machine Part":
                _saver.Write( 5, 5 );
                break;
            case "rocketLever":
                _saver.Write( 6, 1 );
                break;
            case "rocketPlane":
                _saver.Write( 6, 2 );
                break;
            case "rocketScrew":
                _saver.Write( 6, 3 );
                break;
            case "rocketWheel":
                _saver.Write( 6, 4 );
                break;
            case "rocketPulley":
                _saver.Write( 6, 5 );
                break;
            case "rocketRide":
                _saver.Write( 6, 6 );
                PlayerPrefs.SetInt( "RocketRideMagazineScanned", 1 );
                break;
        }
    }



    /// <summary>
    /// Replays server-side achievements into local state. Each QuestId from 0 through 6 picks one
    /// per-quest method, which receives the response's Id; any other QuestId is skipped. A null
    /// list throws when the foreach starts. Running this twice on the same list repeats every call.
    /// </summary>
    public static void StockTheVutron( List<AchievementResponse> pAchievementList )
    {
        foreach( AchievementResponse _r in pAchievementList )
        {
            switch( _r.QuestId )
            {
                case 0:
                    StockCyronAchievement( _r.Id );
                    break;
                case 1:
                    StockZone1Achievement( _r.Id );
                    break;
                case 2:
                    StockZone2Achievement( _r.Id );
                    break;
                case 3:
                    StockRcCarAchievement( _r.Id );
                    break;
                case 4:
                    StockPulleyAchievement( _r.Id );
                    break;
                case 5:
                    StockWaterClownAchievement( _r.Id );
                    break;
                case 6:
                    StockRocketRideAchievement( _r.Id );
                    break;
            }
        }
    }



    /// <summary>
    /// QuestId 0 has no SaveScannedObject counterpart in this class. Id 1 sends four separate
    /// unlockOsit events rather than one event with four entries, and Id 8 sends one. Other Ids do
    /// nothing.
    /// </summary>
    private static void StockCyronAchievement( int pId )
    {
        string _ids = "";
        switch( pId )
        {
            case 1:
                _ids = "portraitRacu";
                // Split(',') on a string with no comma yields a one-element array, so each event
                // carries just that one name.
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids.Split( ',' ) );
                _ids = "lyriaMessage";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids.Split( ',' ) );
                _ids = "dossier";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids.Split( ',' ) );
                _ids = "journalRacu";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids.Split( ',' ) );
                break;
            case 8:
                _ids = "missionBriefing";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids.Split( ',' ) );
                break;
        }
    }

    /// <summary>
    /// Each Stock method builds one single-element array and reuses it. Only one case runs per
    /// call, so every dispatch sees just the name set in its case. Item cases send unlockOsit.
    /// Lever cases first fill a SplorbData slot through MimicItemScanned and then send
    /// unlockSplorb.
    /// </summary>
    private static void StockZone1Achievement( int pId )
    {
        string[] _ids = new string[] { "" };
        switch( pId )
        {
            case 1:
                // Id 1 removes the PlayIntro key instead of setting anything; Id 1 of quest 2 does
                // the same.
                PlayerPrefs.DeleteKey( "PlayIntro" );
                break;
            case 2:
                _ids[ 0 ] = "signEntrance";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 3:
                _ids[ 0 ] = "signDirectionalMidway";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 4:
                _ids[ 0 ] = "bookGuide";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 5:
                _ids[ 0 ] = "workerNote";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                PlayerPrefs.SetInt( "RollWheelNoteScanned", 1 );
                break;
            case 6:
                _ids[ 0 ] = "magazineGame";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                PlayerPrefs.SetInt( "StrongmanMagazineScanned", 1 );
                break;
            case 7:
                _ids[ 0 ] = "leverSeesaw";
                MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 8:
                _ids[ 0 ] = "leverFrog";
                MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 9:
                _ids[ 0 ] = "leverCrowbar";
                MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 10:
                _ids[ 0 ] = "heavyObject";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 11:
                _ids[ 0 ] = "signStrong";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 12:
                _ids[ 0 ] = "mapCarnival";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            // Ids 13 and 15 are recognised but change nothing; unlisted Ids fall to default, which
            // also does nothing.
            case 13:
                break;
            case 14:
                // "leverTest" is restored here, but SaveScannedObject writes no pair for it. It
                // maps to slot 3 of LeverFulcrumSplorbList.
                _ids[ 0 ] = "leverTest";
                MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 15:
                break;
            case 16:
                _ids[ 0 ] = "palMessage";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same shape as zone 1. Ids 3 to 15 are wheel, pulley, plane and screw items, and each fills
    /// its SplorbData slot before its unlockSplorb event. Ids 16 and 18 send unlockOsit, and Id 17
    /// only sets a PlayerPrefs flag.
    /// </summary>
    private static void StockZone2Achievement( int pId )
    {
        string[] _ids = new string[] { "" };
        switch( pId )
        {
            case 1:
                PlayerPrefs.DeleteKey( "PlayIntro" );
                break;
            case 2:
                _ids[ 0 ] = "signRocketClosed";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 3:
                _ids[ 0 ] = "wheelCarousel";
                // The slot comes from MimicItemScanned, not from the Id. wheelCarousel is Id 3
                // here and also slot 3, but wheelCarts (Id 4) goes to slot 0.
                MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 4:
                _ids[ 0 ] = "wheelCarts";
                MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 5:
                _ids[ 0 ] = "wheelFerris";
                MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 6:
                _ids[ 0 ] = "wheelFireworks";
                MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 7:
                _ids[ 0 ] = "pulleyFlag";
                MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 8:
                _ids[ 0 ] = "pulleyTent";
                MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 9:
                _ids[ 0 ] = "pulleyRepair";
                MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 10:
                _ids[ 0 ] = "planeSlide";
				MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 11:
                _ids[ 0 ] = "planeFunhouse";
				MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 12:
                _ids[ 0 ] = "planeRamp";
				MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 13:
                _ids[ 0 ] = "screwClamp";
				MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 14:
                _ids[ 0 ] = "screwJack";
				MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 15:
                _ids[ 0 ] = "screwValve";
				MimicItemScanned(_ids[ 0 ] );
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                break;
            case 16:
                _ids[ 0 ] = "trainNote";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 17:
                PlayerPrefs.SetInt( "WheelAndAxleParts", 1 );
                break;
            case 18:
                _ids[ 0 ] = "missionMessage";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// In this method and the next two, the unlockSplorb event goes out before MimicItemScanned
    /// fills the slot, the reverse of the zone methods. Id 4 does nothing, and Id 5 only sets
    /// RcCarGear.
    /// </summary>
    private static void StockRcCarAchievement( int pId )
    {
        string[] _ids = new string[] { "" };
        switch( pId )
        {
            case 1:
                _ids[ 0 ] = "101Uses";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                PlayerPrefs.SetInt( "RcCar101UsesScanned", 1 );
                break;
            case 2:
                _ids[ 0 ] = "signCars";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 3:
                _ids[ 0 ] = "planeRC";
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                MimicItemScanned(_ids[ 0 ] );
                break;
            case 4:
                break;
            case 5:
                PlayerPrefs.SetInt( "RcCarGear", 1 );
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Id 3 sets PulleyGears and raises SplorbItemScanned with "pulleyGame" directly through
    /// Messenger, not through MimicItemScanned, which has no case for that name.
    /// </summary>
    private static void StockPulleyAchievement( int pId )
    {
        string[] _ids = new string[] { "" };
        switch( pId )
        {
            case 1:
                _ids[ 0 ] = "bigTop";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                PlayerPrefs.SetInt( "PulleyMagazineScanned", 1 );
                break;
            case 2:
                _ids[ 0 ] = "pulleyBigTop";
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                MimicItemScanned(_ids[ 0 ] );
                break;
            case 3:
                PlayerPrefs.SetInt( "PulleyGears", 1 );
                Messenger< string >.Invoke( "SplorbItemScanned", "pulleyGame" );
                break;
            case 4:
                PlayerPrefs.SetInt( "PulleyHoistingRope", 1 );
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ids 1, 3 and 4 send unlockOsit, and Id 2 fills ScrewSplorbList slot 1. Id 5 only sets
    /// WaterClownGear, the flag that SaveScannedObject's "Balloon Machine Part" leads back to.
    /// </summary>
    private static void StockWaterClownAchievement( int pId )
    {
        string[] _ids = new string[] { "" };
        switch( pId )
        {
            case 1:
                _ids[ 0 ] = "screwPamphlet";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 2:
                _ids[ 0 ] = "screwGun";
                ExternalInterface.DispatchFlashEvent( "unlockSplorb", _ids );
                MimicItemScanned(_ids[ 0 ] );
                break;
            case 3:
                _ids[ 0 ] = "balloonNote";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                PlayerPrefs.SetInt( "WaterShootNoteScanned", 1 );
                break;
            case 4:
                _ids[ 0 ] = "signBalloon";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 5:
                PlayerPrefs.SetInt( "WaterClownGear", 1 );
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ids 1 to 6 each send unlockOsit for one rocket item, matching the (6, 1) to (6, 6) pairs of
    /// SaveScannedObject. Id 6 also sets RocketRideMagazineScanned, and Id 7 only sets
    /// SpinRocketRide.
    /// </summary>
    private static void StockRocketRideAchievement( int pId )
    {
        string[] _ids = new string[] { "" };
        switch( pId )
        {
            case 1:
                _ids[ 0 ] = "rocketLever";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
               break;
            case 2:
                _ids[ 0 ] = "rocketPlane";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 3:
                _ids[ 0 ] = "rocketScrew";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 4:
                _ids[ 0 ] = "rocketWheel";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 5:
                _ids[ 0 ] = "rocketPulley";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                break;
            case 6:
                _ids[0] = "rocketRide";
                ExternalInterface.DispatchFlashEvent( "unlockOsit", _ids );
                PlayerPrefs.SetInt( "RocketRideMagazineScanned", 1 );
                break;
            case 7:
                PlayerPrefs.SetInt( "SpinRocketRide", 1 );
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Sets the SplorbData slot for an item name. Five lists take four slots each, numbered 0 to 3.
    /// The slot order is fixed here and differs from the achievement Id order. Names with no case,
    /// such as "pulleyGame", leave SplorbData untouched.
    /// </summary>
    private static void MimicItemScanned( string pItem )
    {
        switch( pItem )
        {
            case "leverSeesaw":
                SplorbData.SetItemOnList( "LeverFulcrumSplorbList", 0 );
                break;
            case "leverFrog":
                SplorbData.SetItemOnList( "LeverFulcrumSplorbList", 1 );
                break;
            case "leverCrowbar":
                SplorbData.SetItemOnList( "LeverFulcrumSplorbList", 2 );
                break;
            case "leverTest":
                SplorbData.SetItemOnList( "LeverFulcrumSplorbList", 3 );
                break;
            // Pulley slots run bigTop, flag, repair, tent, while StockZone2Achievement numbers
            // flag, tent and repair as Ids 7, 8 and 9. So pulleyTent is Id 8 but slot 3.
            case "pulleyBigTop":
                SplorbData.SetItemOnList( "PulleySplorbList", 0 );
                break;
            case "pulleyFlag":
                SplorbData.SetItemOnList( "PulleySplorbList", 1 );
                break;
            case "pulleyRepair":
                SplorbData.SetItemOnList( "PulleySplorbList", 2 );
                break;
            case "pulleyTent":
                SplorbData.SetItemOnList( "PulleySplorbList", 3 );
                break;
            case "planeSlide":
                SplorbData.SetItemOnList( "InclineSplorbList", 0 );
                break;
            case "planeFunhouse":
                SplorbData.SetItemOnList( "InclineSplorbList", 1 );
                break;
            case "planeRamp":
                SplorbData.SetItemOnList( "InclineSplorbList", 2 );
                break;
            // planeRC comes from quest 3 yet takes the last InclineSplorbList slot, after the
            // three zone 2 planes. screwGun from quest 5 likewise sits at ScrewSplorbList slot 1,
            // between the zone 2 screws.
            case "planeRC":
                SplorbData.SetItemOnList( "InclineSplorbList", 3 );
                break;
            case "screwClamp":
                SplorbData.SetItemOnList( "ScrewSplorbList", 0 );
                break;
            case "screwGun":
                SplorbData.SetItemOnList( "ScrewSplorbList", 1 );
                break;
            case "screwJack":
                SplorbData.SetItemOnList( "ScrewSplorbList", 2 );
                break;
            case "screwValve":
                SplorbData.SetItemOnList( "ScrewSplorbList", 3 );
                break;
            case "wheelCarts":
                SplorbData.SetItemOnList( "WheelAxleSplorbList", 0 );
                break;
            case "wheelFireworks":
                SplorbData.SetItemOnList( "WheelAxleSplorbList", 1 );
                break;
            case "wheelFerris":
                SplorbData.SetItemOnList( "WheelAxleSplorbList", 2 );
                break;
            case "wheelCarousel":
                SplorbData.SetItemOnList( "WheelAxleSplorbList", 3 );
                break;
        }
    }
}
