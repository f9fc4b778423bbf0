using UnityEngine;

public partial class RedVerticalScrewGui : MonoBehaviour
{
    #region Initialization
    
    /**
     * The popup stands at the right edge, centred vertically; up, down and exit are centred
     * across it, and its spare height is shared evenly around them.
     */
    private void SetButtonPositions()
    {
        float gap = ( BG_HEIGHT - UP_BUTTON_HEIGHT - DOWN_BUTTON_HEIGHT - EXIT_BUTTON_HEIGHT ) / 4;
        
        m_BackgroundPos = new Vector2( Screen.width - BG_WIDTH, ( Screen.height - BG_HEIGHT ) / 2 );
        m_UpButtonPos = new Vector2( m_BackgroundPos.x + ( BG_WIDTH - UP_BUTTON_WIDTH ) / 2, m_BackgroundPos.y + gap );
        m_DownButtonPos = new Vector2( m_BackgroundPos.x + ( BG_WIDTH - DOWN_BUTTON_WIDTH ) / 2, m_UpButtonPos.y + UP_BUTTON_HEIGHT + gap );
        m_ExitButtonPos = new Vector2( m_BackgroundPos.x + ( BG_WIDTH - EXIT_BUTTON_WIDTH ) / 2, m_DownButtonPos.y + DOWN_BUTTON_HEIGHT + gap );
    }
    
    #endregion
}
