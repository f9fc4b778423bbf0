/*
 * Starts the game from the loading scene. Awake sets up shared services and the quality dropdown,
 * then waits for "ACHIEVEMENT_URLS_ARE_SET". That message triggers a fetch of the player's
 * achievement list, and the QuestId of its last entry picks the first scene and spawn point.
 * LoadLevel holds back until the scene can be streamed and a controller is connected, then unhooks
 * the listeners and loads. While disconnected, a full-size button is drawn, and clicking it counts
 * as a connection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingScene : MonoBehaviour 
{
    const float BG_WIDTH = 1024f;
    const float BG_HEIGHT = 573f;


    public Texture2D[] m_QualityOptionTextures;
    public Texture2D[] m_QualityCheckTextures;
    public Texture2D[] m_QualityRadioTextures;
    public Texture2D m_QualityBgTexture;

    private WWW m_WWW;
  
    private List<string> m_LeverFulcrumList;
    private List<string> m_PulleySplorbList;
    private List<string> m_InclineSplorbList;
    private List<string> m_ScrewSplorbList;
    private List<string> m_WheelAxleSplorbList;

    bool m_IsControllerConnected;

    public GUIStyle m_BgStyle;

    private Vector2 m_BgPos;

    bool m_TestModeEnabled;
    public GUIStyle m_TestStyle;

    void Awake()
    {
        m_TestModeEnabled = false;
        // Starts as connected, so LoadLevel waits only after a disconnect message arrives.
        m_IsControllerConnected = true;
		ExternalInterface.Initialize("flash_content");
        // Deletes every stored PlayerPrefs key each time this scene wakes.
        ClearPlayerPrefs();
        PlayerData.Initialize();
        AddListeners();
        // Every load of this scene calls this, but only the first call creates the dropdown.
        GfxQualityDropdown.Initialize(m_QualityOptionTextures, m_QualityCheckTextures, m_QualityBgTexture, m_QualityRadioTextures);
    }

    void AddListeners()
    {
        Messenger.AddListener("ACHIEVEMENT_URLS_ARE_SET", OnUrlsSet);
        Messenger<Nukontroller>.AddListener("NUKONTROLLER_CONNECTED", OnNukontrollerConnected);
        Messenger<Nukontroller>.AddListener("NUKONTROLLER_DISCONNECTED", OnNukontrollerDisconnected);
    }

    void RemoveListeners()
    {
        Messenger.RemoveListener("ACHIEVEMENT_URLS_ARE_SET", OnUrlsSet);
        Messenger<Nukontroller>.RemoveListener("NUKONTROLLER_CONNECTED", OnNukontrollerConnected);
        Messenger<Nukontroller>.RemoveListener("NUKONTROLLER_DISCONNECTED", OnNukontrollerDisconnected);
    }

    void OnUrlsSet()
    {
        // Unhooks itself first, so a repeated message does not start a second fetch.
        Messenger.RemoveListener("ACHIEVEMENT_URLS_ARE_SET", OnUrlsSet);
        StartCoroutine(LoadPlayerAchievementsAndStartingScene());
    }

    IEnumerator LoadPlayerGender()
    {
        yield return 0;
    }

    IEnumerator LoadPlayerColor()
    {
        yield return 0;
    }

    void OnGUI()
    {        
        if (m_TestModeEnabled)
        {
            // Centres a 128-wide label: on a 1024-wide screen, x = (1024 - 128) / 2 = 448.
            Rect testBtnRect = new Rect((Screen.width - 128) / 2, 30, 128, 128);
            GUI.Label(testBtnRect, "", m_TestStyle);
        }

        if (!m_IsControllerConnected)
        {
            Rect tPlayRect = new Rect(m_BgPos.x, m_BgPos.y, BG_WIDTH, BG_HEIGHT);
            if (GUI.Button(tPlayRect, "", m_BgStyle))
            {
                // Clicking the button is treated as a connection, so a waiting LoadLevel can go
                // on.
                OnNukontrollerConnected(null);
            }
        }
    }


    IEnumerator LoadPlayerAchievementsAndStartingScene()
    {
        Debug.Log(AchievementUtil.GetFullAchievementListURL());
        m_WWW = new WWW(AchievementUtil.GetFullAchievementListURL());
        yield return m_WWW;
        Debug.Log("Achievement List:\n" + m_WWW.data);

        // A response without the text "achievements" is handled as not logged in, and the player
        // starts in Cryon.
        if (m_WWW.data.Contains("achievements"))
        {
            AchievementListResponse achievementList = new AchievementListResponse();
            achievementList.ConvertHashtableToAchieveList(JSON.JsonDecode(m_WWW.data) as Hashtable);

            List<AchievementResponse> payload = achievementList.AchievementList;
            int achievementCount = payload.Count;

            if (achievementCount > 0)
            {
                PlayerData.SetAchievementList(payload);
                AchievementUtil.StockTheVutron(payload);

                Debug.Log(payload[payload.Count - 1].QuestId + " " + payload[payload.Count - 1].Id);
                // Only the last entry counts. For example, QuestId 3 leads to Carnival_zone2,
                // QuestId 1 to Carnival, and QuestId 0 to Cryon, each with its spawn point set
                // before loading.
                if (payload[payload.Count - 1].QuestId > 1)
                {
                    Zone2WaypointUtil.SetPlayersSpawnPoint();
                    StartCoroutine(LoadLevel("Carnival_zone2"));
                }
                else if (payload[payload.Count - 1].QuestId == 1)
                {
                    Zone1WaypointUtil.SetPlayersSpawnPoint();
                    StartCoroutine(LoadLevel("Carnival"));
                }
                else
                {
                    LoadCyronScene();
                }
            }
            else
            {
                Debug.Log("No Achievements!");
                LoadCyronScene();
            }
        }
        else
        {
            Debug.Log("NOT LOGGED IN!");
            LoadCyronScene();
        }
    }

    void ClearPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    void LoadCyronScene()
    {
        CyronWaypointUtil.SetPlayersSpawnPoint();
        StartCoroutine(LoadLevel("Cryon"));
    }

    void ForTesting()
    {
        m_TestModeEnabled = true;
        PlayerData.TestingOnly();
        LoadCyronScene();
    }

    IEnumerator LoadLevel(string pScene)
    {
        // Checks both conditions every frame. A scene that is streamed but has no controller keeps
        // waiting.
        while (!(Application.CanStreamedLevelBeLoaded(pScene) && m_IsControllerConnected))
        {
            yield return 0;
        }
        // Handlers are removed before the load, because a non-additive level load replaces this
        // scene and its objects.
        RemoveListeners();
        Application.LoadLevelAsync(pScene);
    }
    
    void OnNukontrollerConnected(Nukontroller pController)
    {
        m_IsControllerConnected = true;
    }

    void OnNukontrollerDisconnected(Nukontroller pController)
    {
        m_IsControllerConnected = false;
    }
}
