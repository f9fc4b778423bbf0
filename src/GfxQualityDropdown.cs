/*
 * Shows a menu that stays on screen across scene loads and picks one of three Unity quality
 * levels. Initialize runs once: it stores the textures, fixes every rect from the screen size at
 * that moment, preselects a radio from the current level and creates a DontDestroyOnLoad object
 * that carries this component. All state is static, so the instance Initialize creates reads what
 * Initialize set. Its OnGUI opens the menu from the options button and keeps the three toggles
 * behaving as radios. The chosen level is written to QualitySettings only when the check button is
 * pressed, and that press also closes the menu.
 */
using UnityEngine;

public class GfxQualityDropdown : MonoBehaviour 
{
    /// <summary>
    /// A non-null container marks the dropdown as created and makes later Initialize calls return
    /// at once.
    /// </summary>
    static GameObject m_Container;
    static Rect m_BackgroundRect;
    static Texture2D m_BgTexture;
    static GUIStyle m_OptionsStyle;
    static Rect m_OptionsRect;
    static Texture2D[] m_OptionTextures;
    static GUIStyle m_CheckStyle;
    static Rect m_CheckRect;
    static Texture2D[] m_CheckTextures;
    static GUIStyle m_RadioStyle;
    static Texture2D[] m_RadioTextures;
    static Rect m_Radio0Rect, m_Radio1Rect, m_Radio2Rect;
    static bool m_RadioBtn0Value, m_RadioBtn1Value, m_RadioBtn2Value;
    /// <summary>
    /// Level picked by the radios but not applied yet; the check button copies it into
    /// QualitySettings.
    /// </summary>
    static QualityLevel m_QualityLevel;
    /// <summary>
    /// True while the menu is drawn. Only the options button sets it and only the check button
    /// clears it.
    /// </summary>
    static bool m_MenuActivated;

    // Layout in pixels: the options button sits at the bottom, right of the triggers' centred
    // prompts (160 wide at most) and left of the mini-game panels; the menu opens above it.
    const float MARGIN = 10;
    const float PROMPT_WIDTH = 160;
    const float OPTIONS_SIZE = 32;
    const float BG_WIDTH = 128;
    const float BG_HEIGHT = 128;
    const float RADIO_SIZE = 24;
    const float RADIO_SPACING = 30;
    const float CHECK_SIZE = 32;

    /// <summary>
    /// Creates the one persistent dropdown; later calls leave it as it is. Each texture array holds
    /// the normal texture first and the hover one second.
    /// </summary>
    public static void Initialize(Texture2D[] pOptionTextures, Texture2D[] pCheckTextures, Texture2D pBgTexture, Texture2D[] pRadioTextures)
    {
        if (m_Container != null)
        {
            return;
        }

        m_OptionTextures = pOptionTextures;
        m_CheckTextures = pCheckTextures;
        m_BgTexture = pBgTexture;
        m_RadioTextures = pRadioTextures;

        // On a 1024x768 screen: optionsX = (1024 + 160) / 2 + 10 = 602 and optionsY = 768 - 10 -
        // 32 = 726.
        float optionsX = (Screen.width + PROMPT_WIDTH) / 2 + MARGIN;
        float optionsY = Screen.height - MARGIN - OPTIONS_SIZE;
        m_OptionsRect = new Rect(optionsX, optionsY, OPTIONS_SIZE, OPTIONS_SIZE);

        float bgX = optionsX;
        // The background's bottom edge meets the top of the options button. At 768 high, bgY = 726
        // - 128 = 598, so the menu spans 598 to 726.
        float bgY = optionsY - BG_HEIGHT;
        m_BackgroundRect = new Rect(bgX, bgY, BG_WIDTH, BG_HEIGHT);
        // One radio per level, top to bottom: Fantastic, Good, Fast.
        m_Radio0Rect = new Rect(bgX + MARGIN, bgY + MARGIN, RADIO_SIZE, RADIO_SIZE);
        m_Radio1Rect = new Rect(bgX + MARGIN, bgY + MARGIN + RADIO_SPACING, RADIO_SIZE, RADIO_SIZE);
        m_Radio2Rect = new Rect(bgX + MARGIN, bgY + MARGIN + 2 * RADIO_SPACING, RADIO_SIZE, RADIO_SIZE);
        // Places the check button in the background's bottom-right corner, inset by MARGIN: at bgX
        // 602 it lands at (688, 684).
        m_CheckRect = new Rect(bgX + BG_WIDTH - MARGIN - CHECK_SIZE, bgY + BG_HEIGHT - MARGIN - CHECK_SIZE, CHECK_SIZE, CHECK_SIZE);

        // The radio of the level in use starts selected.
        m_QualityLevel = QualitySettings.currentLevel;
        // If the current level is none of these three, all radios start off until one is clicked.
        m_RadioBtn0Value = m_QualityLevel == QualityLevel.Fantastic;
        m_RadioBtn1Value = m_QualityLevel == QualityLevel.Good;
        m_RadioBtn2Value = m_QualityLevel == QualityLevel.Fast;

        m_Container = new GameObject("GfxQualityDropdown");
        m_Container.AddComponent<GfxQualityDropdown>();
        // Keeps the container, and so OnGUI, alive when LoadingScene moves to another level.
        DontDestroyOnLoad(m_Container);
    }

