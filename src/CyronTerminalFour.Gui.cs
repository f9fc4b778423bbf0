using UnityEngine;

public partial class CyronTerminalFour : MonoBehaviour
{
    #region User Interface (GUI)
    /// <summary>
    /// Draw the exit button once the station can be left, and flip the tapping-card picture while
    /// the tutorial shows it.
    /// </summary>
    void OnGUI()
    {
        if (m_IsExitable)
        {
            Rect exitRect = new Rect(m_ExitButtonPos.x, m_ExitButtonPos.y, EXIT_BUTTON_WIDTH, EXIT_BUTTON_HEIGHT);
            if (GUI.Button(exitRect, "", m_ExitStyle))
            {
                OnExitButtonClicked();
            }
        }

        if (m_DisplayTappingCard)
        {
            // Two pictures a second, in turn.
            m_TapTexture.texture = m_TapTextures[(int)(Time.time * 2) % m_TapTextures.Length];
            m_TapTexture.enabled = true;
        }
    }

    /// <summary>
    /// Put the exit button in the top right corner of the screen.
    /// </summary>
    void SetButtonPositions()
    {
        m_ExitButtonPos = new Vector2(Screen.width - EXIT_BUTTON_WIDTH, 0);
    }
    #endregion
}
