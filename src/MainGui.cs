/*
 * Draws three buttons in a row at the bottom left. A click is sent on as a Messenger message only
 * while that button's enabled flag is set, and the listeners for those messages change the flags
 * and styles. Walk and look act as a pair: pressing one turns it off and turns the other on,
 * unless the other is disabled. Other code can disable or enable all buttons, set one button, or
 * detach this GUI through messages. Any sender of "MainGuiOsitClicked" reaches the same handler as
 * the OSIT button.
 */
using UnityEngine;

public class MainGui : MonoBehaviour 
{
    const string m_FlashId = "flash_content";
    public GUIStyle m_WalkStyleUp;
    public GUIStyle m_WalkStyleDown;
    public GUIStyle m_WalkStyleDisabled;
    /// <summary>
    /// The style actually drawn. The handlers swap it among the public up, down and disabled
    /// styles.
    /// </summary>
    GUIStyle m_WalkStyleInUse;
    private const float BUTTON_WIDTH = 99;
    private const float BUTTON_HEIGHT = 89;
    private Vector2 m_WalkButtonPos;
    private bool m_WalkEnabled;

    public GUIStyle m_LookStyleUp;
    public GUIStyle m_LookStyleDown;
    public GUIStyle m_LookStyleDisabled;
    GUIStyle m_LookStyleInUse;
    private Vector2 m_LookButtonPos;
    private bool m_LookEnabled;

    public GUIStyle m_OsitStyleEnabled;
    public GUIStyle m_OsitStyleDisabled;
    GUIStyle m_OsitStyleInUse;
    private Vector2 m_OsitButtonPos;
    private bool m_OsitEnabled;

    bool isNukontrollerConnected;

    /// <summary>
    /// The three buttons stand in a row from the bottom left corner: walk, look, OSIT. The scene
    /// starts walking; the page listener is added here because each level load clears it.
    /// </summary>
    void Start()
    {
        // At a height of 768 each button sits at y = 768 - 89 = 679, with x at 0, 99 and 198.
        m_WalkButtonPos = new Vector2(0, Screen.height - BUTTON_HEIGHT);
        m_LookButtonPos = new Vector2(BUTTON_WIDTH, Screen.height - BUTTON_HEIGHT);
        m_OsitButtonPos = new Vector2(2 * BUTTON_WIDTH, Screen.height - BUTTON_HEIGHT);
        AddAllListeners();
        // Sets the starting state: walk pressed and not clickable, look raised and clickable, OSIT
        // enabled.
        OnEnableAllButtons();
        ExternalInterface.AddListener(FlashCommUtil.OnFlashEvent);
    }

    void OnGUI()
    {
        Rect tWalkRect = new Rect(m_WalkButtonPos.x, m_WalkButtonPos.y, BUTTON_WIDTH, BUTTON_HEIGHT);
        // GUI.Button reports clicks whatever style is shown. The enabled flag alone decides
        // whether a message goes out.
        if (GUI.Button(tWalkRect, "", m_WalkStyleInUse))
        {
            if (m_WalkEnabled)
            {
                Debug.Log("walk click");
                Messenger.Invoke("MainGuiWalkClicked");
            }
        }
        Rect tLookRect = new Rect(m_LookButtonPos.x, m_LookButtonPos.y, BUTTON_WIDTH, BUTTON_HEIGHT);
        if (GUI.Button(tLookRect, "", m_LookStyleInUse))
        {
            if (m_LookEnabled)
            {
                Debug.Log("look click");
                Messenger.Invoke("MainGuiLookClicked");
            }
        }
        Rect tOsitRect = new Rect(m_OsitButtonPos.x, m_OsitButtonPos.y, BUTTON_WIDTH, BUTTON_HEIGHT);
        if (GUI.Button(tOsitRect, "", m_OsitStyleInUse))
        {
            if (m_OsitEnabled)
            {
                Messenger.Invoke("MainGuiOsitClicked");
            }
        }
    }

    /// <summary>
    /// Makes walk and look opposites, with the up style on whichever one is enabled.
    /// </summary>
    void EnableWalkMode(bool pEnabled)
    {
        m_WalkEnabled = pEnabled;
        m_LookEnabled = !m_WalkEnabled;

        if (m_WalkEnabled)
        {
            m_WalkStyleInUse = m_WalkStyleUp;
            m_LookStyleInUse = m_LookStyleDown;
        }
        else
        {
            m_WalkStyleInUse = m_WalkStyleDown;
            m_LookStyleInUse = m_LookStyleUp;
        }
    }

    void AddAllListeners()
    {
        AddClickListeners();
        Messenger.AddListener("MainGuiDisableButtons", OnDisableAllButtons);
        Messenger.AddListener("MainGuiEnableButtons", OnEnableAllButtons);
        Messenger<string, bool>.AddListener("MainGuiEnableButton", OnActivateButton);
        // Lets other code detach this GUI; RemoveAllListeners removes this listener too, so a
        // second message does nothing here.
        Messenger.AddListener("MainGuiRemoveListeners", RemoveAllListeners);
        Messenger<Nukontroller>.AddListener("NUKONTROLLER_CONNECTED", OnNukontrollerConnected);
        Messenger<Nukontroller>.AddListener("NUKONTROLLER_DISCONNECTED", OnNukontrollerDisconnected);
    }

    void AddClickListeners()
    {
        Messenger.AddListener("MainGuiLookClicked", OnLookBtnClick);
        Messenger.AddListener("MainGuiOsitClicked", OnOsitBtnClick);
        Messenger.AddListener("MainGuiWalkClicked", OnWalkBtnClick);
    }

