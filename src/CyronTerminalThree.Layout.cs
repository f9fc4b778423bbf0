using UnityEngine;

public partial class CyronTerminalThree : MonoBehaviour
{
    /// <summary>
    /// Puts the 49x74 arrow just above the Viewer button, the third of the main GUI's 99x89
    /// buttons along the bottom left of the screen.
    /// </summary>
    private void SetButtonPositions()
    {
        m_VutronArrowPos = new Vector2(2 * 99 + (99 - 49) / 2, Screen.height - 89 - 74);
    }
}
