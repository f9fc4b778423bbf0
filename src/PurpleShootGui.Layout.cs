using UnityEngine;

public partial class PurpleShootGui : MonoBehaviour
{
  //---------------------------------------
  // Layout
  //---------------------------------------
  /// <summary>
  /// The popup stands at the right edge, centred vertically; play and exit are centred across
  /// it, and its spare height is shared evenly around them.
  /// </summary>
  private void SetButtonPositions()
  {
    float gap = (BG_HEIGHT - PLAY_BUTTON_HEIGHT - EXIT_BUTTON_HEIGHT) / 3;
    
    m_BackgroundPos = new Vector2(Screen.width - BG_WIDTH, (Screen.height - BG_HEIGHT) / 2);
    m_PlayButtonPos = new Vector2(m_BackgroundPos.x + (BG_WIDTH - PLAY_BUTTON_WIDTH) / 2, m_BackgroundPos.y + gap);
    m_ExitButtonPos = new Vector2(m_BackgroundPos.x + (BG_WIDTH - EXIT_BUTTON_WIDTH) / 2, m_PlayButtonPos.y + PLAY_BUTTON_HEIGHT + gap);
  }
}