    void OnGUI()
    {
        // Styles are built on the first OnGUI call because they read GUI.skin, which Unity only
        // allows during OnGUI.
        if (m_OptionsStyle == null)
        {
            SetButtonStyles();
        }
        if (GUI.Button(m_OptionsRect, "", m_OptionsStyle))
        {
            // This only opens the menu. Clicking it while the menu is open leaves it open.
            m_MenuActivated = true;
        }

        if (m_MenuActivated)
        {
            GUI.DrawTexture(m_BackgroundRect, m_BgTexture);
            bool radio0 = GUI.Toggle(m_Radio0Rect, m_RadioBtn0Value, "", m_RadioStyle);
            bool radio1 = GUI.Toggle(m_Radio1Rect, m_RadioBtn1Value, "", m_RadioStyle);
            bool radio2 = GUI.Toggle(m_Radio2Rect, m_RadioBtn2Value, "", m_RadioStyle);
            // GUI.Toggle returns the new value, so only a radio that turns on acts. Clicking a
            // radio that is already on returns false and matches no branch, so the stored values
            // stay the same and it cannot be switched off.
            if (radio0 && radio0 != m_RadioBtn0Value)
            {
                m_RadioBtn0Value = true;
                m_RadioBtn1Value = false;
                m_RadioBtn2Value = false;
                m_QualityLevel = QualityLevel.Fantastic;
            }
            else if (radio1 && radio1 != m_RadioBtn1Value)
            {
                m_RadioBtn0Value = false;
                m_RadioBtn1Value = true;
                m_RadioBtn2Value = false;
                m_QualityLevel = QualityLevel.Good;
            }
            else if (radio2 && radio2 != m_RadioBtn2Value)
            {
                m_RadioBtn0Value = false;
                m_RadioBtn1Value = false;
                m_RadioBtn2Value = true;
                m_QualityLevel = QualityLevel.Fast;
            }
            // Applying the level and closing happen together, so the menu cannot be closed without
            // writing m_QualityLevel.
            if (GUI.Button(m_CheckRect, "", m_CheckStyle))
            {
                m_MenuActivated = false;
                QualitySettings.currentLevel = m_QualityLevel;
                Debug.Log("Quality set to: " + m_QualityLevel.ToString());
            }
        }
    }

    void SetButtonStyles()
    {
        GUIStyleState styleState;
        // Each style copies the skin's Button style, so it keeps that style's settings and only
        // the backgrounds change.
        GUIStyle skinBtnStyle = GUI.skin.GetStyle("Button");

        m_OptionsStyle = new GUIStyle(skinBtnStyle);
        styleState = new GUIStyleState();
        // Each texture array must hold at least two entries, because index 1 is read below.
        styleState.background = m_OptionTextures[0];
        m_OptionsStyle.normal = styleState;
        // Active shares the normal state, so a pressed button looks the same as an idle one.
        m_OptionsStyle.active = styleState;
        styleState = new GUIStyleState();
        styleState.background = m_OptionTextures[1];
        m_OptionsStyle.hover = styleState;

        m_CheckStyle = new GUIStyle(skinBtnStyle);
        styleState = new GUIStyleState();
        styleState.background = m_CheckTextures[0];
        m_CheckStyle.normal = styleState;
        m_CheckStyle.active = styleState;
        styleState = new GUIStyleState();
        styleState.background = m_CheckTextures[1];
        m_CheckStyle.hover = styleState;

        m_RadioStyle = new GUIStyle(skinBtnStyle);
        styleState = new GUIStyleState();
        styleState.background = m_RadioTextures[0];
        m_RadioStyle.normal = styleState;
        styleState = new GUIStyleState();
        // The second texture serves hover and every "on" state, so a selected radio shows it while
        // an off radio shows the first.
        styleState.background = m_RadioTextures[1];
        m_RadioStyle.hover = styleState;
        m_RadioStyle.active = styleState;
        m_RadioStyle.focused = styleState;
        m_RadioStyle.onActive = styleState;
        m_RadioStyle.onFocused = styleState;
        m_RadioStyle.onHover = styleState;
        m_RadioStyle.onNormal = styleState;
    }
}