    void RemoveAllListeners()
    {
        RemoveClickListeners();
        Messenger.RemoveListener("MainGuiDisableButtons", OnDisableAllButtons);
        Messenger.RemoveListener("MainGuiEnableButtons", OnEnableAllButtons);
        Messenger<string, bool>.RemoveListener("MainGuiEnableButton", OnActivateButton);
        Messenger<Nukontroller>.RemoveListener("NUKONTROLLER_CONNECTED", OnNukontrollerConnected);
        Messenger<Nukontroller>.RemoveListener("NUKONTROLLER_DISCONNECTED", OnNukontrollerDisconnected);
        Messenger.RemoveListener("MainGuiRemoveListeners", RemoveAllListeners);
    }

    void RemoveClickListeners()
    {
        Messenger.RemoveListener("MainGuiLookClicked", OnLookBtnClick);
        Messenger.RemoveListener("MainGuiOsitClicked", OnOsitBtnClick);
        Messenger.RemoveListener("MainGuiWalkClicked", OnWalkBtnClick);
    }

    void OnDisableAllButtons()
    {
        Debug.LogWarning("disabling buttons");
        // Also removing the click listeners means click messages from other senders have no effect
        // while the buttons are disabled.
        RemoveClickListeners();
        m_WalkEnabled = false;
        m_WalkStyleInUse = m_WalkStyleDisabled;
        m_LookEnabled = false;
        m_LookStyleInUse = m_LookStyleDisabled;
        m_OsitEnabled = false;
        m_OsitStyleInUse = m_OsitStyleDisabled;
    }

    void OnEnableAllButtons()
    {
        // Clearing the click listeners first keeps each one registered once when enable is called
        // again.
        RemoveClickListeners();
        m_WalkEnabled = false;
        m_WalkStyleInUse = m_WalkStyleDown;
        Messenger.AddListener("MainGuiWalkClicked", OnWalkBtnClick);
        m_LookEnabled = true;
        m_LookStyleInUse = m_LookStyleUp;
        Messenger.AddListener("MainGuiLookClicked", OnLookBtnClick);
        m_OsitEnabled = true;
        m_OsitStyleInUse = m_OsitStyleEnabled;
        Messenger.AddListener("MainGuiOsitClicked", OnOsitBtnClick);
    }
    /// <summary>
    /// Unknown button names are ignored. Each case removes its click listener before adding it
    /// again, so repeated calls register it once.
    /// </summary>
    void OnActivateButton(string pButton, bool pEnabled)
    {
        switch (pButton)
        {
            case "MainGuiWalkButton":
                m_WalkEnabled = pEnabled;
                if (m_WalkEnabled)
                {
                    m_WalkStyleInUse = m_WalkStyleUp;
                }
                else
                {
                    m_WalkStyleInUse = m_WalkStyleDown;
                }
                Messenger.RemoveListener("MainGuiWalkClicked", OnWalkBtnClick);
                Messenger.AddListener("MainGuiWalkClicked", OnWalkBtnClick);
                break;
            case "MainGuiLookButton":
                m_LookEnabled = pEnabled;
                if (m_LookEnabled)
                {
                    m_LookStyleInUse = m_LookStyleUp;
                }
                else
                {
                    m_LookStyleInUse = m_LookStyleDown;
                }
                Messenger.RemoveListener("MainGuiLookClicked", OnLookBtnClick);
                Messenger.AddListener("MainGuiLookClicked", OnLookBtnClick);
                break;
            case "MainGuiOSITButton":
                m_OsitEnabled = pEnabled;
                // Unlike walk and look, OSIT turned off shows its disabled style, not a pressed
                // one.
                m_OsitStyleInUse = m_OsitEnabled ? m_OsitStyleEnabled : m_OsitStyleDisabled;
                Messenger.RemoveListener("MainGuiOsitClicked", OnOsitBtnClick);
                Messenger.AddListener("MainGuiOsitClicked", OnOsitBtnClick);
                break;
            default:
                break;
        }
    }

    void OnOsitBtnClick()
    {
        // The OSIT button stays enabled after this call; only FlashCommUtil acts.
        FlashCommUtil.showSwfHideUnity();
    }

    /// <summary>
    /// Trace from the start state: a look click leaves look down and off and walk up and on. A walk
    /// click then reverses this.
    /// </summary>
    void OnLookBtnClick()
    {
        m_LookEnabled = false;
        m_LookStyleInUse = m_LookStyleDown;
        // Compares style references, so walk stays off only when its current style is exactly
        // m_WalkStyleDisabled.
        if (m_WalkStyleInUse != m_WalkStyleDisabled)
        {
            m_WalkEnabled = true;
            m_WalkStyleInUse = m_WalkStyleUp;
        }
    }

    void OnWalkBtnClick()
    {
        m_WalkEnabled = false;
        m_WalkStyleInUse = m_WalkStyleDown;
        // Mirrors OnLookBtnClick: look comes back on unless its style is the disabled one.
        if (m_LookStyleInUse != m_LookStyleDisabled)
        {
            m_LookEnabled = true;
            m_LookStyleInUse = m_LookStyleUp;
        }
    }

    void OnNukontrollerConnected(Nukontroller nukontroller)
    {
        isNukontrollerConnected = true;
    }

    void OnNukontrollerDisconnected(Nukontroller nukontroller)
    {
        isNukontrollerConnected = false;
    }
}
