using UnityEngine;

public partial class CyronTerminalOne : MonoBehaviour
{
    /// <summary>
    /// Puts the 49x74 arrow just above the walk button, the first of the main GUI's 99x89 buttons
    /// along the bottom left of the screen.
    /// </summary>
    private void SetButtonPositions()
    {
        m_WalkArrowPos = new Vector2((99 - 49) / 2, Screen.height - 89 - 74);
    }
}
