using UnityEngine;

public partial class StrongManGui : MonoBehaviour 
{
	/// <summary>
	/// The panel stands at the right edge, centred vertically. Inside it three rows share the spare
	/// height evenly: the "win" field, the slider plate (its slider centred in it, the lock over
	/// it), then play beside exit.
	/// </summary>
	private void SetButtonPositions()
	{
		float gapY = (BG_HEIGHT - WIN_HEIGHT - BG_VSLIDER_HEIGHT - EXIT_BUTTON_HEIGHT) / 4;
		
		m_BackgroundPos = new Vector2(Screen.width - BG_WIDTH, (Screen.height - BG_HEIGHT) / 2);
		m_WinPos = new Vector2(m_BackgroundPos.x + (BG_WIDTH - WIN_WIDTH) / 2, m_BackgroundPos.y + gapY);
		
		m_BgVSliderPos = new Vector2(m_BackgroundPos.x + (BG_WIDTH - BG_VSLIDER_WIDTH) / 2, m_WinPos.y + WIN_HEIGHT + gapY);
		m_VerticalSliderPos = new Vector2(m_BgVSliderPos.x + (BG_VSLIDER_WIDTH - VERT_SLIDER_WIDTH) / 2, m_BgVSliderPos.y + (BG_VSLIDER_HEIGHT - VERT_SLIDER_HEIGHT) / 2);
		m_LockPos = new Vector2(m_BgVSliderPos.x + (BG_VSLIDER_WIDTH - LOCK_WIDTH) / 2, m_BgVSliderPos.y + (BG_VSLIDER_HEIGHT - LOCK_HEIGHT) / 2);
		
		float buttonY = m_BgVSliderPos.y + BG_VSLIDER_HEIGHT + gapY;
		float gapX = (BG_WIDTH - PLAY_BUTTON_WIDTH - EXIT_BUTTON_WIDTH) / 3;
		m_PlayButtonPos = new Vector2(m_BackgroundPos.x + gapX, buttonY);
		m_ExitButtonPos = new Vector2(m_PlayButtonPos.x + PLAY_BUTTON_WIDTH + gapX, buttonY);
	}
}
